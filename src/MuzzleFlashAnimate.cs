/*
 * Hides its object at start; while active, each frame rescales it randomly and rolls it to a
 * random angle.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour
{
    private float scaleParam = 10.5f;
    private Vector3 scaleVector = Vector3.one;

    private void Start()
    {
        gameObject.SetActive(value: false);
    }

    private void Update()
    {
        // Uniform scale falls between 10.5 and 31.5 on every axis.
        base.transform.localScale = scaleVector * Random.Range(scaleParam, scaleParam * 3f);
        base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, Random.Range(0f, 90f));
    }
}
