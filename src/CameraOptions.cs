/*
 * Binds a Slider to the look sensitivity and saves it under the "Sensitivity" PlayerPrefs key.
 * Outside scene 0 it also copies the value to every CameraControl in controles. Awake sets the
 * slider range, restores or seeds the value, then subscribes SliderChangeValue so later slider
 * moves go through the Sensitivity setter. The sniper methods switch the controls to a fixed low
 * value and back.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraOptions : MonoBehaviour
{

    private Slider _progressBar;
    private float sensitivity = 0.4f;
    public CameraControl[] controles;
    bool inGame = true;
    public float Sensitivity
    {
        get { return sensitivity; }
        set
        {
            sensitivity = value;
            PlayerPrefs.SetFloat("Sensitivity", sensitivity);
            if (inGame)
                if (Constants.TPS_CAMERA)
                {
                    for (int i = 0; i < controles.Length; i++)
                    {
                        controles[i].Sensitivity = sensitivity;
                    }
                }
                else
                {
                    for (int i = 0; i < controles.Length; i++)
                    {
                        controles[i].Sensitivity = sensitivity;
                    }
                }
        }
    }
    public void Awake()
    {
        _progressBar = GetComponent<Slider>();
        _progressBar.minValue = 0.07f;
        _progressBar.maxValue = 0.4f;
        // Scene index 0 counts as not in game, and no camera controls are updated there.
        if (Application.loadedLevel == 0)
            inGame = false;
        else
            inGame = true;
        if (PlayerPrefs.HasKey("Sensitivity"))
        {

            Sensitivity = PlayerPrefs.GetFloat("Sensitivity");
            _progressBar.value = Sensitivity;
            if (inGame)
                if (Constants.TPS_CAMERA)
                {
                    for (int i = 0; i < controles.Length; i++)
                    {
                        controles[i].Sensitivity = sensitivity;
                    }

                }
                else
                {
                    for (int i = 0; i < controles.Length; i++)
                    {
                        controles[i].Sensitivity = sensitivity;
                    }
                }

        }
        else
        {
            // The default is half the maximum: 0.4 / 2 = 0.2.
            Sensitivity = _progressBar.maxValue / 2;
            _progressBar.value = Sensitivity;
            PlayerPrefs.SetFloat("Sensitivity", Sensitivity);

        }
        // Registered last so the initial value assignments above do not trigger SliderChangeValue.
        _progressBar.onValueChanged.AddListener(delegate { SliderChangeValue(); });
    }
    public void Start()
    {

    }
    public void SensitivityReset()
    {
        // Setting the slider fires SliderChangeValue. Slider clamps values to its range, so with
        // Awake's 0.07 to 0.4 range this stores 0.4.
        _progressBar.value = .7f;
        Sensitivity = _progressBar.value;
    }

    public void ShowSniperSensitivity()
    {

        for (int i = 0; i < controles.Length; i++)
        {
            controles[i].Sensitivity = 0.05f;
        }
    }
    public void SniperSensitivity(bool show)
    {

        for (int i = 0; i < controles.Length; i++)
        {
            if (show)
            {
                controles[i].Sensitivity = 0.05f;

            }

            else
            {
                // Reads the slider back into Sensitivity, which in game already pushes it to every
                // control.
                SliderChangeValue();
                controles[i].Sensitivity = sensitivity;

            }

        }
    }
    private void SliderChangeValue()
    {
        // Fallback for a call before Awake: it subscribes itself and uses a wider 0.1 to 1.2
        // range.
        if (_progressBar == null)
        {
            _progressBar = GetComponent<Slider>();
            _progressBar.onValueChanged.AddListener(delegate { SliderChangeValue(); });
            _progressBar.minValue = 0.1f;
            _progressBar.maxValue = 1.2f;
        }

        Sensitivity = _progressBar.value;
    }
    void OnDisable()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:InGame:Sensitivity Setting");
    }
}
