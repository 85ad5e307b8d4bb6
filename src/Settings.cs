/*
 * Every frame, copies the music and sound-effects slider values into the AudioMixer's exposed
 * MusicMaster and SoundEffectsMaster parameters; Drag plays a menu sound.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public AudioMixer Music;
    public Slider MusicSlider;
    public Slider SfxSlider;

    private AudioSource MenuBloop;

    private void Start()
    {
        
        MenuBloop = GetComponent<AudioSource>();
    }
    private void Update()
    {
        Music.SetFloat("MusicMaster", MusicSlider.value);
        Music.SetFloat("SoundEffectsMaster", SfxSlider.value);
    }

    public void Drag()
    {
        MenuBloop.Play();
    }
}
