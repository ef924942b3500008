/*
 * Gives this renderer its own material and loops it forever, at linear ease, through
 * half-brightness red, green and yellow, 0.3 s each.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    Material mat;
    // Use this for initialization
    void Start()
    {
        mat = GetComponent<Renderer>().material;
        Sequence mySequence = DOTween.Sequence();

        mySequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        mySequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        mySequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        mySequence.SetLoops(-1).SetEase(Ease.Linear);
    }
}
