/*
 * Binds a UI Slider to the music or effects volume of the scene's CarsAudioManager, chosen by
 * background. Start restores the slider from PlayerPrefs, defaulting to 1, and each slider change
 * passes through ChangeValue to the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour
{
    CarsAudioManager am;
    Slider slider;
    public bool background;

    void Start()
    {
        am = FindObjectOfType<CarsAudioManager>();

        slider = GetComponent<Slider>();
        // Registered before Start sets slider.value, so restoring a different stored value also
        // pushes it to the manager.
        slider.onValueChanged.AddListener((a) =>
        {
            ChangeValue();
        });

        if(background)
        {        
            if (PlayerPrefs.HasKey("MusicInBackground"))
                slider.value = PlayerPrefs.GetFloat("MusicInBackground");
            else
            {
                slider.value = 1;
                PlayerPrefs.SetFloat("MusicInBackground", 1);
            }        
        }
        else
        {
            if (PlayerPrefs.HasKey("SoundEffects"))
                slider.value = PlayerPrefs.GetFloat("SoundEffects");
            else
            {
                slider.value = 1;
                PlayerPrefs.SetFloat("SoundEffects", 1);
            }
        }
    }

    public void ChangeValue()
    {
        if (background)
        {
            am.MusicVolume = slider.value;
            PlayerPrefs.SetFloat("MusicInBackground", slider.value);
        }
        else
        {
            am.EffectsVolume = slider.value;
            PlayerPrefs.SetFloat("SoundEffects", slider.value);
        }
    }

    public void ResetValue()
    {
        // Changing the value fires the listener, so ChangeValue runs too.
        slider.value = .5f;
        am.EffectsVolume = slider.value;
    }
}
