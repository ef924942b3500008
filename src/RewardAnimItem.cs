/*
 * Base for reward animation items: FillInfo stores the info text, while Show and Hide return null
 * here, so subclasses supply the tween and invoke completeEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class RewardAnimItem : MonoBehaviour {
    public string info;
    public Text valueText;
    public UnityEvent completeEvent;

    public virtual void FillInfo(string _info = "")
    {
            info = _info;
    }

    public virtual Tween Show(Transform _showPosition, float _time = 0.5F, System.Action _callBack = null)
    {
        return null;
    }

    public virtual Tween Hide(Transform _hidePosition, float _time = 0.5F, System.Action _callBack = null)
    {
        return null;
    }

}
