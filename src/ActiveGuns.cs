/*
 * Owns the list of guns open to the player, builds one scroller entry per gun by cloning the first
 * child of this object, and changes the GameManager's selected gun. Start fills the scroller from
 * glist. AddGunToScroller appends later guns, building their entry only once Start has cached the
 * template. Selection can cycle through glist by position, follow the GameManager's quick bar
 * slots, pick at random or go by ID, and each path writes GunSelected and updates an ammo label.
 * Lookups by name or ID return the first match or null.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using System;
using System.Linq;
using TMPro;

public class ActiveGuns : MonoBehaviour
{
    /// <summary>
    /// Order matters here: list position drives cycling, random selection and WeaponSelected.
    /// </summary>
    public List<GunClass> glist;
    public TextMeshProUGUI labelGunName;
    private GameManager gManager;
    private Transform scrollerPanel;

    private int weaponsIndex;
    private GameObject modelPrefab;

    void Awake()
    {
    }

    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        scrollerPanel = transform;
        // The first child is the template that gets cloned for each gun; GetChild(0) throws when
        // this object has no children.
        modelPrefab = transform.GetChild(0).gameObject;
        // Each clone is parented here after the existing children, so the entries follow glist
        // order.
        for (int i = 0; i < glist.Count; i++)
        {
            GameObject model = GameObject.Instantiate(modelPrefab) as GameObject;

            model.SetActive(true);
            model.transform.parent = this.transform;
            // A template without a textureSprite child gets the fallback image below.
            model.name = glist[i].NameStatic;
            Transform childTransform = model.transform.FindChild("textureSprite");
            if (childTransform != null)
            {
                UnityEngine.UI.RawImage image = childTransform.GetComponent<UnityEngine.UI.RawImage>();
                image.texture = Resources.Load(glist[i].PathToIcon, typeof(Texture2D)) as Texture2D;
            }
            if (childTransform == null)
            {
                UnityEngine.UI.RawImage imageComp = model.gameObject.AddComponent<UnityEngine.UI.RawImage>();
                imageComp.name = "textureSprite";
                imageComp.rectTransform.anchoredPosition = Vector3.zero;
                imageComp.texture = Resources.Load(glist[i].PathToIcon, typeof(Texture)) as Texture;
                imageComp.transform.localPosition = Vector3.zero;
            }

            // The clone's InventoryItem, copied from the template, is used without a null check,
            // so the template has to carry one.
            InventoryItem invItem = model.GetComponent<InventoryItem>();
            invItem.itemID = glist[i].ID;
            weaponsIndex = glist[i].ID;
            invItem.ItemName = model.name;
            invItem.Icon = glist[i].PathToIcon;
            invItem.description = glist[i].Description;
            invItem.inventoryType = InventoryItem.InventoryType.Weapon;
            invItem.fromScrollerBar = false;
        }
        // With a single gun there is nothing to choose, so it is selected at once and its ammo is
        // shown as now/max.
        if (glist.Count == 1)
        {
            var gun = glist[0];
            gManager.GunSelected = gun;
            labelGunName.text = gun.BulletsNow + "/" + gun.BulletsMax;
            weaponsIndex = glist[0].ID;
        }
    }

    public void InitializeList()
    {
        glist = GunDefinition.AllActivateGuns();
    }

    public void AddGunToScroller(GunClass gun)
    {
        // Guns are unique by ID, so adding one that is already present does nothing.
        GunClass existingGun = glist.FirstOrDefault(g => g.ID == gun.ID);
        if(existingGun != null)
        {
            return;
        }
        glist.Add(gun);
        weaponsIndex++;
        
        // If this is called before Start has run, the entry is left to Start, which builds
        // entries for every gun in glist.
        if (modelPrefab == null)
        {
            return;
        }

        GameObject model = GameObject.Instantiate(modelPrefab) as GameObject;

        model.SetActive(true);
        model.transform.parent = this.transform;
        model.name = glist.FirstOrDefault(i => i.ID == gun.ID).NameStatic;

        Transform childTransform = model.transform.FindChild("textureSprite");
        if (childTransform != null)
        {
            UnityEngine.UI.RawImage image = childTransform.GetComponent<UnityEngine.UI.RawImage>();
            image.texture = Resources.Load(glist.FirstOrDefault(i => i.ID == gun.ID).PathToIcon, typeof(Texture)) as Texture;
        }

        // The component is read from the clone and only added when the template has none.
        InventoryItem invItem = model.GetComponent<InventoryItem>();
        if (invItem == null)
        {
            invItem = model.gameObject.AddComponent<InventoryItem>();
        }
        invItem.itemID = gun.ID;
        invItem.ItemName = model.name;
        invItem.Icon = gun.PathToIcon;
        invItem.fromScrollerBar = false;
        invItem.description = gun.Description;
        invItem.Refresh();
    }

    /// <summary>
    /// Selects the gun after the current one in list order, wrapping to the first; for example, IDs
    /// [3, 7, 9] with 9 selected give 3 at index 0. Ammo is read only for the label. If the current
    /// gun is not in the list, the first gun is chosen and -1 is passed to
    /// SnapWeaponScrollerToIndex.
    /// </summary>
    public void GiveMeNextGunWithAmmo()
    {
        var gArray = glist;
        GunClass newGun = gArray[0] as GunClass;
        int newIndex = -1;
        for (int i = 0; i < gArray.Count; i++)
        {
            if (gManager.GunSelected.ID == gArray[i].ID)
            {
                if (i + 1 < gArray.Count)
                {
                    newGun = gArray[i + 1];
                    newIndex = i + 1;
                }
                else
                {
                    newGun = gArray[0]; ;
                    newIndex = 0;
                }
            }
        }
        gManager.GunSelected = newGun;
        labelGunName.text = newGun.BulletsNow + "/" + newGun.BulletsMax;
        gManager.SnapWeaponScrollerToIndex(newIndex);
    }

    /// <summary>
    /// Advances to the next gun placed on the quick bar after the current gun's slot, skipping
    /// empty slots and wrapping to slot 0. When that finds nothing, or finds only the current gun,
    /// it falls back to cycling through glist.
    /// </summary>
    public void GiveMeNextSlotGunWithAmmo()
    {
        if(gManager == null)
        {
            gManager = GameObject.FindObjectOfType<GameManager>();
        }
        
        GunClass ret = null;
        string currentWeaponName = string.Empty;
        for (int i = 0; i < glist.Count; i++)
        {
            // Matches by reference, so the selected gun must be the same object held in glist for
            // its name to be found.
            if(gManager.GunSelected == glist[i])
            {
                currentWeaponName = glist[i].NameStatic;
            }
        }
        if(currentWeaponName == string.Empty)
        {
            Debug.LogError("Nisam nasao trenutni gun u barovima");
        }
        // Every slot is checked, so if several slots share the name, the last match decides ret.
        for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
        {
            if (gManager.allQuickBarSlots[i].ItemName == currentWeaponName)
            {
                if (i + 1 < gManager.allQuickBarSlots.Count)
                {
                    int startingBSlot = i;
                    int bSlot = i;
                    // bSlot is the slot just before the candidate. For slots [A, empty(-1), B]
                    // with A current at 0, slot 1 is empty, so bSlot becomes 1 and slot 2 gives B.
                    // Setting bSlot to -1 makes slot 0 the next candidate, and the loop stops once
                    // bSlot comes back to its start.
                    while (!CheckIfNextWeaponIsNotNull(bSlot))
                    {
                        if (bSlot + 1 < gManager.allQuickBarSlots.Count)
                        {
                            bSlot += 1;
                        }
                        else
                        {
                            bSlot = -1;
                        }
                        if (bSlot == startingBSlot)
                        {
                            break;
                        }
                    }
                    if (!CheckIfNextWeaponIsNotNull(bSlot))
                    {
                        Debug.LogError("Ne moze da nadje sledece oruzije, verovatno na baru ne postoji ni jedno");
                    }
                    else
                    {
                        ret = GetWeaponByName(gManager.allQuickBarSlots[bSlot + 1].ItemName);
                    }
                }
                else
                {
                    // From the last slot the first check always fails, so bSlot wraps to -1 and
                    // slot 0 is tried first.
                    int startingBSlot = i;
                    int bSlot = i;
                    while (!CheckIfNextWeaponIsNotNull(bSlot))
                    {
                        if (bSlot + 1 < gManager.allQuickBarSlots.Count)
                        {
                            bSlot += 1;
                        }
                        else
                        {
                            bSlot = -1;
                        }
                        if (bSlot == startingBSlot)
                        {
                            break;
                        }
                    }
                    if (!CheckIfNextWeaponIsNotNull(bSlot))
                    {
                        Debug.LogError("Ne moze da nadje sledece oruzije, verovatno na baru ne postoji ni jedno");
                    }
                    else
                    {
                        ret = GetWeaponByName(gManager.allQuickBarSlots[bSlot + 1].ItemName);
                    }
                }
            }
        }
        // Landing back on the current gun, or finding none, means the bar offers nothing new.
        if(ret == gManager.GunSelected || ret == null)
        {
            GiveMeNextGunWithAmmo();
            Debug.Log("Nisam nasao oruzije na baru, dajem sledece slobodno iz liste");
            return;
        }
        else
        {
            gManager.GunSelected = ret;
            labelGunName.text = ret.BulletsNow + "/" + ret.BulletsMax;
        }
    }

    /// <summary>
    /// True when the slot after index exists and holds an item, where itemID -1 marks an empty
    /// slot. An index of -1 tests slot 0.
    /// </summary>
    private bool CheckIfNextWeaponIsNotNull(int index)
    {
        if(gManager.allQuickBarSlots != null && gManager.allQuickBarSlots.Count > 0 && index + 1 < gManager.allQuickBarSlots.Count)
        {
            if(gManager.allQuickBarSlots[index + 1].itemID != -1)
            {
                return true;
            }
        }
        return false;
    }

    public GunClass GetWeaponByName(string wName)
    {
        GunClass ret = null;
        for (int i = 0; i < glist.Count; i++)
        {
            if (glist[i].NameStatic == wName)
            {
                ret = glist[i];
                return ret;
            }
        }
        Debug.Log("Ime za gun '" + wName + "' nije pronadjeno");
        return ret;
    }

    public GunClass GetWeaponById(int wID)
    {
        GunClass ret = null;
        for (int i = 0; i < glist.Count; i++)
        {
            if (glist[i].ID == wID)
            {
                ret = glist[i] as GunClass;
                return ret;
            }
        }
        Debug.Log("Ime za gun '" + wID + "' nije pronadjeno");
        return ret;
    }

    /// <summary>
    /// weaponIndex is a list position, not a gun ID, and sender is not used. An index outside glist
    /// throws.
    /// </summary>
    public void WeaponSelected(object sender, int weaponIndex)
    {
        GunClass g = glist[weaponIndex] as GunClass;
        gManager.GunSelected = g;
        labelGunName.text = g.BulletsNow + "/" + g.BulletsMax;
    }

    public void GetRandomStartingWeapon()
    {
        if (gManager == null)
        {
            gManager = GameObject.FindObjectOfType<GameManager>();
        }

        // A null or empty list is refilled from GunDefinition before a gun is chosen.
        if (glist == null)
        {
            glist = GunDefinition.AllActivateGuns();
        }
        if (glist != null && glist.Count == 0)
        {
            glist = GunDefinition.AllActivateGuns();
        }
        if (glist.Count > 0)
        {
            // The upper bound of the int overload is exclusive, so rand is always a valid index
            // into glist.
            int rand = UnityEngine.Random.Range(0, glist.Count);
            GunClass g = glist[rand];
            gManager.GunSelected = g as GunClass;
            // Shows current ammo over BulletsMaxDefault on the GameManager's item label rather
            // than on labelGunName.
            gManager.lblItemName.text = g.BulletsNow + "/" + g.BulletsMaxDefault;
            if (gManager.weaponsActive)
            {
                gManager.WeaponsFromHud();
            }
            gManager.ShowBullets();
            gManager.SnapWeaponScrollerToIndex(rand);
            gManager.PopulateGunInformationForFirstTime();
        }
        else
        {
            Debug.LogError("Guns list is empty!");
        }
    }

    /// <summary>
    /// An ID that is not in the list is ignored, with nothing selected and nothing logged.
    /// </summary>
    public void SelectGunByID(int id)
    {
        if (glist.Count > 0)
        {
            GunClass g = glist.FirstOrDefault(item => item.ID == id);
            if (g != null)
            {
                gManager.GunSelected = g as GunClass;
                Debug.Log("Giving random weapon: " + gManager.GunSelected.Name);
                gManager.lblItemName.text = g.BulletsNow + "/" + g.BulletsMax;
                if (gManager.weaponsActive)
                {
                    gManager.WeaponsFromHud();
                }
                gManager.ShowBullets();
            }
        }
        else
        {
            Debug.LogError("Guns list is empty!");
        }
    }
}
