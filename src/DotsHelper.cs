/*
 * Hooks this button's click at Start to the parent DotsController: a button named "imgError"
 * counts a fail and cuts 5 seconds, any other counts a hit and moves the knife to the anchor with
 * its name.
 */
using UnityEngine;
using UnityEngine.UI;


public class DotsHelper : MonoBehaviour {

    private Button button;
    private DotsController dotsController; 
	// Use this for initialization
	void Start () {
        dotsController = GetComponentInParent<DotsController>();
        button = GetComponent<Button>();
        button.onClick.AddListener(ClickMe);
  
    }
    /// <summary>
    /// Clicks me.
    /// </summary>
    private void ClickMe()
    {

        if (transform.name == "imgError")
        {
            dotsController.IncreaseFails();
            dotsController.DecreaseTimer();
        }
        else
        {
            dotsController.IncreaseCounter();
            dotsController.SelectedDot(transform.name);
        }
    }
}
