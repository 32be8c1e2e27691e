using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The guns of the running game. allMyGuns holds the player's guns with their progress (every gun
/// of this game, bought or not); allGuns holds the guns this game offers, as the shop and the AI see
/// them. Outside the campaign both are filled from the guns DataContainer marks available
/// (copies, so progress never reaches the catalogue); in the campaign the current node supplies
/// them. Saving is done by DataContainer (SaveGunDataToPlayerPrefs: "GunData";
/// SaveCharacterSpecificWeapons: "GunDataID" + AvatarSkin) when the callers ask for it.
/// </summary>
public static class GunDefinition
{
    public static List<GunClass> allMyGuns = new List<GunClass>();
    public static List<GunClass> allGuns = new List<GunClass>();

    #region Lookups
    /// <summary>The player's gun with this ID, or null.</summary>
    public static GunClass FindMyByID(int id)
    {
        return FindIn(allMyGuns, g => g.ID == id);
    }

    /// <summary>
    /// The gun with this ID as this game offers it (allGuns), else the player's, else the catalogue
    /// entry; null when no gun has the ID. The object returned is shared, not a copy.
    /// </summary>
    public static GunClass FindByID(int id)
    {
        GunClass gun = FindIn(allGuns, g => g.ID == id);
        if (gun == null)
        {
            gun = FindMyByID(id);
        }
        if (gun == null && Helpers.DataCont != null)
        {
            gun = FindIn(Helpers.DataCont.allGuns, g => g.ID == id);
        }
        return gun;
    }

    /// <summary>The player's gun with this Name (or NameStatic), or null.</summary>
    public static GunClass FindByName(string name)
    {
        GunClass gun = FindIn(allMyGuns, g => g.Name == name);
        if (gun == null)
        {
            gun = FindIn(allMyGuns, g => g.NameStatic == name);
        }
        return gun;
    }

    /// <summary>
    /// A copy of the default gun of a type, the first of that type this game offers (the default
    /// knife, the default pistol ...). Null when the game has no gun of that type.
    /// </summary>
    public static GunClass FindByNameInitial(GunType type)
    {
        return FindByNameInitial(OfferedGuns(), type);
    }

    /// <summary>A copy of the first gun of the type in guns, or null.</summary>
    public static GunClass FindByNameInitial(List<GunClass> guns, GunType type)
    {
        GunClass gun = FindIn(guns, g => g.Type == type);
        return gun == null ? null : new GunClass(gun);
    }

    /// <summary>
    /// A copy of a random main weapon for an AI player from the guns this game offers; see
    /// ShooseAIWepon(List).
    /// </summary>
    public static GunClass ShooseAIWepon()
    {
        return ShooseAIWepon(OfferedGuns());
    }

    /// <summary>
    /// A copy of a random main weapon for an AI player from guns. When DataContainer.botSelectedType
    /// names a weapon kind (its values are GunType values) a gun of that kind is preferred; otherwise
    /// fists and throwables are left out unless nothing else is there. Null for an empty list.
    /// </summary>
    public static GunClass ShooseAIWepon(List<GunClass> guns)
    {
        if (guns == null)
        {
            return null;
        }
        List<GunClass> candidates = guns.Where(g => g != null).ToList();
        if (candidates.Count == 0)
        {
            return null;
        }

        List<GunClass> chosen = null;
        if (Helpers.DataCont != null && Helpers.DataCont.botSelectedType != DataContainer.BotPreferedType.none)
        {
            GunType preferred = (GunType)(int)Helpers.DataCont.botSelectedType;
            chosen = candidates.Where(g => g.Type == preferred).ToList();
        }
        if (chosen == null || chosen.Count == 0)
        {
            chosen = candidates.Where(g => g.Type != GunType.Hand && g.Type != GunType.Bomb
                                           && g.Type != GunType.Dynamite && g.Type != GunType.Egg).ToList();
        }
        if (chosen.Count == 0)
        {
            chosen = candidates;
        }
        return new GunClass(chosen[Random.Range(0, chosen.Count)]);
    }

    /// <summary>The player's unlocked guns, in order (a new list holding the same objects).</summary>
    public static List<GunClass> AllActivateGuns()
    {
        if (allMyGuns == null)
        {
            return new List<GunClass>();
        }
        return allMyGuns.Where(g => g != null && g.Unlocked).ToList();
    }
    #endregion

    #region Filling the lists
    /// <summary>
    /// First start (nothing saved): the player's guns become fresh copies of every gun this game
    /// offers, at their catalogue state.
    /// </summary>
    public static void SetMyGunsFirstTime()
    {
        FillAllGunsForFirstTime();
    }

    /// <summary>
    /// First start of a character with its own weapons: the player's guns become copies of them.
    /// </summary>
    public static void SetMyGunsFirstTime(List<GunClass> characterGuns)
    {
        allMyGuns = CopyAtLevel(characterGuns);
        if (allGuns == null || allGuns.Count == 0)
        {
            allGuns = CopyAtLevel(AvailableCatalogue());
        }
    }

    /// <summary>
    /// Fills allMyGuns and allGuns with fresh copies of the guns DataContainer marks available in
    /// this game (allGunsAvailable, or the catalogue guns flagged isAvailableInThisGame).
    /// </summary>
    public static void FillAllGunsForFirstTime()
    {
        List<GunClass> available = AvailableCatalogue();
        allMyGuns = CopyAtLevel(available);
        allGuns = CopyAtLevel(available);
    }

