/*
 * Pooled oil slick that grows from 0.2 to 3 in scale after enabling. The first wheel to touch it
 * is told it slipped, and the slick returns to the generator's OilSlipItems.
 */
using UnityEngine;

public class OilSlip : MonoBehaviour
{
    Generator generator;

    Vector3 initScale = new Vector3(0.2f, 0.2f, 0.2f), 
            finalScale = new Vector3(3f, 3f, 3f);

    void OnEnable()
    {
        if (!generator)
            generator = FindObjectOfType<Generator>();

        if (transform.localScale != initScale)
            transform.localScale = initScale;
    }

    void Update()
    {
        if (transform.localScale != finalScale)
            transform.localScale = Vector3.Lerp(transform.localScale, finalScale, 3f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        // Only wheel colliders react, so a chassis passing over leaves the slick in place.
        if(col.tag == "Wheel")
        {
            col.GetComponent<Wheel>().HitedOilSlip();
            RemoveObject();
        }
    }

    void RemoveObject()
    {
        gameObject.SetActive(false);
        transform.SetParent(generator.OilSlipItems);
        transform.position = Vector3.zero;
    }
}
