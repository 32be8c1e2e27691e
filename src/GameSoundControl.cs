/*
 * Drives the in-game audio settings from a Slider or a CustomToggle on the same GameObject, using
 * the CameraAudio component held by GameManager. Slider types write music, effects or global
 * volume through CameraAudio's setters. The Mute type has no slider action; when its toggle
 * changes, it mutes CameraAudio and every AudioSource found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameSoundControl : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by GameManager's component, so an inspector assignment is overwritten.
    /// Each handler fetches it again if it is null.
    /// </summary>
    public CameraAudio cameraAudio;
    GameManager gman;
    private Slider _progressBar;
    private CustomToggle toggle;

    public enum SliderSoundType { Background, Effects, Global, Mute };

    public SliderSoundType soundType;

    public void Start()
    {
        gman = FindObjectOfType<GameManager>();
        _progressBar = GetComponent<Slider>();
        toggle = GetComponent<CustomToggle>();
        cameraAudio = gman.CameraAudio;
        switch (soundType)
        {
            case SliderSoundType.Background:
                _progressBar.value = cameraAudio.MusicInBackground;
                break;

            case SliderSoundType.Effects:
                _progressBar.value = cameraAudio.SoundEffects;
                break;

            case SliderSoundType.Global:
                _progressBar.value = cameraAudio.GlobalVolume;
                break;
            case SliderSoundType.Mute:


                break;
            default:
                break;
        }
        // Either component may be absent, so each subscription is made only when its component
        // exists.
        if (_progressBar != null)
            _progressBar.onValueChanged.AddListener(delegate { ChangeVal(); });
        if(toggle!=null)
            toggle.OnValueChanged += ToggleMute;
    }

    public void OnClick()
    {
        if (cameraAudio == null)
        {
            cameraAudio = gman.CameraAudio;
        }
        switch (soundType)
        {
            case SliderSoundType.Background:
                cameraAudio.MusicInBackground = _progressBar.value;

                break;

            case SliderSoundType.Effects:
                cameraAudio.SoundEffects = _progressBar.value;

                break;

            case SliderSoundType.Global:
                cameraAudio.GlobalVolume = _progressBar.value;
                // Reassigning the levels re-runs their setters so they pick up the new global
                // volume.
                cameraAudio.MusicInBackground = cameraAudio.MusicInBackground;
                cameraAudio.SoundEffects = cameraAudio.SoundEffects;
                break;
            case SliderSoundType.Mute:


                break;
            default:
                break;
        }
    }

    public void ChangeVal()
    {
        if (cameraAudio == null)
        {
            cameraAudio = gman.CameraAudio;
        }
        switch (soundType)
        {
            case SliderSoundType.Background:
                cameraAudio.MusicInBackground = _progressBar.value;

                break;

            case SliderSoundType.Effects:
                cameraAudio.SoundEffects = _progressBar.value;

                break;

            case SliderSoundType.Global:
                cameraAudio.GlobalVolume = _progressBar.value;
                cameraAudio.MusicInBackground = cameraAudio.MusicInBackground;
                cameraAudio.SoundEffects = cameraAudio.SoundEffects;
                break;
            case SliderSoundType.Mute:
                
                break;
            default:
                break;
        }
    }

    private void ToggleMute()
    {
        if (cameraAudio == null)
        {
            cameraAudio = gman.CameraAudio;
        }
        if (cameraAudio!=null)
        {
            // Mute state follows the toggle: on mutes, off unmutes.
            cameraAudio.Mute = toggle.IsOn;
        }
        // AudioSources on inactive GameObjects are not found and keep their own mute state, as do
        // sources created later.
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        if(audioSources != null || audioSources.Length > 0)
        {
            foreach (AudioSource audioS in audioSources)
            {
                audioS.mute = toggle.IsOn;
            }
        }
    }
}
