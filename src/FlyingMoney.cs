/*
 * Plays a coin fly-up effect on a clone of targetText, leaving the original in place. PlayAnim
 * raises the clone, Anim2 flies it to a FinalPosition marker, and Anim3 fades it out and destroys
 * it. The phases split animTime, so with animTime 2 and moveUpTimePecent 0.4 the rise takes 0.8 s,
 * the flight 1.0 s and the fade 0.2 s. All tweens ignore time scale.
 */
using UnityEngine;
using DG.Tweening;

public class FlyingMoney : MonoBehaviour {

    public Transform targetText;
    Transform _targetObj;
    public float animTime=2;
    public float moveUpDistance=20;
    public float moveUpTimePecent = 0.4f;
    float disappearTimepesent = 0.1f;
    public Ease loopType=Ease.OutExpo;

    // Use this for initialization
    void Start () {
	
	}
	
    [ContextMenu("PlayAnim")]
	public void PlayAnim () {
        if (targetText)
        {
            _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);

            _targetObj.gameObject.SetActive(true);
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            // Each phase's callback hands its own clone back in _targetObj, so a second play does
            // not take over the first one's clone.
            Transform clone = _targetObj;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime* moveUpTimePecent).SetUpdate(true).OnComplete(() => { _targetObj = clone; Anim2(); });
        }
    }

  public  void Anim2()
    {
        Transform _tar;
        float _time = animTime * (1 - moveUpTimePecent-disappearTimepesent);
      
        // Without a FinalPosition in the scene the flight is skipped, and the clone fades where it
        // rose.
        if (FindObjectOfType<FinalPosition>() != null)
        {
            _tar = FindObjectOfType<FinalPosition>().transform;
            _targetObj.SetParent(_tar);
            Transform clone = _targetObj;
            _targetObj.DOMove(_tar.position, _time).SetUpdate(true).OnComplete(() => { _targetObj = clone; Anim3(); }).SetEase(loopType);
        }
        else
        {
            Anim3();
        }
        
    }

  public  void Anim3()
    {
        Transform clone = _targetObj;
        // A CanvasGroup is added when missing, since the fade works on its alpha so that all child
        // graphics fade together.
        if (_targetObj.GetComponent<CanvasGroup>())
        {
            _targetObj.GetComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent).SetUpdate(true).OnComplete(()=> {
                Destroy(clone.gameObject);
            });
        }
        else
        {
            _targetObj.gameObject.AddComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent).SetUpdate(true).OnComplete(() => {
                Destroy(clone.gameObject);
            });
        }
      
    }
}
