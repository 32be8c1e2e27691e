/*
 * Swaps two sets of terrain-part objects depending on which side the shooter left this trigger
 * from. TrigerOne and TriggerTwo on child objects set trigerOneEnter and trigerTwoEnter. When the
 * shooter exits this volume, those two flags decide whether parts or partsOff become active.
 * SetStateFromLoad applies the same rule to flags passed in.
 */
using UnityEngine;

public class TriggerTerenParts : MonoBehaviour {

    public bool trigerOneEnter;

    public bool trigerTwoEnter;

    public bool trigerterenParts;

    public GameObject[] defaultPartsOff;

    public GameObject[] parts;
    public GameObject[] partsOff;

    GameObject shooter;

    // Use this for initialization
    void Start () {
        shooter = Helpers.GetShooter();

        // defaultPartsOff are deactivated once at start, and a null array is skipped.
        if (defaultPartsOff != null)
        {
            foreach(GameObject go in defaultPartsOff)
            {
                go.SetActive(false);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == shooter)
        {
            trigerterenParts = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == shooter)
        { 
            trigerterenParts = false;
            // A side is chosen only when exactly one flag is set. Flag one alone turns parts off
            // and partsOff on, and flag two alone does the reverse. If both flags or neither are
            // set, every object is left as it is.
            if (trigerOneEnter && !trigerTwoEnter)
            {
                foreach (GameObject go in parts)
                {
                    go.SetActive(false);
                }
                foreach (GameObject go in partsOff)
                {
                    go.SetActive(true);
                }
            }
            else if (!trigerOneEnter && trigerTwoEnter)
            {
                foreach (GameObject go in parts)
                {
                    go.SetActive(true);
                }
                foreach (GameObject go in partsOff)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    public void SetStateFromLoad(bool trigerOne, bool trigerTwo)
    {
        // This makes the same decision as on exit, but uses the arguments and leaves the fields
        // unchanged.
        if (trigerOne && !trigerTwo)
        {
            foreach (GameObject go in parts)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in partsOff)
            {
                go.SetActive(true);
            }
        }
        else if (!trigerOne && trigerTwo)
        {
            foreach (GameObject go in parts)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in partsOff)
            {
                go.SetActive(false);
            }
        }
    }




}
