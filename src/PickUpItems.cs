/*
 * Tracks how many child pickups remain and hides the whole group when the count reaches zero;
 * Start also gives every child pickup a random type.
 */
using UnityEngine;

public class PickUpItems : MonoBehaviour
{
    PickUpItem[] pickUpItems;
    int itemsCount;

    public int ItemsCount
    {
        get
        {
            return itemsCount;
        }
        set
        {
            itemsCount = value;
            if (itemsCount == 0)
                gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Counts every direct child, not only PickUpItem ones.
        ItemsCount = transform.childCount;
        pickUpItems = GetComponentsInChildren<PickUpItem>();
        SetupPickUpItems();
    }

    public void SetupPickUpItems()
    {
        for (int i = 0; i < pickUpItems.Length; i++)
        {        
             pickUpItems[i].ChooseRandomType();
        }
    }
}
