/*
 * At Start, adds an AudioSource to this object, loads the inspector-assigned click clip into it
 * and turns looping off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DarkTonic.MasterAudio;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    private AudioSource source;

    private void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
