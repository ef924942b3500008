/*
 * Plays the named MasterAudio sound when started and stops every instance of it when disabled.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class SceneSoundPlay : MonoBehaviour
{
  public string soundName = "Water_OceanLoop";
  // Use this for initialization
  void Start()
  {
    MasterAudio.PlaySound(soundName);
  }

  void OnDisable()
  {
    MasterAudio.StopAllOfSound(soundName);
  }
}
