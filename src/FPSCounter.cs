using UnityEngine;

/// <summary>
/// Shows the frame rate of the current frame as a whole number.
/// </summary>
public class FPSCounter : MonoBehaviour
{

    TMPro.TextMeshProUGUI FPS; 

    // Use this for MenuGUI initialization
    void Start ()
    {
        FPS = GetComponent<TMPro.TextMeshProUGUI>();
    }
   
    // Update is called once per frame
    void Update ()
    {
        if(FPS != null && FPS.gameObject.activeInHierarchy)
        {
            // The value is not smoothed. A 0.016 s frame gives 62.5, which Mathf.Round turns into
            // 62.
            float tmpFPS = 1 / Time.deltaTime;
            FPS.text = Mathf.Round(tmpFPS).ToString();
        }
    }
}
