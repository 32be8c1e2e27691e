/*
 * Binds a UI slider to the in-game background music volume. On Start it finds the GameManager,
 * subscribes to its shooter-created event, and shows either the saved preference (0.5 if none) or
 * the live CameraAudio value. Slider changes reach CameraAudio only while playerAlive is true,
 * which is set here when CameraAudio already exists or later by the event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BackgroundSoundControl : MonoBehaviour
{
    bool playerAlive;
    GameManager gManager;
    Slider _progressBar;

    public void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        if (gManager != null)
        {
            gManager.shooterCreated += new GameManager.ShooterCreated(ShooterAlive);

            _progressBar = GetComponent<Slider>();

            // The listener is added before the initial value is set, so those assignments also run
            // ChangeValueSlider, which ignores them until playerAlive is true.
            _progressBar.onValueChanged.AddListener(delegate { ChangeValueSlider(); });

            if (gManager.CameraAudio == null)
            {
                if (PlayerPrefs.HasKey("MusicInBackground"))
                {
                    _progressBar.value = PlayerPrefs.GetFloat("MusicInBackground");
                }
                else
                {
                    _progressBar.value = 0.5f;
                }
            }
            else
            {
                playerAlive = true;
                _progressBar.value = gManager.CameraAudio.MusicInBackground;
            }

        }
    }

    void OnDisabled()
    {
        if (gManager == null)
        {
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        }
        gManager.shooterCreated -= new GameManager.ShooterCreated(ShooterAlive);
    }

    public void ResetBackgroundSound()
    {
        _progressBar.value = 0.5f;
        if (gManager.CameraAudio != null)
        {
            gManager.CameraAudio.MusicInBackground = _progressBar.value;
        }
    }

    void ShooterAlive()
    {
        // From here on, slider moves write to CameraAudio.MusicInBackground, whose setter also
        // saves the preference.
        playerAlive = true;
        _progressBar.value = gManager.CameraAudio.MusicInBackground;
    }

    void ChangeValueSlider()
    {
        if (playerAlive)
        {
            gManager.CameraAudio.MusicInBackground = _progressBar.value;
        }
    }
    void OnDisable()
    {
    }
}
