using GARTETO.Abilities;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterData
{

    // Character Stats
    public int astral;
    public int dexterity;
    public int vitality;
    public int strength;
    public int astralPoints;
    public int vitalityPoints;
    public int baseAttack;
    public int baseArmorRating;
    public int armorRating;
    public int attack;
    public int id;
    public bool unlocked = true;
    public bool available = true;
    public bool isGuard;
    public bool isAnimator;
    public bool isCharacter = true;
    public string characterName;
    public string characterDescription = string.Empty;
    public string prefabPath;
    public string iconStateFind;
    public string iconStateCatched;
    public string iconStateDetails;
    public string audioClipsPath;
    [SerializeField] private Ability ability;
    [SerializeField] public TestAbility testAbility;
    [SerializeField] private int characterLevel; // upgrade points (put into strength or vitality/astral)
    public List<GunClass> weapons = new List<GunClass>();
    public bool hasTrophyOffsets;
    public float cameraSize;
    public string offsetPosition;
    [SerializeField] private string skinName;
    public MyAiBehaviour myBehaviour;
    public MyAiBehaviour mySurvivalBehaviour;
    // GP - general points UP - upgrade points (every level), upgrade points are converted to general points (GP)
    private int GP = 0; // GP je ono što će zapravo onda trošiti na povećavanje snage, vitalnosti i astrala
    public string pathToFollow = string.Empty;
    private Collectable weaponInRightHand;
    private Collectable weaponInLeftHand;
    private Collectable ringLeft;
    private Collectable ringRight;
    private Collectable boots;
    private Collectable neckless;
    private Collectable hat;
    private Collectable body;
    private Collectable pants;

    public CharacterData() { }

    /// <summary>
    /// Copies the stored profile. Fields not assigned here (GP, characterLevel, ability, isGuard,
    /// pathToFollow, equipment and others) keep their defaults in the copy.
    /// </summary>
    public CharacterData(CharacterData charData)
    {
        Vitality = charData.Vitality;
        Astral = charData.Astral;
        BaseAttack = charData.BaseAttack;
        Strength = charData.Strength;
        Dexterity = charData.Dexterity;
        // The copied baseArmorRating does not survive, because Load calls SetArmorRating, which
        // always sets it to 2.
        baseArmorRating = charData.baseArmorRating;
        id = charData.ID;
        Unlocked = charData.Unlocked;
        Available = charData.Available;
        IsAnimator = charData.IsAnimator;
        Name = charData.Name;
        Description = charData.Description;
        PrefabPath = charData.PrefabPath;
        IconStateFind = charData.IconStateFind;
        IconStateCatched = charData.IconStateCatched;
        IconStateDetails = charData.IconStateDetails;
        myBehaviour = charData.myBehaviour;
        skinName = charData.skinName;
        mySurvivalBehaviour = charData.mySurvivalBehaviour;
        AudioClipsPath = charData.AudioClipsPath;
        // The list is new but holds the same GunClass references, so changes to one weapon show in
        // both profiles.
        for (int i = 0; i < charData.weapons.Count; i++)
        {
            weapons.Add(charData.weapons[i]);
        }
        // Runs last so the derived values come from the copied stats rather than the defaults.
        Load();
    }


    public int Astral
    {
        get { return astral; }
        set { astral = value; }
    }

    public int Dexterity
    {
        get { return dexterity; }
        set { dexterity = value; }
    }

    public int Vitality
    {
        get { return vitality; }
        set { vitality = value; }
    }

    public int Strength
    {
        get { return strength; }
        set { strength = value;}
    }

    public int BaseAttack
    {
        get { return baseAttack; }
        set { baseAttack = value; }
    }

    public int CharacterLevel
    {
        get { return characterLevel; }
        set { characterLevel = value; }
    }

    public int MaxAstralPoints
    {
        // Each Astral point adds 8 to a base of 40, e.g. Astral 5 gives 40 + 40 = 80.
        get { return 40 + Astral * 8; }
    }

    public int MaxVitalityPoints
    {
        // Same formula as energy, e.g. Vitality 3 gives 40 + 24 = 64.
        get { return 40 + Vitality * 8; }
    }

    public double ChanceToHit {
        // Each Dexterity point adds 2.5, e.g. Dexterity 4 gives 60. There is no upper cap, so from
        // Dexterity 20 onward the value is 100 or more.
        get { return 50f + Dexterity * 2.5; }
    }

    public int Attack {
        get { return attack; }
        set { attack = value; }
    }

    public int ArmorRating {
        get { return armorRating; }
        set { armorRating = value; }
    }

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public bool Unlocked {
        get { return unlocked; }
        set { unlocked = value; }
    }

    public bool Available {
        get { return available; }
        set { available = value; }
    }

    public bool IsAnimator {
        get { return isAnimator; }
        set { isAnimator = value; }
    }

    public string Name
    {
        get { return characterName; }
        set { characterName = value; }
    }

    public string Description {
        get { return characterDescription; }
        set { characterDescription = value; }
    }

    public string PrefabPath
    {
        get { return prefabPath; }
        set { prefabPath = value; }
    }

    public string IconStateFind {
        get { return iconStateFind; }
        set { iconStateFind = value; }
    }

    public string IconStateCatched {
        get { return iconStateCatched; }
        set { iconStateCatched = value; }
    }

    public string IconStateDetails {
        get { return iconStateDetails; }
        set { iconStateDetails = value; }
    }

    public string AudioClipsPath {
        get { return audioClipsPath; }
        set { audioClipsPath = value; }
    }

    public string SkinName {
        get { return skinName; }
        set { skinName = value; }
    }

    public Ability Abilities {
        get { return ability; }
        set { ability = value; }
    }

    public TestAbility TestAbilities
    {
        get { return testAbility; }
        set { testAbility = value; }
    }

    public void AddWeaponToWeaponList(GunClass oneGun)
    {
        // Uses List.Contains, so a weapon equal to one already in the list is not added again.
        if(!weapons.Contains(oneGun))
          weapons.Add(oneGun);
    }

    public List<GunClass> ReturnWeapons()
    {
        // Returns the live list, so callers that change it change this profile.
        return weapons;
    }
    

    public void AddWeaponsToWeaponList(List<GunClass> guns)
    {
        // Replaces the list with a copy, so later changes to the caller's list are not seen here.
        weapons = new List<GunClass>(guns);
    }

    /// <summary>
    /// Set all base stats for this character. This will vary through the levels of character level but will strat with
    /// base values. This function should be called when this character is picked to use in level. Don't use characters like
    /// variables becase we need to store each characters properties alone. We need to store levels for each character separately.
    /// We can store them with kind of huge copy paste, but then we have same values for all characters and we don't wont that :)
    /// </summary>
    public void Load()
    {
        // Attack and armour depend on Strength and BaseAttack, and health and energy depend on
        // Vitality and Astral, so call this after any of these change.
        SetVitalityPoints();
        SetAstralPoints();
        SetAttack();
        SetArmorRating();
    }

    /// <summary>
    /// Set attack power
    /// </summary>
    public void SetAttack()
    {
        // Example: Strength 3 and BaseAttack 5 give Attack 8.
        Attack = Strength + BaseAttack;
    }

    /// <summary>
    /// Set vitality points (health points)
    /// </summary>
    public void SetVitalityPoints()
    {
        vitalityPoints = MaxVitalityPoints;
    }

    /// <summary>
    /// Set astral points (energy points)
    /// </summary>
    public void SetAstralPoints()
    {
        // Kept equal to MaxAstralPoints, so a change to one formula must be made in both places.
        astralPoints = 40 + Astral * 8;
    }

    /// <summary>
    /// Armor rating - where strength is involved
    /// We need strength to possibly increase armor rating
    /// </summary>
    public void SetArmorRating()
    {
        // getting some basic equipment
        baseArmorRating = 2; // first base (from equipment) 

        // setting armor rating
        ArmorRating = Strength + baseArmorRating; // second base (from strength points)
    }

    /// <summary>
    /// Generats random number between 1-100 for chance to hit
    /// </summary>
    /// <returns></returns>
    private int NumberForChanceToHit()
    {
        // With the int overload, Unity's Random.Range leaves out the upper bound, so this yields 1
        // to 99.
        return Random.Range(1, 100);
    }

    /// <summary>
    /// This should be called when charcter is allready made and on the level,
    /// catch a chord or something
    /// We should regenerate vitality and astral points for the character
    /// </summary>
    public void RegenerateVitalityAstralPoints()
    {
        SetVitalityPoints();
        SetAstralPoints();
    }

    /// <summary>
    /// After level finished, this should be checked and dopamin should be given
    /// </summary>
    /// <returns></returns>
    public int CheckGP()
    {
        return GP;
    }

    /// <summary>
    /// Set GP for playable character
    /// </summary>
    /// <param name="loadGP"></param>
    public void SetGP(int loadGP)
    {
        GP = loadGP;
    }

    /// <summary>
    /// Set next level GP
    /// </summary>
    /// <param name="NextLevelGP"></param>
    public void SetNextLevelGP(int NextLevelGP)
    {
        // GP is only checked against zero when spent. Adding a negative value here can leave it
        // below zero, and then no stat can be bought.
        GP = GP + NextLevelGP; // i just used to += and it showed as dificult to debug
    }
    #region Level-Up-Player-FUNCTIONS

    public void PlayerIncreaseStrength()
    {
        //check if he has GP for buying
        int check = CheckGP();
        // Only a positive balance buys a point. Each purchase costs exactly 1 GP.
        if (check > 0)
        {
            GP--;
            Strength++;
            SetAttack();
            // Strength feeds both attack and armour, so both are recomputed.
            SetArmorRating();
        }
    }

    public void PlayerIncreaseDexterity()
    {
        //check if he has GP for buying
        int check = CheckGP();
        if (check > 0)
        {
            GP--;
            // ChanceToHit is computed on read, so nothing needs refreshing here.
            Dexterity++;
        }
    }

    public void PlayerIncreaseVitality()
    {
        //check if he has GP for buying
        int check = CheckGP();
        if (check > 0)
        {
            GP--;
            Vitality++;
            // Resets current health to the new maximum, not only the cap.
            SetVitalityPoints();
        }
    }

    public void PlayerIncreaseAstral()
    {
        //check if he has GP for buying
        int check = CheckGP();
        if (check > 0)
        {
            GP--;
            Astral++;
            SetAstralPoints();
        }
    }

    public void PlayerDecreaseStrength()
    {
        // A refund is allowed for any point down to zero, including starting points, so GP can
        // grow beyond what was granted.
        if (Strength > 0)
        {
            GP++;
            Strength--;
            SetAttack();
            SetArmorRating();
        }
    }

    public void PlayerDecreaseDexterity()
    {
        if (Dexterity > 0)
        {
            GP++;
            Dexterity--;
        }
    }

    public void PlayerDecreaseVitality()
    {
        if (Vitality > 0)
        {
            GP++;
            Vitality--;
            SetVitalityPoints();
        }
    }

    public void PlayerDecreaseAstralEnergy()
    {
        if (Astral > 0)
        {
            GP++;
            Astral--;
            SetAstralPoints();
        }
    }

    #endregion

    #region AI-FUNCTIONS

    /// <summary>
    /// To be implemented for AI character when vitality attack changes by level
    /// </summary>
    public void SetDataForAI()
    {
        // Overwrites any loaded Vitality with 5, giving AI characters 80 health. Attack and armour
        // are left untouched.
        Vitality = 5;
        SetVitalityPoints();
    }
    #endregion
    public GunClass GetWeaponByID(int id)
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            // Returns the first match. Duplicate IDs after it are never reached, and no match
            // gives null.
            if (weapons[i].ID == id)
            {
                return weapons[i];
            }
        }

        return null;
    }

    public void AddToRighthand(GunClass wep)
    {
        if (weaponInRightHand == null)
        {
            weaponInRightHand = new Collectable(wep.ID);
            weaponInRightHand.TypeOfItem = CollectableItemType.weapon;
        }
        else
        {
            weaponInRightHand = new Collectable(wep.ID);
            weaponInRightHand.TypeOfItem = CollectableItemType.weapon;
        }
    }
}
