/*
 * Shows a timed fake progress bar that fills in 0.01 steps while a car image slides from pos1
 * toward pos2. When the bar is full it invokes the optional action and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

/// <summary>
/// 虚假的loading界面
/// </summary>
public class VirtualLoading : MonoBehaviour
{
    public Image loadingImage;
    public Action action;

    public Transform carImg;
    public Transform pos1;
    public Transform pos2;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float speed;

    public void startLoading()
    {
        startPosition = pos1.position;
        endPosition = pos2.position;
        // With 100 fill steps, each step moves the car 1/100 of the horizontal gap. For example, a
        // gap of 500 gives 5 per step, so the car reaches pos2's x as the bar fills.
        speed = (endPosition.x - startPosition.x)/100;
        StartCoroutine("loading");

    }
    IEnumerator loading()
    {
        float yvalue = carImg.position.y;
        loadingImage.fillAmount = 0;
        while (loadingImage.fillAmount < 1)
        {
            loadingImage.fillAmount += 0.01f;

            carImg.position = new Vector2(carImg.position.x + speed, yvalue);

            // WaitForSeconds resumes at most once per frame, so the real duration depends on frame
            // rate, not a fixed 1 s.
            yield return new WaitForSeconds(0.01f);
        }

        if (action != null)
        { action(); }

        // Destroying the object comes after the callback, so the action runs while this object
        // still exists.
        Destroy(this.gameObject);
        
    }
}
