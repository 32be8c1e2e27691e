/*
 * Fades a CanvasGroup out and then deactivates its GameObject, starting two seconds after each
 * enable. OnEnable resets alpha to 1 and restarts the fade, and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class FadeKillInfo : MonoBehaviour {

    CanvasGroup alpha;

    IEnumerator FadeKillStat()
    {
        yield return new WaitForSeconds(2);

        float timer = 0;
        float time = 1f;

        // Alpha falls linearly over one second, so it is about 0.5 after 0.5 s.
        while(timer < time)
        {
            alpha.alpha = Mathf.Lerp(1, 0, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        alpha.alpha = 0;
        gameObject.SetActive(false);

    }

    void OnEnable()
    {
        if(alpha == null)
        {
            alpha = GetComponent<CanvasGroup>();
        }
        alpha.alpha = 1;
        // Stopping first keeps a re-enable from running two fades at once.
        StopCoroutine("FadeKillStat");
        StartCoroutine("FadeKillStat");
    }

    void OnDisable()
    {
        StopCoroutine("FadeKillStat");
    }
}
