/*
 * Activates or deactivates its GameObject in Awake from two platform lists, and only Android
 * entries have any effect. The switchOn pass runs second, so an Android entry there wins over one
 * in switchOff.
 */
using UnityEngine;

public class SwitchObjectOnOff : MonoBehaviour {

    public enum Platform
    {
        none = 0, 
        Editor = 1,
        Android = 2,
        iOS = 3,

    }

    public Platform[] switchOff;
    public Platform[] switchOn;

    private void Awake()
    {
        for (int i = 0; i < switchOff.Length; i++)
        {
            if(switchOff[i] == Platform.Android)
            {
                gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < switchOn.Length; i++)
        {
            if (switchOn[i] == Platform.Android)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
