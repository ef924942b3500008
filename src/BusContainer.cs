/*
 * Keeps one BusContainer per scene. GetSington creates a named holder object when none is
 * registered, and Awake destroys the whole GameObject of any later copy.
 */
using UnityEngine;

public class BusContainer : MonoBehaviour
{
  public PeoplePrefabLoader peoplePrefabLoader;

  private static BusContainer sington;
  public static BusContainer GetSington()
  {
    if (sington == null)
    {
      GameObject go = new GameObject();
      go.name = "BusContainerSington";
      sington = go.AddComponent<BusContainer>();
    }
    return sington;
  }

  public void Awake()
  {
    if (sington == null)
    {
      sington = this;
    }
    else
    {
      Destroy(this.gameObject);
    }
  }
}