    /// <summary>
    /// Takes the guns rebuilt from the saved "GunData" as the player's guns (the objects themselves).
    /// </summary>
    public static void SetGunsFromPrefs(List<GunClass> guns)
    {
        allMyGuns = guns ?? new List<GunClass>();
        if (allGuns == null || allGuns.Count == 0)
        {
            allGuns = CopyAtLevel(AvailableCatalogue());
        }
    }

    /// <summary>
    /// Adds a gun found in the game to the player's guns, owned, and returns the player's instance.
    /// A gun the player already has is returned as it is.
    /// </summary>
    public static GunClass AddNewGunToInventory(GunClass gun)
    {
        if (gun == null)
        {
            return null;
        }
        GunClass mine = FindMyByID(gun.ID);
        if (mine != null)
        {
            return mine;
        }
        mine = new GunClass(gun);
        mine.Unlocked = true;
        mine.isAvailableInThisGame = true;
        if (allMyGuns == null)
        {
            allMyGuns = new List<GunClass>();
        }
        allMyGuns.Add(mine);
        return mine;
    }
    #endregion

    #region Stats and ammunition
    /// <summary>Puts the level stats (damage, clip, reserve) back on every gun of the player.</summary>
    public static void DefaultStats()
    {
        if (allMyGuns == null)
        {
            return;
        }
        foreach (GunClass gun in allMyGuns)
        {
            if (gun != null)
            {
                gun.SetGunLevel(gun.GunLevel);
            }
        }
    }

    /// <summary>Sets the player's gun with this ID to the given level and its stats.</summary>
    public static void UpgradeById(int id, int level)
    {
        GunClass gun = FindMyByID(id);
        if (gun == null)
        {
            Debug.LogError("GunDefinition.UpgradeById: no gun with ID " + id);
            return;
        }
        gun.SetGunLevel(level);
    }

    /// <summary>Fills the clip and the reserve of every gun of the player.</summary>
    public static void FullAmmo()
    {
        Refill(allMyGuns);
    }

    /// <summary>
    /// Fills the clip and the reserve of the guns in the HUD list of activeGuns (the player's
    /// unlocked guns when that list is not there).
    /// </summary>
    public static void FullAmmoLightSaber(ActiveGuns activeGuns)
    {
        if (activeGuns != null && activeGuns.glist != null)
        {
            Refill(activeGuns.glist);
        }
        else
        {
            Refill(AllActivateGuns());
        }
    }

    /// <summary>
    /// Adds clips to the reserve of the player's gun with this ID (and of the HUD's entry for it,
    /// when that is a different object).
    /// </summary>
    public static void AddKlip(int gunID, int clips, ActiveGuns activeGuns)
    {
        GunClass gun = FindMyByID(gunID);
        if (gun != null)
        {
            gun.BulletsMax += clips * gun.BulletsInClip;
        }
        if (activeGuns != null && activeGuns.glist != null)
        {
            GunClass hudGun = FindIn(activeGuns.glist, g => g.ID == gunID);
            if (hudGun != null && hudGun != gun)
            {
                hudGun.BulletsMax += clips * hudGun.BulletsInClip;
            }
        }
    }

    /// <summary>
    /// A bought refill for one gun: the clip is filled and the reserve goes back to at least the
    /// full default, keeping any extra the player holds (bulletsMax, the reserve now).
    /// </summary>
    public static void BuyClip(int gunID, int bulletsMax)
    {
        GunClass gun = FindMyByID(gunID);
        if (gun == null)
        {
            Debug.LogError("GunDefinition.BuyClip: no gun with ID " + gunID);
            return;
        }
        gun.BulletsNow = gun.BulletsInClip;
        gun.BulletsMax = Mathf.Max(bulletsMax, gun.BulletsMaxDefault);
    }
    #endregion

    #region Helpers
    private static GunClass FindIn(List<GunClass> guns, System.Func<GunClass, bool> match)
    {
        if (guns == null)
        {
            return null;
        }
        for (int i = 0; i < guns.Count; i++)
        {
            if (guns[i] != null && match(guns[i]))
            {
                return guns[i];
            }
        }
        return null;
    }

    private static void Refill(List<GunClass> guns)
    {
        if (guns == null)
        {
            return;
        }
        foreach (GunClass gun in guns)
        {
            if (gun != null)
            {
                gun.BulletsNow = gun.BulletsInClip;
                gun.BulletsMax = gun.BulletsMaxDefault;
            }
        }
    }

    /// <summary>The guns this game offers: allGuns, else the catalogue's available guns.</summary>
    private static List<GunClass> OfferedGuns()
    {
        if (allGuns != null && allGuns.Count > 0)
        {
            return allGuns;
        }
        return AvailableCatalogue();
    }

    private static List<GunClass> AvailableCatalogue()
    {
        DataContainer data = Helpers.DataCont;
        if (data == null)
        {
            return new List<GunClass>();
        }
        if (data.allGunsAvailable != null && data.allGunsAvailable.Count > 0)
        {
            return data.allGunsAvailable;
        }
        if (data.allGuns == null)
        {
            return new List<GunClass>();
        }
        return data.allGuns.Where(g => g != null && g.isAvailableInThisGame).ToList();
    }

    private static List<GunClass> CopyAtLevel(List<GunClass> guns)
    {
        List<GunClass> copies = new List<GunClass>();
        if (guns == null)
        {
            return copies;
        }
        foreach (GunClass gun in guns)
        {
            if (gun != null)
            {
                GunClass copy = new GunClass(gun);
                copy.SetGunLevel(copy.GunLevel);
                copies.Add(copy);
            }
        }
        return copies;
    }
    #endregion
}
