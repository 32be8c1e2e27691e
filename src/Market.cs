/*
 * Holds a list of store buttons and their count; Start has no effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Market : MonoBehaviour
{

    public List<GameObject> storeButtons;
    public int numOfStoreButtons = 7;

    // Use this for initialization
    void Start()
    {
    }

}
