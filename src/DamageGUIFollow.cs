using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number on the HUD (GameManager.DisplayDamageAtPoint takes it from a pool): it stays over the hit point as
/// seen through the camera, rises and fades out for a second, then deactivates itself so the pool can hand it out again.
/// </summary>
public class DamageGUIFollow : MonoBehaviour
{
    public Transform followTransform;
    public Camera renderingCamera;
    public RectTransform mCanvas;

    public void StartAnimate()
    {
        StopCoroutine("Animate");
        StartCoroutine("Animate");
    }

    IEnumerator Animate()
    {
        Graphic label = GetComponent<Graphic>();
        Vector3 point = followTransform != null ? followTransform.position : transform.position;
        for (float t = 0f; t < 1f; t += Time.deltaTime)
        {
            if (followTransform != null) point = followTransform.position;
            Vector2 local;
            if (renderingCamera != null && mCanvas != null && RectTransformUtility.ScreenPointToLocalPointInRectangle(mCanvas, renderingCamera.WorldToScreenPoint(point), null, out local))
                transform.position = mCanvas.TransformPoint(new Vector3(local.x, local.y + 60f * t, 0f));
            if (label != null)
            {
                Color c = label.color;
                c.a = Mathf.Clamp01(2f - 2f * t);
                label.color = c;
            }
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
