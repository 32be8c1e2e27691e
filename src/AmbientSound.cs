/*
 * Loops an ambient clip on this object: Init reuses or adds an AudioSource, loads the clip named
 * by SoundClip from the Ambient resources folder, sets range and volume, and plays it.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour {

    public string SoundClip = string.Empty;
    public float MaxDistance = 60f;
    public bool Is3D = false;

    [HideInInspector]
    public AudioSource AudioSource;

    public void Init(float volume)
    {
        if (this.GetComponent<AudioSource>())
        {
            AudioSource = this.GetComponent<AudioSource>();
        }
        else
        {
            AudioSource = this.gameObject.AddComponent<AudioSource>();
        }

        
        AudioSource.loop = true;
        AudioSource.playOnAwake = false;
        // A blend of 1 makes it fully positional and one of 0 plain 2D.
        AudioSource.spatialBlend = this.Is3D ? 1f : 0f;
        AudioSource.maxDistance = this.MaxDistance;
        AudioSource.clip = Resources.Load<AudioClip>("Audio/LightsaberAudio/Ambient/" + this.SoundClip);
        AudioSource.volume = volume;
        AudioSource.Play();
        Debug.Log("Played");
    }
}
