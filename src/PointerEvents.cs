/*
 * Springs a Scrollbar back to its centre value 0.5 after the pointer is released. OnPointerUp
 * starts the return, OnPointerDown cancels it and resets the easing, and FixedUpdate advances it
 * through SteeringValueChange.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerEvents : MonoBehaviour, IPointerUpHandler,
                                            IPointerDownHandler
{
    bool backOnStartingValue;
    const float speedBackingUp = 8f;
    const float speedSteer = 8f;
   
    Scrollbar scrollBar;

    float tParam;
    float tParamSteer;

    void Start()
    {
        scrollBar = GetComponent<Scrollbar>();
    }

    void FixedUpdate()
    {
        SteeringValueChange();
    }

    void SliderValueChange()
    {
        if (!backOnStartingValue)
            return;

        if (tParam < 1)
        {
            tParam += Time.deltaTime * speedBackingUp;
            scrollBar.value = Mathf.Lerp(scrollBar.value, 0.5f, tParam);
        }
        if (scrollBar.value == 0.5)
            backOnStartingValue = false;
    }

    void SteeringValueChange()
    {
        if (backOnStartingValue)
        {
            tParamSteer = 0;
            if (tParam < 1)
            {
                // Inside FixedUpdate Time.deltaTime is the fixed step, so with 0.02 s tParam grows
                // by 0.16 per step and reaches 1 on the seventh, when Lerp returns exactly 0.5 and
                // the return ends; a value of 0.9 moves to 0.836 on the first step.
                tParam += Time.deltaTime * speedBackingUp;
                scrollBar.value = Mathf.Lerp(scrollBar.value, 0.5f, tParam);
            }
            if (scrollBar.value == 0.5)
                backOnStartingValue = false;
        }
        else
        {
            tParamSteer = 0;
        }
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        backOnStartingValue = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        tParamSteer = 0;
        tParam = 0;
        backOnStartingValue = false;
    }

}
