/*
 * Runs one weapon slot in the inventory UI. It shows the weapon's icon, boost marker and level,
 * and lets the player move weapons into and between quick-bar slots by dragging. A press or drag
 * puts this slot into InventoryDragCursor.singleton.Data and shows the cursor. The slot under the
 * release reads that Data, copies its name, icon, id and description, and clears the source slot
 * or any duplicate. It then writes every slot into gManager.invetoryGuns and serializes them. An
 * itemID of -1 marks an empty slot everywhere, and the GameObject name is the key that ties a slot
 * to its saved entry.
 */
using HutongGames.PlayMaker.Actions;
using LitJson;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Enter and exit events are accepted but have empty handlers, so hovering changes nothing.
/// </summary>
public class InventoryItem : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler, IDropHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public ActiveGuns activeGuns;
	public string ItemName;
	public string icon;
    /// <summary>
    /// Holds the icon path that was last loaded into the texture, so Refresh reloads the texture
    /// only when Icon has changed since then.
    /// </summary>
    public string oldIcon;
    /// <summary>
    /// An id of -1 means the slot is empty: dragging, selecting and level/boost display all check
    /// for it.
    /// </summary>
    public int itemID = 0;
	public enum InventoryType
    {
		None = -1,
		Weapon = 0,
		Collectable = 1
    }
	public InventoryType inventoryType;
    private RawImage textureSprite;
    public GameManager gManager;
    /// <summary>
    /// Index in gManager.allQuickBarSlots of the slot whose GameObject name matches this one,
    /// recorded while dragging.
    /// </summary>
    private int dragIndex;
    /// <summary>
    /// Only slots with this flag refresh their visuals in Refresh, accept drops, and select their
    /// weapon when clicked.
    /// </summary>
    public bool fromScrollerBar = false;

    private Image imgBoost;
    private TextMeshProUGUI txtLevel;

    /// <summary>
    /// Set once this slot receives a weapon from another scroller-bar slot and never reset; from
    /// then on OnDrop refreshes every slot instead of only this one.
    /// </summary>
    private bool fromQuickBar = false;

    public string Icon { get { return icon; } set { icon = value; } }

    public string description;

    public RawImage GetTexture { get { return textureSprite; } }

    private void Awake()
    {
        // If imgBoost or txtLevel is missing, Awake only logs and leaves them null;
        // SetLevelAndBoost skips null ones for a filled slot but looks them up again by name for
        // an empty one.
        if (textureSprite == null)
        {
            textureSprite = transform.Find("textureSprite").GetComponent<RawImage>();
            if (transform.Find("imgBoost") != null)
            {
                imgBoost = transform.Find("imgBoost").GetComponent<Image>();
            }else
            {
                Debug.LogError("boostimage doesnt exist in this mockup");
            }
            if (transform.Find("txtLevel"))
            {
                txtLevel = transform.Find("txtLevel").GetComponent<TextMeshProUGUI>();
            }else
            {
                Debug.LogError("txtlevel doesnt exist in this mockup");
            }
        }
    }

      private void Start()
    {
        Refresh();
    }

    #region Custom Editor Functions
    /// <summary>
    /// Only scroller-bar weapon slots react here. The texture reloads only when Icon differs from
    /// oldIcon, while level and boost are recomputed on every call.
    /// </summary>
    public void Refresh()
    {
        switch (inventoryType)
        {
            case InventoryType.Weapon:
                if (fromScrollerBar)
                {
                    if(oldIcon != icon)
                    {
                        // Refresh can run before Awake has found the children, so they are looked
                        // up here by name.
                        if (textureSprite == null)
                        {
                            textureSprite = transform.Find("textureSprite").GetComponent<RawImage>();
                            imgBoost = transform.Find("imgBoost").GetComponent<Image>();
                            txtLevel = transform.Find("txtLevel").GetComponent<TextMeshProUGUI>();
                        }

                        // If no texture exists at the path, Resources.Load gives null, and
                        // SetSpriteVisibility then hides the image.
                        Texture2D tCurrent = Resources.Load(Icon, typeof(Texture2D)) as Texture2D;
                        textureSprite.texture = tCurrent;

                        SetSpriteVisibility();

                        oldIcon = Icon;
                    }

                    SetLevelAndBoost(itemID);
                }
                break;
            case InventoryType.Collectable:
                
                break;
        }
    }

    /// <summary>
    /// Finds this slot's gun in activeGuns.glist by itemID and makes it the game manager's selected
    /// gun. The ammo label is written as current/max, for example 12 and 30 give "12/30".
    /// </summary>
    public void WeaponSelected()
    {
        if (itemID == -1)
        {
            return;
        }

        // The list is filled from GunDefinition only when it is empty, so a non-empty list is used
        // as it stands.
        if (activeGuns.glist.Count <= 0)
        {
            activeGuns.glist = GunDefinition.AllActivateGuns();
        }

        var w = activeGuns.glist.FirstOrDefault(i => i.ID == itemID);

        // If no active gun has this id, the selection stays unchanged.
        if(w == null)
        {
            return;
        }

        gManager.GunSelected = activeGuns.GetWeaponById(w.ID);
        gManager.lblItemName.text = gManager.GunSelected.BulletsNow + "/" + gManager.GunSelected.BulletsMax;

        if (gManager.weaponsActive)
        {
            gManager.WeaponsFromHud();
        }

        gManager.ShowBullets();
    }

    /// <summary>
    /// Restores the slot from the saved entry keyed by this GameObject's name; with no entry the
    /// slot keeps its current values.
    /// </summary>
    public void LoadMe()
    {
        if(textureSprite == null)
        {
            textureSprite = transform.GetChild(0).GetComponent<RawImage>();
        }

        if (gManager.invetoryGuns != null && gManager.invetoryGuns.Count > 0 && gManager.invetoryGuns.ContainsKey(gameObject.name))
        {
            InventoryItemHelper inventoryItem = gManager.invetoryGuns[gameObject.name];
            ItemName = inventoryItem.ItemName;
            Icon = inventoryItem.Icon;
            itemID = inventoryItem.WeaponIndex;

            textureSprite.texture = Resources.Load(Icon, typeof(Texture2D)) as Texture2D;
            SetSpriteVisibility();

            // Refresh afterwards updates the level and boost, and reloads the texture again only
            // if the loaded icon path differs from oldIcon.
            Refresh();
        }
    }

    /// <summary>
    /// Rebuilds one saved entry per quick-bar slot, keyed by the slot's GameObject name, and
    /// replaces or adds it. Empty slots are saved with id -1. Serialization runs even when the
    /// dictionary is null, in which case nothing new has been stored in it.
    /// </summary>
    private void SaveInventorySlots()
    {
        switch (inventoryType)
        {
            case InventoryType.Weapon:
                InventoryItemHelper inItem = new InventoryItemHelper();

                for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
                {
                    // A new helper for each slot keeps every dictionary entry a separate object;
                    // sharing one instance would make all keys show the last slot's data.
                    inItem = new InventoryItemHelper();

                    inItem.ItemName = gManager.allQuickBarSlots[i].ItemName;
                    inItem.Icon = gManager.allQuickBarSlots[i].Icon;
                    inItem.WeaponIndex = gManager.allQuickBarSlots[i].itemID;
                    inItem.Description = gManager.allQuickBarSlots[i].description;

                    if (gManager.invetoryGuns != null)
                    {
                        if (gManager.invetoryGuns.ContainsKey(gManager.allQuickBarSlots[i].gameObject.name))
                        {
                            gManager.invetoryGuns[gManager.allQuickBarSlots[i].gameObject.name] = inItem;
                        }
                        else
                        {
                            gManager.invetoryGuns.Add(gManager.allQuickBarSlots[i].gameObject.name, inItem);
                        }
                    }
                }

                gManager.SerializeInvontoryData();
                break;
            case InventoryType.Collectable:
                break;
        }
    }

    public void RefreshAllSlots()
    {
        for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
        {
            gManager.allQuickBarSlots[i].Refresh();
        }
    }
    #endregion

    #region IDragHandler implementation

    /// <summary>
    /// Empty slots cannot be dragged. Because OnPointerDown also calls this, a plain press already
    /// loads the cursor with this slot.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        switch (inventoryType)
        {
            case InventoryType.Weapon:

                if (itemID == -1)
                {
                    return;
                }

                if (fromScrollerBar)
                {

                    // If several slots share this name, the last match wins.
                    for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
                    {
                        if (gManager.allQuickBarSlots[i].gameObject.name == gameObject.name)
                        {
                            dragIndex = i;
                        }
                    }
                }

                InventoryDragCursor.singleton.Data = this;
                InventoryDragCursor.singleton.Show(eventData.position);

                break;
            case InventoryType.Collectable:
                break;
        }
    }

    #endregion

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press on an empty slot leaves no item from an earlier drag to drop.
        InventoryDragCursor.singleton.Data = null;
        // Calling OnDrag here sets Data on the press itself, so a drop works even when the pointer
        // has barely moved.
        OnDrag(eventData);
        ShowTooltip(eventData);
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        // Only the cursor is hidden here; Data is left as it is until the next press on a slot.
        InventoryDragCursor.singleton.Hide();
        HideTooltip();
    }

    #endregion

    #region IPointerClickHandler implementation

    /// <summary>
    /// Scroller-bar slots select their weapon on click; other slots refresh only when they hold a
    /// named item.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        switch (inventoryType)
        {
            case InventoryType.Weapon:
                if (!fromScrollerBar)
                {
                    if (String.IsNullOrEmpty(ItemName))
                    {
                        return;
                    }

                    Refresh();
                }
                else
                {
                    // kliknuo se na weaponslot unutar scrollerbar
                    WeaponSelected();
                }
                break;
            case InventoryType.Collectable:
                break;
        }
    }

    #endregion

    #region IDropHandler implementation

    /// <summary>
    /// Only scroller-bar slots accept drops. There are three cases: the weapon comes from outside
    /// the bar, from another bar slot, or from this same slot.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (fromScrollerBar)
        {
            InventoryItem data = InventoryDragCursor.singleton.Data;

            if (data == null)
            {
                Debug.Log("Data je null");
                return;
            }

            // When a weapon comes from outside the bar, every bar slot already holding the same id
            // and type is emptied first, so a weapon sits in at most one slot. If that slot is
            // this one, it is emptied and then refilled.
            if (!data.fromScrollerBar)
            {
                // remove element from all 
                for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
                {
                    if (gManager.allQuickBarSlots[i].itemID == data.itemID && gManager.allQuickBarSlots[i].inventoryType == data.inventoryType)
                    {
                        gManager.allQuickBarSlots[i].ItemName = string.Empty;
                        gManager.allQuickBarSlots[i].Icon = null;
                        gManager.allQuickBarSlots[i].itemID = -1;
                        gManager.allQuickBarSlots[i].description = string.Empty;

                        gManager.allQuickBarSlots[i].textureSprite.texture = null;
                        gManager.allQuickBarSlots[i].textureSprite.enabled = false;

                        gManager.allQuickBarSlots[i].SetSpriteVisibility();
                    }
                }


                // The source here is not a bar slot, so it keeps its data.
                ItemName = data.ItemName;
                Icon = data.Icon;
                itemID = data.itemID;
                description = data.description;

                textureSprite.texture = Resources.Load(Icon, typeof(Texture2D)) as Texture2D; ;
                SetSpriteVisibility();

                RefreshAllSlots();
                SaveInventorySlots();
            }
            else
            {
                // Moving between bar slots overwrites the target and does not swap. For example,
                // slot A with id 3 dropped on slot B with id 5 gives B id 3 and A id -1, and
                // weapon 5 leaves the bar.
                if (data.fromScrollerBar && data != this)
                {
                    fromQuickBar = true;

                    ItemName = data.ItemName;
                    Icon = data.Icon;
                    itemID = data.itemID;
                    description = data.description;

                    textureSprite.texture = Resources.Load(Icon, typeof(Texture2D)) as Texture2D; ;
                    SetSpriteVisibility();

                    data.ItemName = string.Empty;
                    data.icon = null;
                    data.itemID = -1;
                    data.description = string.Empty;

                    // data.itemID is already -1 at this point, so this hides this slot's boost and
                    // level; the RefreshAllSlots call further down shows them again for the new
                    // weapon.
                    SetLevelAndBoost(data.itemID);

                    data.textureSprite.texture = null;

                    data.SetSpriteVisibility();
                }
                else
                {
                    // This branch is reached when a slot is dropped on itself, so it just reloads
                    // its own values.
                    ItemName = data.ItemName;
                    Icon = data.Icon;
                    itemID = data.itemID;
                    description = data.description;

                    textureSprite.texture = Resources.Load(Icon, typeof(Texture2D)) as Texture2D; ;
                    SetSpriteVisibility();
                }

                SaveInventorySlots();

                // Refresh covers only this slot, while RefreshAllSlots also redraws the source
                // slot that was just emptied.
                if (!fromQuickBar)
                {
                    Refresh();
                }
                else
                {
                    RefreshAllSlots();
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// An empty slot hides its RawImage instead of drawing it with no texture.
    /// </summary>
    private void SetSpriteVisibility()
    {
        if (textureSprite.texture != null)
        {
            textureSprite.enabled = true;
        }
        else
        {
            textureSprite.enabled = false;
        }
    }

    /// <summary>
    /// For a real id, this finds gManager and activeGuns if they are missing and reloads the gun
    /// list on every call, so the latest boost and level are shown. For -1 it hides both
    /// indicators.
    /// </summary>
    private void SetLevelAndBoost(int wId)
    {
        if (wId != -1)
        {
            if (activeGuns == null)
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType<GameManager>();
                }
                
                activeGuns = gManager.GetActiveGuns();
            }

            activeGuns.glist = GunDefinition.AllActivateGuns();
            var w = activeGuns.glist.FirstOrDefault(i => i.ID == wId);

            if (w != null)
            {
                if (imgBoost != null)
                {
                    if (w.BoostActive)
                    {
                        imgBoost.gameObject.SetActive(true);
                    }
                    else
                    {
                        imgBoost.gameObject.SetActive(false);
                    }
                }

                if (txtLevel != null)
                {
                    txtLevel.gameObject.SetActive(true);
                    // Level 0 shows blank text; level 2 shows "2".
                    if (w.GunLevel == 0)
                    {
                        txtLevel.text = String.Empty;
                    }
                    else
                    {
                        txtLevel.text = w.GunLevel.ToString();
                    }
                }
            }
        }
        else
        {
            // These lookups expect children named imgBoost and txtLevel to exist.
            if (imgBoost == null)
            {
                imgBoost = transform.Find("imgBoost").GetComponent<Image>();
            }

            if (txtLevel == null)
            {
                txtLevel = transform.Find("txtLevel").GetComponent<TextMeshProUGUI>();
            }

            imgBoost.gameObject.SetActive(false);
            txtLevel.gameObject.SetActive(false);
        }
    }

    void ShowTooltip(PointerEventData eventData)
    {
        // Empty slots, meaning those with no texture or with id -1, return at once.
        if (textureSprite.texture == null || itemID == -1)
        {
            return;
        }
    }

    void HideTooltip()
    {
    }

    #region IPointerEnterHandler implementation

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    #endregion

}
