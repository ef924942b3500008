/*
 * Attaches an empty component; both Start and Update do nothing.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class GizmoNameLabel : MonoBehaviour
{
  void Start()
  {

  }

  void Update()
  {

  }
}
