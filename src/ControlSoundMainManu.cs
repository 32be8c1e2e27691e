/*
 * Binds one Slider to a single volume setting, chosen by soundType. It uses the main-menu audio
 * component, or the level-editor one when the game mode is the level editor. Start copies the
 * current level into the slider, then subscribes ChangeVal, so later slider moves write back
 * through the audio component's setters, which apply and save the value. OnClick does the same
 * write on demand.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControlSoundMainManu : MonoBehaviour
{
    /// <summary>
    /// Used outside the level editor, while cameraAudioLE is used inside it. Only the one matching
    /// the current mode is dereferenced.
    /// </summary>
    public CameraAudioMainMenu cameraAudio;
    public CameraAudioMainMenuLE cameraAudioLE;
    private Slider _progressBar;

    public enum SliderSoundType { Background, Effects, Global };

    public SliderSoundType soundType;

    public void Start()
    {
        _progressBar = GetComponent<Slider>();
        if (Constants.GAMEMODE != ModType.levelEditor)
        {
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


                default:
                    break;
            }
        }
        else
        {
            switch (soundType)
            {
                case SliderSoundType.Background:
                    _progressBar.value = cameraAudioLE.MusicInBackground;
                    break;

                case SliderSoundType.Effects:
                    _progressBar.value = cameraAudioLE.SoundEffects;
                    break;

                case SliderSoundType.Global:
                    _progressBar.value = cameraAudioLE.GlobalVolume;
                    break;


                default:
                    break;
            }
        }
        // The listener is added after the slider value is set, so that first assignment does not
        // write back.
        _progressBar.onValueChanged.AddListener(delegate { ChangeVal(); });
    }

    public void OnClick()
    {
        if (Constants.GAMEMODE != ModType.levelEditor)
        {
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
                    // Assigning the levels to themselves re-runs their setters, which reapply each
                    // source volume and save the value again.
                    cameraAudio.MusicInBackground = cameraAudio.MusicInBackground;
                    cameraAudio.SoundEffects = cameraAudio.SoundEffects;

                    break;


                default:
                    break;
            }
        }
        else
        {
            switch (soundType)
            {
                case SliderSoundType.Background:
                    cameraAudioLE.MusicInBackground = _progressBar.value;

                    break;

                case SliderSoundType.Effects:
                    cameraAudioLE.SoundEffects = _progressBar.value;

                    break;

                case SliderSoundType.Global:
                    cameraAudioLE.GlobalVolume = _progressBar.value;
                    // In CameraAudioMainMenuLE the effects setter also resends its analytics event
                    // on each global change whenever the effects level is nonzero.
                    cameraAudioLE.MusicInBackground = cameraAudioLE.MusicInBackground;
                    cameraAudioLE.SoundEffects = cameraAudioLE.SoundEffects;

                    break;


                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Listener body. It runs on every slider change and makes the same writes as OnClick.
    /// </summary>
    private void ChangeVal()
    {
        if (Constants.GAMEMODE != ModType.levelEditor)
        {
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


                default:
                    break;
            }
        }
        else
        {
            switch (soundType)
            {
                case SliderSoundType.Background:
                    // Example: music at 0.3 with global 0.8 gives the level-editor music source a
                    // volume of 0.24.
                    cameraAudioLE.MusicInBackground = _progressBar.value;

                    break;

                case SliderSoundType.Effects:
                    cameraAudioLE.SoundEffects = _progressBar.value;

                    break;

                case SliderSoundType.Global:
                    cameraAudioLE.GlobalVolume = _progressBar.value;
                    cameraAudioLE.MusicInBackground = cameraAudioLE.MusicInBackground;
                    cameraAudioLE.SoundEffects = cameraAudioLE.SoundEffects;

                    break;


                default:
                    break;
            }
        }
    }
}
