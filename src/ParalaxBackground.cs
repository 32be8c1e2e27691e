/*
 * Moves a back image and a front image in opposite directions from the gyroscope attitude to give
 * a parallax effect. If the back image already has a BGTween, the script disables itself and never
 * enables the gyro.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParalaxBackground : MonoBehaviour
{
    public RectTransform backImage;
    public RectTransform frontImage;

    private float maxOffsetBackX;
    private float maxOffsetBackY;
    private float maxOffsetFrontX;
    private float maxOffsetFrontY;
    private Vector2 lastGyroMovement = Vector2.zero;

    public float testValueX;
    public float testValueY;

    // Use this for initialization
    void Start()
    {
        if (backImage.GetComponent<BGTween>() == null)
        {
            Input.gyro.enabled = true;
            // The back image travels at most 0.4 of half its size, which is 20% of its width or
            // height, and it is enlarged to 1.5 times its scale.
            maxOffsetBackX = (backImage.rect.width * 0.5f);
            maxOffsetBackY = (backImage.rect.height * 0.5f);
            backImage.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            maxOffsetFrontX = (frontImage.rect.width * 0.2f);
            maxOffsetFrontY = (frontImage.rect.height * 0.2f);
        }
        else
        {
            this.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.gyro.enabled)
        {
            backImage.anchoredPosition = new Vector2((-maxOffsetBackX) * Mathf.Clamp(Input.gyro.attitude.x / 15, -0.4f, 0.4f), (-maxOffsetBackY) * Mathf.Clamp(Input.gyro.attitude.y / 15, -0.4f, 0.4f));
            // Front vertical clamp is -0.4 to 0, so its vertical shift is never positive. For
            // example, an attitude x of 3 gives 3/15 = 0.2 of the horizontal offset.
            frontImage.anchoredPosition = new Vector2(maxOffsetFrontX * Mathf.Clamp(Input.gyro.attitude.x / 15, -0.4f, 0.4f), maxOffsetFrontY * Mathf.Clamp(Input.gyro.attitude.y / 15, -0.4f, 0f));
        }
    }
}
