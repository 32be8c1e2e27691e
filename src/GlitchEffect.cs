/*
 * Plays a short shader glitch on this object's UI Image whenever it is clicked. Each click stops
 * any glitch already running, resets the material and starts the Glitch coroutine again. For about
 * 0.25 s the coroutine writes a random _GlitchValue every frame, then leaves the same resting
 * values that StopGlitch writes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GlitchEffect : MonoBehaviour, IPointerClickHandler
{
    Image localImage;


    void Start()
    {
        // If the object has no Image, localImage stays null and every glitch method returns at
        // once.
        localImage = GetComponent<Image>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        StartGlitch();
    }

    IEnumerator Glitch()
    {
        if (localImage == null)
        {
            yield break;
        }

        float timer = 0.0f;
        float time = 0.25f;
        Material m = localImage.material;

        m.SetTextureScale("_Distortion", new Vector2(0, 1f));
        while (timer < time)
        {
            m.SetFloat("_GlitchValue", Random.Range(0f, 0.1f));

            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        m.SetFloat("_GlitchValue", 0.1f);
        m.SetTextureScale("_Distortion", new Vector2(0, 10));
    }


    private void StopGlitch()
    {
        if (localImage == null)
        {
            return;
        }

        // The name has to match the string passed to StartCoroutine("Glitch"), or this call will
        // not stop that coroutine.
        StopCoroutine("Glitch");
        localImage.material.SetFloat("_GlitchValue", 0.1f);
        localImage.material.SetTextureScale("_Distortion", new Vector2(0, 10));
    }


    private void StartGlitch()
    {
        if (localImage == null)
        {
            return;
        }

        StopGlitch();
        // Unity does not start a coroutine on an inactive object, so on one only the reset
        // happens.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("Glitch");
        }
    }
}
