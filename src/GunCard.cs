using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize card of the chest panel. Each Get... method grants one chest prize (coins, gun
/// experience, a gun boost, a gun or a map) and shows it on the card: an icon, a title and a value
/// line. DfManager.ChestGifts picks which prize; map unlocking itself is done by DfManager
/// (BuyMapFromCard) before GetUnlockMap shows it.
/// </summary>
public class GunCard : MonoBehaviour
{
    private DfManager dfManager;

    /// <summary>Coins: 5 to 14 when low, otherwise 15 to 49.</summary>
    public void GetRandomCoinCard(bool low)
    {
        int coins = low ? UnityEngine.Random.Range(5, 15) : UnityEngine.Random.Range(15, 50);
        Shop shop = GetShop();
        if (shop != null)
        {
            shop.Crystals += coins;
        }
        else
        {
            Debug.LogError("GunCard: no Shop, the coins were not added.");
        }
        Show(null, "Coins", "+" + coins + " coins");
    }

    /// <summary>
    /// 50 to 249 experience for a random unlocked gun that can still level up; coins when there is
    /// none.
    /// </summary>
    public void GetRandomGunExpCard()
    {
        int xp = UnityEngine.Random.Range(50, 250);
        Gun gunCard = null;
        SetGunsModule guns = GetSetGunsModule();
        if (guns != null)
        {
            List<Gun> candidates = guns.GetGunCildren()
                .Where(g => g != null && g.myGunClass != null && g.myGunClass.Unlocked
                            && g.myGunClass.GunLevel < g.myGunClass.gunLevels.Count - 1)
                .ToList();
            if (candidates.Count > 0)
            {
                gunCard = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            }
        }

        GunClass gun;
        if (gunCard != null)
        {
            gun = gunCard.myGunClass;
            // Adds, caps at the last level's step, saves and refreshes the shop card.
            gunCard.AddExpirience(xp);
        }
        else
        {
            List<GunClass> candidates = GunDefinition.allMyGuns
                .Where(g => g != null && g.Unlocked && g.GunLevel < g.gunLevels.Count - 1)
                .ToList();
            if (candidates.Count == 0)
            {
                GetRandomCoinCard(false);
                return;
            }
            gun = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            gun.Experience += xp;
            SaveGuns();
        }
        Show(gun.PathToIcon, gun.Name, "+" + xp + " XP");
    }

    /// <summary>
    /// Boosts the gun for Constants.GUN_BOOST_DURATION hours from the last server time, saves and
    /// updates its shop card.
    /// </summary>
    public void GetRandomGunBoostCard(GunClass gun)
    {
        if (gun == null)
        {
            GetRandomCoinCard(true);
            return;
        }
        DateTime now = Helpers.GetTimeFromString(PlayerPrefs.GetString("timeAndDateNow"));
        gun.BoostActive = true;
        gun.boostEndTime = now.AddHours(Constants.GUN_BOOST_DURATION).ToString();

        GunClass mine = GunDefinition.FindMyByID(gun.ID);
        if (mine != null && mine != gun)
        {
            mine.BoostActive = gun.BoostActive;
            mine.boostEndTime = gun.boostEndTime;
        }
        SaveGuns();

        Gun gunCard = FindShopCard(gun.ID);
        if (gunCard != null)
        {
            gunCard.GunIsInBooster(now);
        }
        Show(gun.PathToIcon, gun.Name, "Boosted for " + Constants.GUN_BOOST_DURATION + " hours");
    }

    /// <summary>
    /// Unlocks a random locked gun of this game for free (the shop's free unlock, which also updates
    /// the shop card); coins when every gun is unlocked.
    /// </summary>
    public void GetUnlockGun()
    {
        List<GunClass> locked = GunDefinition.allMyGuns.Where(g => g != null && !g.Unlocked).ToList();
        if (locked.Count == 0)
        {
            GetRandomCoinCard(false);
            return;
        }
        GunClass gun = locked[UnityEngine.Random.Range(0, locked.Count)];
        Shop shop = GetShop();
        if (shop != null)
        {
            shop.ActivateGunForTempCampaign(gun.ID);
            if (gun.GunLevel < 0)
            {
                // Nothing listened to the unlock to level the gun up, as a bought gun is.
                gun.SetGunLevel(0);
            }
        }
        else
        {
            gun.Unlocked = true;
            gun.SetGunLevel(0);
        }
        SaveGuns();
        Show(gun.PathToIcon, gun.Name, "Unlocked!");
    }

    /// <summary>Shows a map the chest has unlocked.</summary>
    public void GetUnlockMap(Map map)
    {
        if (map == null)
        {
            return;
        }
        Show(map.TexturePath, map.Name, "Map unlocked!");
    }

    private void Show(string iconPath, string title, string value)
    {
        if (!string.IsNullOrEmpty(iconPath))
        {
            transform.Find("imgIcon").GetComponent<RawImage>().texture = Resources.Load<Texture>(iconPath);
        }
        transform.Find("lblTitle").GetComponent<TextMeshProUGUI>().text = title;
        transform.Find("lblValue").GetComponent<TextMeshProUGUI>().text = value;
    }

    private DfManager GetDfManager()
    {
        if (dfManager == null)
        {
            dfManager = FindObjectOfType<DfManager>();
        }
        return dfManager;
    }

    private Shop GetShop()
    {
        DfManager df = GetDfManager();
        Shop shop = df != null ? df.GetShop() : null;
        if (shop == null)
        {
            shop = FindObjectOfType<Shop>();
        }
        return shop;
    }

    private SetGunsModule GetSetGunsModule()
    {
        DfManager df = GetDfManager();
        SetGunsModule guns = df != null ? df.GetSetGunsModule() : null;
        if (guns == null)
        {
            guns = FindObjectOfType<SetGunsModule>();
        }
        return guns;
    }

    private Gun FindShopCard(int gunID)
    {
        SetGunsModule guns = GetSetGunsModule();
        if (guns == null)
        {
            return null;
        }
        return guns.GetGunCildren().FirstOrDefault(g => g != null && g.myGunClass != null && g.myGunClass.ID == gunID);
    }

    private static void SaveGuns()
    {
        if (Helpers.DataCont == null)
        {
            return;
        }
        if (!Constants.MORE_CHARACTERS)
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
        else
        {
            Helpers.DataCont.SaveCharacterSpecificWeapons();
        }
    }
}
