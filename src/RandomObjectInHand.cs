/*
 * Hides every hand-held object, then with a chance of pesent percent shows one chosen at random.
 * At the default 50, draws 0 to 49 show one.
 */
using UnityEngine;

public class RandomObjectInHand : MonoBehaviour
{
  public GameObject[] inHandObjects;
  public int pesent = 50;

  void Start()
  {
    ChangeObject();
  }

  [ContextMenu("ChangeObject")]
  public void ChangeObject()
  {
    for (int i = 0; i < inHandObjects.Length; i++)
    {
      inHandObjects[i].SetActive(false);
    }

    if (Random.Range(0, 100) < pesent)
    {
      inHandObjects[Random.Range(0, inHandObjects.Length)].SetActive(true);
    }
  }

}
