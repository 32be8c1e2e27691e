/*
 * Fixed-size bag of UI slots: on Awake it creates slotCount slot objects from a prefab under the
 * SlotContainer child and keeps their InventoryItem components in an array. A slot counts as empty
 * when its itemID is -1; collecting copies an item's fields into the first empty slot, removing
 * clears a slot back to that state, and CheckSlotChanges then shows or hides each slot's texture
 * to match. CheckSlotChanges, which collecting and removing both call, reads every entry without a
 * null check, so GenerateSlots must have filled the array first.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryBag : MonoBehaviour
{
    private InventoryItem[] inventory;
    [Range(0, 100)]
    public int slotCount = 20;
    GameObject slotPrefab;
    GridChildrenScaler gcs;
    GridLayoutGroup glg;
    Transform childContainer;

    void Awake()
    {
        // The array length is fixed here from slotCount; changing slotCount later does not resize
        // it.
        inventory = new InventoryItem[slotCount];

        childContainer = transform.Find("SlotContainer");

        GenerateSlots();
    }

    void Update()
    {

    }

    // try to add the item to the bag
    public bool CollectItem(InventoryItem item)
    {
        int freeSlots = 0;
        int firstFreeSlotIndex = -1;      // init with negative value; when the array is full, this value stays

        for (int i = 0; i < inventory.Length; i++)
        {
            // Null entries are skipped rather than counted free, so a slot whose prefab lacked
            // InventoryItem can never receive an item.
            if (inventory[i] != null && inventory[i].itemID == -1)
            {
                freeSlots++;

                // find the first free slot in the inventory for the item
                if (firstFreeSlotIndex == -1)
                {
                    firstFreeSlotIndex = i;
                }
            }
        }

        if (freeSlots > 0)
        {
            // The item itself is not stored; its fields are copied into the slot, so the caller's
            // object stays separate.
            SetSlotInfo(item, inventory[firstFreeSlotIndex]);
            CheckSlotChanges();
            Button but = inventory[firstFreeSlotIndex].GetComponent<Button>();
            but.onClick.RemoveAllListeners();

            return true;
        }
        else
        {
            Debug.LogError("No free slots available");

            return false;
        }
    }

    // remove given item from inventory
    public void RemoveItem(InventoryItem item)
    {
        for (int i = 0; i < inventory.Length; i++)
        {
            // Matches by reference, so only a slot object itself, not a copied item, is found;
            // with no match nothing is cleared but textures are still refreshed.
            if (inventory[i] == item)
            {
                EmptyTheSlot(inventory[i]);
                break;
            }
        }

        CheckSlotChanges();
    }

    void EmptyTheSlot(InventoryItem item)
    {
        item.ItemName = string.Empty;
        item.Icon = string.Empty;
        item.oldIcon = string.Empty;
        item.itemID = -1;
        item.description = string.Empty;
        item.inventoryType = InventoryItem.InventoryType.None;
        Button but = item.GetComponent<Button>();
        but.onClick.RemoveAllListeners();
    }

    void SetSlotInfo(InventoryItem item, InventoryItem slotItem)
    {
        slotItem.ItemName = item.ItemName;
        slotItem.Icon = item.Icon;
        slotItem.oldIcon = item.oldIcon;
        slotItem.itemID = item.itemID;
        slotItem.description = item.description;
        slotItem.inventoryType = item.inventoryType;
    }

    public void OpenBag()
    {
        gameObject.SetActive(true);
    }

    public void CloseBag()
    {
        gameObject.SetActive(false);
    }

    void CheckSlotChanges()
    {
        for (int i = 0; i < inventory.Length; i++)
        {
            if (inventory[i].itemID == -1)
            {
                inventory[i].GetTexture.enabled = false;
            }
            else
            {
                inventory[i].GetTexture.enabled = true;
            }
        }
    }

    void GenerateSlots()
    {
        slotPrefab = Resources.Load<GameObject>("UGUIPrefabs/InventorySlotPrefab");

        if (slotPrefab == null)
        {
            Debug.LogError("Can't find slot prefab!");
            return;
        }

        GameObject tmp;
        for (int i = 0; i < inventory.Length; i++)
        {
            tmp = Instantiate(slotPrefab);
            tmp.transform.parent = childContainer;

            inventory[i] = tmp.GetComponent<InventoryItem>();

        }
        CheckSlotChanges();
    }
}
