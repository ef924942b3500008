/*
 * Destroys its own object when the assigned button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipLoader : MonoBehaviour {
    public Button btn;
    void Start ()
    {
        btn.onClick.AddListener(destroySelf);
    }
    public void destroySelf()
    {
        Destroy(this.gameObject);
    }

}
