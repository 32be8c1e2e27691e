/*
 * Runs a puzzle of rotatable circle pieces, where each child of this object is one piece that
 * reports back through CheckAllRotations after a drag. Start caches the pieces, the sibling pizza
 * panel, the middle circle, the ring slider and every sibling named Door, then hides the quest log
 * close button. Once every piece sits near zero rotation, the close button returns, the pieces are
 * hidden and the ring fills. Two seconds later the pizza slices and doors play their tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiSafeController : MonoBehaviour
{
    private List<Transform> childElements;

    private Transform pizzaContainer;
    private Slider ringCircleSlider;
    private Transform imgMiddleCircle;
    private List<Transform> doors = new List<Transform>();

    private GuiQuestLogManager gqlm;

    // Use this for initialization
    void Start()
    {
        gqlm = GameObject.FindObjectOfType<GuiQuestLogManager>();
        if (gqlm != null)
        {
            gqlm.ShowHideBtnClose(false);
        }

        pizzaContainer = this.transform.parent.FindChild("pnlPizza");
        imgMiddleCircle = this.transform.parent.Find("imgCircle");
        ringCircleSlider = this.transform.parent.FindChild("ringCircleSlider").GetComponent<Slider>();
        ringCircleSlider.minValue = 0;
        ringCircleSlider.maxValue = 1;
        ringCircleSlider.value = 0;
        ringCircleSlider.interactable = false;

        if (childElements == null)
        {
            childElements = new List<Transform>();
        }

        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            childElements.Add(this.transform.GetChild(i));
        }

        for (int i = 0; i < this.transform.parent.GetChildCount(); i++)
        {
            if(this.transform.parent.GetChild(i).name == "Door")
            {
                doors.Add(this.transform.parent.GetChild(i));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckAllRotations()
    {
        if (childElements.Count > 0)
        {
            foreach (Transform go in childElements)
            {
                // rotation.z is a quaternion component, not an angle. Scaled by Rad2Deg it is near
                // zero for an upright piece, and the -2 to 2 window allows small tilt. For
                // example, z of 0.03 gives 1.7, truncated to 1, which passes.
                int rot = (int)(Mathf.Rad2Deg * go.rotation.z);
                if (rot > 2 || rot < -2)
                {
                    return;
                }
            }

            if (gqlm != null)
            {
                gqlm.ShowHideBtnClose(true);
            }
            TurnOffAllCircles();
            // Started by name as a coroutine. The two second Invoke delays match the two second
            // fill of the ring.
            StartCoroutine("AnimateCircleRingSlider");
            Invoke("PlayBGTweens", 2.0f);
            Invoke("OpenTheDoor", 2.0f);
        }
    }

    void TurnOffAllCircles()
    {
        for (int i = 0; i < childElements.Count; i++)
        {
            childElements[i].gameObject.SetActive(false);
        }
    }

    IEnumerator AnimateCircleRingSlider()
    {
        float timer = 0.0f;
        float time = 2.0f;
        Image img = ringCircleSlider.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        float alpha = img.color.a;

        while (timer < time)
        {
            // The value rises from 0 toward 1 as the timer runs to two seconds, matching the
            // slider range set in Start.
            ringCircleSlider.value = (timer / 2);
            yield return new WaitForEndOfFrame();
            timer = timer + Time.deltaTime;
        }

        imgMiddleCircle.GetComponent<BGTween>().Play();

        timer = 2.0f;

        // After the middle circle's tween starts, the fill image fades from opaque white to
        // transparent over another two seconds.
        while (timer > 0.0f)
        {
            Color c = new Color(1f, 1f, 1f, (timer / 2));
            img.color = c;
            yield return new WaitForEndOfFrame();
            timer = timer - Time.deltaTime;
        }
    }

    void PlayBGTweens()
    {
        // Expects at least four children under the pizza panel; each of the first four plays its
        // tween if it has one.
        for (int i = 0; i < 4; i++)
        {
            BGTween bgt = pizzaContainer.GetChild(i).GetComponent<BGTween>();
            if(bgt != null)
            {
                bgt.Play();
            }
        }
    }

    void OpenTheDoor()
    {
        for (int i = 0; i < doors.Count; i++)
        {
            BGTween bgt = doors[i].GetComponent<BGTween>();
            if (bgt != null)
            {
                bgt.Play();
            }
        }
    }
}
