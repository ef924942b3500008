/*
 * Each frame shows hasObject or noObject depending on whether promotion is enabled. While
 * hasObject is active, it replays yoAnimation every timeDuration seconds of unscaled time.
 */
using UnityEngine;
using PromotSystem;
using DG.Tweening;

public class MoreGameAnimation : MonoBehaviour {
    public bool hasPromote;
    public GameObject hasObject, noObject;
    public float timeDuration;
    public UiAnimation yoAnimation;

    private float timer;
    private bool isPlaying;
    // Use this for initialization
    void Start () {
        // Starting the timer at timeDuration lets the first play begin on the first frame that
        // hasObject is shown.
        timer = timeDuration;
    }
	
	// Update is called once per frame
	void Update () {
        hasObject.SetActive(PromotSystemManagers.Instance().enablePromot);
        noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);
        if (hasObject.activeInHierarchy || hasObject.activeSelf)
        {
            timer += Time.unscaledDeltaTime;

            if (!isPlaying && timer > timeDuration)
            {
                isPlaying = true;

                UnityEngine.Events.UnityAction onEnd = null;
                // With loop at zero, the end is signalled by PlayOnce's callback; otherwise the
                // animation is ended after half a second of real time.
                if (yoAnimation.loop == 0)
                {
                    onEnd = delegate() { EndPlayAnimation(); };
                }
                yoAnimation.PlayOnce(onEnd, true);

                if (yoAnimation.loop != 0)
                {
                    DOVirtual.DelayedCall(0.5F, delegate () { EndPlayAnimation(); }, true);
                }
            }
        }
	}

    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;
        UITween.ShowTween("yojoShake");
    }

}
