/*
 * Swaps this object for a copy of a Resources prefab when a collider enters its trigger or BreakMe
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Destruct : MonoBehaviour
{

    GameObject prefab;

    void OnTriggerEnter(Collider other)
    {
        BreakMe();
    }
    public void BreakMe()
    {
        // The prefab is loaded lazily, only on the first call.
        if (prefab == null)
        {
            prefab = Resources.Load<GameObject>("glass high");
        }
        var inst = GameObject.Instantiate<GameObject>(prefab);
        inst.transform.position = transform.position;
        inst.transform.rotation = transform.rotation;
        inst.transform.localScale = transform.localScale;
        // The copy takes the original's transform before the original is destroyed.
        Destroy(transform.gameObject);

    }
}
