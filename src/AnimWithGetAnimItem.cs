/*
 * Animates a reward item in and out with DOTween, ignoring time scale through SetUpdate(true).
 * Show flies the item to a target while growing it from zero. It then pops its text in from a
 * hundredfold scale and plays a congratulation particle, and only after that runs the caller's
 * callback and completeEvent. Hide flies the item off linearly while shrinking it to zero, and
 * runs only the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class AnimWithGetAnimItem : RewardAnimItem {
    public Text getAnimText;
    public override void FillInfo(string _info = "")
    {
        base.FillInfo(_info);
    }

    public override Tween Show(Transform _showPosition, float _time = 0.5F, Action _callBack = null)
    {
       Tween tween = transform.DOMove(_showPosition.position, _time).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate()
            {

                getAnimText.gameObject.SetActive(true); getAnimText.transform.localScale = new Vector3(100, 100, 100);
                getAnimText.transform.DOScale(Vector3.one, 0.2F).SetUpdate(true).OnComplete(() =>
                {  UIParticlesManage.single.PlayParticle(getAnimText.transform.position, UIParticlesManage.single.congratulationParticle, getAnimText.transform);
                    if (_callBack != null) { _callBack(); }
                    if (completeEvent != null) { completeEvent.Invoke(); }
                });
            }).OnStart(() =>
            {

                // OnStart fires when the move begins, so the text stays hidden and the item grows
                // during the flight rather than before it.
                getAnimText.gameObject.SetActive(false);
                getAnimText.transform.localScale = new Vector3(100, 100, 100);
                transform.localScale = Vector3.zero;
                transform.DOScale(Vector3.one, _time).SetUpdate(true);
            });
        return tween;
    }

    public override Tween Hide(Transform _hidePosition, float _time = 0.5F, Action _callBack = null)
    {
        Tween tween = transform.DOMove(_hidePosition.position, _time).SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate ()
       {
           if (_callBack != null) { _callBack(); }
       }).OnStart(() =>
       {
           transform.DOScale(Vector3.zero, _time).SetUpdate(true);
       }
       );
        return tween;
    }
}
