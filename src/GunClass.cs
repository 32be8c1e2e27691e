using System;
using System.Collections.Generic;

/// <summary>
/// One upgrade level of a gun: the price of reaching it and the stats it gives. gunLevels[0] is the
/// level a gun has when bought; AddGunLevel appends levels 1, 2, ...
/// </summary>
[Serializable]
public class GunLevel
{
    public int level;
    public int cost;
    public int damage;
    public int bulletsInClip;
    public int bulletsMax;

    public GunLevel()
    {
    }

    public GunLevel(int level, int cost, int damage, int bulletsInClip, int bulletsMax)
    {
        this.level = level;
        this.cost = cost;
        this.damage = damage;
        this.bulletsInClip = bulletsInClip;
        this.bulletsMax = bulletsMax;
    }

    public GunLevel(GunLevel other)
        : this(other.level, other.cost, other.damage, other.bulletsInClip, other.bulletsMax)
    {
    }
}

/// <summary>
/// A gun: catalogue data (DataWeapons) plus the player's progress on it (Unlocked, GunLevel,
/// Experience, boost). Saved with BinaryFormatter (GunDataID*) and, as progress only, as JSON
/// (GunData).
/// </summary>
[Serializable]
public class GunClass
{
    public int ID;
    public string Name = string.Empty;
    /// <summary>Name that never changes between games; used to look guns up across catalogues.</summary>
    public string NameStatic = string.Empty;
    /// <summary>Price of buying the gun.</summary>
    public int Cost;
    public bool Unlocked;
    /// <summary>Index into gunLevels of the level reached; -1 right after buying.</summary>
    public int GunLevel;
    public GunType Type;
    public int BulletsInClip;
    /// <summary>Reserve ammunition.</summary>
    public int BulletsMax;
    /// <summary>Ammunition in the clip.</summary>
    public int BulletsNow;
    /// <summary>Reserve ammunition of a full refill.</summary>
    public int BulletsMaxDefault;
    /// <summary>Seconds between shots.</summary>
    public float Pause;
    public int Damage;
    public int Experience;
    public string Description = string.Empty;
    public string PathToPrefab = string.Empty;
    public string PathToIcon = string.Empty;
    /// <summary>Shot sounds; one is picked at random.</summary>
    public string[] PathToWeaponAudio = new string[0];
    public string PathToReloadWeaponAudio = string.Empty;
    public bool twoHanded;
    public int BoostCost;
    public bool isAvailableInThisGame;
    /// <summary>Index into skins of the skin in use; negative means the default look.</summary>
    public int idSkin = -1;
    public OneSkin[] skins = new OneSkin[0];
    public List<GunLevel> gunLevels = new List<GunLevel>();
    public bool BoostActive;
    /// <summary>DateTime.ToString() of the boost's end, or empty.</summary>
    public string boostEndTime = string.Empty;

    public GunClass()
    {
    }

    /// <summary>
    /// Catalogue constructor (DataWeapons). The base stats become gunLevels[0]; the achievement icon
    /// paths are not kept (nothing shows them).
    /// </summary>
    public GunClass(int id, string name, string nameStatic, int cost, bool unlocked, int gunLevel, GunType type,
        int bulletsInClip, int bulletsMax, int bulletsNow, int bulletsMaxDefault, float pause, int damage, int experience,
        string description, string pathToPrefab, string pathToIcon, string pathToAchivementIcon, string pathToAchivementIconLocked,
        string[] pathToWeaponAudio, string pathToReloadWeaponAudio, bool twoHanded, int boostCost, bool isAvailableInThisGame,
        int idSkin, OneSkin[] skins)
    {
        ID = id;
        Name = name;
        NameStatic = nameStatic;
        Cost = cost;
        Unlocked = unlocked;
        GunLevel = gunLevel;
        Type = type;
        BulletsInClip = bulletsInClip;
        BulletsMax = bulletsMax;
        BulletsNow = bulletsNow;
        BulletsMaxDefault = bulletsMaxDefault;
        Pause = pause;
        Damage = damage;
        Experience = experience;
        Description = description;
        PathToPrefab = pathToPrefab;
        PathToIcon = pathToIcon;
        PathToWeaponAudio = pathToWeaponAudio ?? new string[0];
        PathToReloadWeaponAudio = pathToReloadWeaponAudio;
        this.twoHanded = twoHanded;
        BoostCost = boostCost;
        this.isAvailableInThisGame = isAvailableInThisGame;
        this.idSkin = idSkin;
        this.skins = skins ?? new OneSkin[0];
        gunLevels.Add(new GunLevel(0, cost, damage, bulletsInClip, bulletsMax));
    }

    /// <summary>
    /// Independent copy: levels, skins and sound paths are copied too, so progress set on the copy
    /// does not reach the original.
    /// </summary>
    public GunClass(GunClass other)
    {
        if (other == null)
        {
            return;
        }
        ID = other.ID;
        Name = other.Name;
        NameStatic = other.NameStatic;
        Cost = other.Cost;
        Unlocked = other.Unlocked;
        GunLevel = other.GunLevel;
        Type = other.Type;
        BulletsInClip = other.BulletsInClip;
        BulletsMax = other.BulletsMax;
        BulletsNow = other.BulletsNow;
        BulletsMaxDefault = other.BulletsMaxDefault;
        Pause = other.Pause;
        Damage = other.Damage;
        Experience = other.Experience;
        Description = other.Description;
        PathToPrefab = other.PathToPrefab;
        PathToIcon = other.PathToIcon;
        PathToWeaponAudio = other.PathToWeaponAudio == null ? new string[0] : (string[])other.PathToWeaponAudio.Clone();
        PathToReloadWeaponAudio = other.PathToReloadWeaponAudio;
        twoHanded = other.twoHanded;
        BoostCost = other.BoostCost;
        isAvailableInThisGame = other.isAvailableInThisGame;
        idSkin = other.idSkin;
        if (other.skins != null)
        {
            skins = new OneSkin[other.skins.Length];
            for (int i = 0; i < skins.Length; i++)
            {
                OneSkin s = other.skins[i];
                skins[i] = s == null ? null : new OneSkin(s.id, s.price, s.availableAt, s.path, s.pathToIcon, s.unlocked);
            }
        }
        if (other.gunLevels != null)
        {
            foreach (GunLevel level in other.gunLevels)
            {
                gunLevels.Add(level == null ? null : new GunLevel(level));
            }
        }
        BoostActive = other.BoostActive;
        boostEndTime = other.boostEndTime;
    }

    /// <summary>
    /// Appends an upgrade level and returns this gun.
    /// </summary>
    public GunClass AddGunLevel(int level, int cost, int damage, int bulletsInClip, int bulletsMax)
    {
        gunLevels.Add(new GunLevel(level, cost, damage, bulletsInClip, bulletsMax));
        return this;
    }

    /// <summary>
    /// Sets GunLevel and, when the level exists, takes damage, clip size and reserve from it. A
    /// level below 0 (bought, not yet levelled) or past the last keeps the current stats.
    /// </summary>
    public void SetGunLevel(int level)
    {
        GunLevel = level;
        if (gunLevels == null || level < 0 || level >= gunLevels.Count || gunLevels[level] == null)
        {
            return;
        }
        GunLevel stats = gunLevels[level];
        Damage = stats.damage;
        BulletsInClip = stats.bulletsInClip;
        BulletsMax = stats.bulletsMax;
        BulletsMaxDefault = stats.bulletsMax;
        if (BulletsNow > BulletsInClip)
        {
            BulletsNow = BulletsInClip;
        }
    }
}
