/*
 * Removes its object three seconds after Start. The loop ends in practice because Destroy removes
 * the running object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class OilTip : MonoBehaviour
{
	void Start ()
    {
        StartCoroutine("destroySelf");
    }
    IEnumerator destroySelf()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            Destroy(this.gameObject);
        }
    }
 
}
