/*
 * Serializable data shapes for users, their weapons, maps and games, gun definitions and per-level
 * gun stats. They have no behaviour. Nullable fields let a missing value stay distinct from zero
 * or false.
 */
using LitJson;
using UnityEngine;

[System.Serializable]
public class JsonUser
{
    public int UserId;
    public string Email;
    public string Password;
}

[System.Serializable]
public class JsonUserWeapon
{
    public int UserWeaponId;
    public int UserId;
    public int GameId;
    public int WeaponId;
    /// <summary>
    /// These nullable values may be absent, so readers must check HasValue before using them.
    /// </summary>
    public int? GunLevel;
    public int? Experience;
    public bool? BoostActive;
    public bool? Unlocked;
    public string BoostEndTime;
}

[System.Serializable]
public class JsonUserMap
{
    public int UserId;
    public int GameId;
    public int MapId;
    public string Name;
    public bool Unlocked;
}

[System.Serializable]
public class JsonUserGame
{
    public int GameId;
    public int UserId;
    public string Achivements;
    public int? Coins;
    public int? Diamonds;
    public bool? Premium;
    public bool HasGame;
}

[System.Serializable]
public class JsonGun
{
    public int GunId;
    public string Name;
    public string NameStatic;
    public int Type;
    public float Pause;

    public int GunLevel;
    public int BoostCost;

    public bool Unlocked;
    public string Description;
    public string PathToPrefab;
    public string PathToIcon;
    public string PathToAchivementIcon;
    public string PathToAchivementIconLocked;
    public string PathToWeaponAudio;

    public bool TwoHanded;
}

[System.Serializable]
public class JsonLevel
{
    public int LevelId;
    public int GunId;
    public int GunLevel;
    public int Cost;
    public int Damage;
    public int BulletsInClip;
    public int BulletsMax; 
}
