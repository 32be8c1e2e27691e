/*
 * Builds the weapon catalogue in code and answers a small animation lookup. GetInitializedData
 * creates a brand-new list of GunClass objects on every call. Each block in it constructs an
 * object, sometimes passes it through ChangeStats, adds numbered AddGunLevel rows, sets
 * Description and appends the object. GetAnimationsForMyLevel reads a per-instance dictionary that
 * it fills on first use and keeps for the life of the instance. The two parts share no state, so
 * the weapon list carries nothing over from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain C# class rather than a Unity component, so it is created with new. Each instance owns
/// its own animation table, while building the weapon list touches no instance state.
/// </summary>
public class DataWeapons{

    /// <summary>
    /// Maps a level key to an array of animation numbers. It starts empty and is filled once by
    /// InitializeAnimationLevels with keys 0 through 8. Its Count also serves as the only "already
    /// filled" flag.
    /// </summary>
    private Dictionary<int, int[]> allAnimations = new Dictionary<int, int[]>();

    /// <summary>
    /// Does no work. The dictionary comes from the field initialiser and is filled lazily on the
    /// first lookup, so constructing an instance costs only that empty dictionary.
    /// </summary>
    public DataWeapons()
    {
    }

    /// <summary>
    /// Returns the array stored for a level key. It hands back the very array held in the
    /// dictionary, not a copy, so a caller that writes into it changes what later calls on this
    /// instance return. A key outside 0 to 8 is not in the table, and the indexer throws
    /// KeyNotFoundException. For example, level 9 fails even after initialisation has succeeded.
    /// </summary>
    public int[] GetAnimationsForMyLevel(int level)
    {
        // An empty dictionary means the table has never been built. InitializeAnimationLevels uses
        // Add, which throws ArgumentException on a key that is already present. A second run on a
        // filled dictionary would therefore fail on key 0, so this check is what limits it to one
        // run per instance.
        if (allAnimations.Count <= 0)
        {
            InitializeAnimationLevels();
        }
        // The lookup runs after the lazy fill, so the very first call also succeeds. With level 3
        // it returns the four-element array {1, 2, 3, 4}.
        return allAnimations[level];
    }

    /// <summary>
    /// Fills the table with nine entries, keys 0 to 8. Each key gets its own array instance even
    /// where the contents match: keys 1 and 2 both hold {1, 2, 3} but are separate arrays. Writing
    /// through one returned reference therefore leaves the other key untouched.
    /// </summary>
    void InitializeAnimationLevels()
    {
        // Key 0 is the only entry with a single element, and that element is 2, not 1.
        int[] animations = { 2 };
        allAnimations.Add(0, animations);


        // Reusing the local is safe because every new int[] expression makes a fresh array. The
        // array already added under key 0 stays in the dictionary unchanged.
        animations = new int[] { 1, 2, 3 };
        allAnimations.Add(1, animations);

        animations = new int[] { 1, 2, 3 };
        allAnimations.Add(2, animations);

        // Keys 3 to 6 each hold a run that starts at 1 and gains one element per key. Key 3 has
        // four elements and key 6 has seven.
        animations = new int[] { 1, 2, 3, 4 };
        allAnimations.Add(3, animations);

        animations = new int[] { 1, 2, 3, 4, 5 };
        allAnimations.Add(4, animations);

        animations = new int[] { 1, 2, 3, 4, 5, 6 };
        allAnimations.Add(5, animations);

        animations = new int[] { 1, 2, 3, 4, 5, 6, 7 };
        allAnimations.Add(6, animations);

        // Key 7 keeps seven elements but drops the 1 and adds 8, so its values run from 2 to 8.
        animations = new int[] { 2, 3, 4, 5, 6, 7, 8 };
        allAnimations.Add(7, animations);

        // Key 8 is the last key and is not a run: it holds 2, 5, 7 and 8. A new level key has to
        // be added in this method, otherwise GetAnimationsForMyLevel throws for it.
        animations = new int[] { 2, 5, 7, 8 };
        allAnimations.Add(8, animations);

    }

    /// <summary>
    /// Builds and returns the whole catalogue: 136 GunClass objects carrying ids 0 to 135, each id
    /// once. Nothing is cached, so each call allocates fresh objects, and a caller that edits a
    /// weapon changes only its own copy. Up to id 125 the list index equals the id. The block for
    /// id 135 is added straight after id 125, so it sits at index 126, and ids 126 to 134 sit at
    /// indices 127 to 135. Weapons past id 125 therefore have to be found by id, not by position.
    /// </summary>
    public List<GunClass> GetInitializedData()
    {
        // Starts empty and grows by one entry per block, in the order the blocks appear below.
        List<GunClass> result = new List<GunClass>();
        // One local is reused for every block. Once a weapon is added, the list holds its own
        // reference to it, so assigning the next new GunClass here leaves the stored one
        // untouched.
        GunClass pistola;
        
        //Default Fist
        pistola = new GunClass(
            0, "Fist", "Fist", 10, true, 0, GunType.Hand, 1, 1, 1, 1, 0.3f, 10, 0, "Fist desc", "Weapons/Fist", "Guns/Fist", "Achivements/Fist", "Achivements/FistLocked", new string[] { "Audio/muzika/Fist" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Every block follows the same steps: construct, add level rows, set Description, append.
        // Each AddGunLevel call passes a level number followed by four integers, and in this file
        // the level numbers run upward from 1 in steps of one. Here they reach 10 and the last two
        // integers stay at 1 on every row. The second column climbs from 5 to 13 and the third
        // from 11 to 26.
        pistola.AddGunLevel(1, 5, 11, 1, 1);
        pistola.AddGunLevel(2, 6, 12, 1, 1);
        pistola.AddGunLevel(3, 7, 13, 1, 1);
        pistola.AddGunLevel(4, 7, 15, 1, 1);
        pistola.AddGunLevel(5, 8, 16, 1, 1);
        pistola.AddGunLevel(6, 9, 18, 1, 1);
        pistola.AddGunLevel(7, 10, 19, 1, 1);
        pistola.AddGunLevel(8, 11, 21, 1, 1);
        pistola.AddGunLevel(9, 12, 24, 1, 1);
        pistola.AddGunLevel(10, 13, 26, 1, 1);
        // Description is set after construction and before Add, so the object enters the list
        // already complete. Setting it after Add would give the same result, because the list
        // stores a reference to this object.
        pistola.Description = "The most common weapon used in a fight. Made by mother nature, fist is not as effective as other weapons, but it is quite handy.";
        // Lands at index 0, matching the id 0 passed first to the constructor.
        result.Add(pistola);

        //Default Knife
        pistola = new GunClass(
            1, "Knife", "Knife", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Knife desc", "Weapons/Knife", "Guns/Knife", "Achivements/Knife", "Achivements/KnifeLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 47, 48, 50 and 58 repeat these ten rows unchanged. They are separate calls, so
        // editing this table does not change those weapons. Columns two and three go from 7 and 16
        // at level 1 to 17 and 39 at level 10.
        pistola.AddGunLevel(1, 7, 16, 1, 1);
        pistola.AddGunLevel(2, 8, 18, 1, 1);
        pistola.AddGunLevel(3, 8, 20, 1, 1);
        pistola.AddGunLevel(4, 9, 22, 1, 1);
        pistola.AddGunLevel(5, 10, 24, 1, 1);
        pistola.AddGunLevel(6, 11, 27, 1, 1);
        pistola.AddGunLevel(7, 12, 29, 1, 1);
        pistola.AddGunLevel(8, 14, 32, 1, 1);
        pistola.AddGunLevel(9, 15, 35, 1, 1);
        pistola.AddGunLevel(10, 17, 39, 1, 1);

        pistola.Description = "The US Marine Corps Fighting Knife from Ontario Knife Company is used exclusively by the Marines. The Marines standardized on this knife for many reasons.";
        result.Add(pistola);

        //Default Glock
        pistola = new GunClass(
            2, "Glock", "Glock", 12, false, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "Glock desc", "Weapons/Glock", "Guns/Glock", "Achivements/Glock", "Achivements/GlockLocked", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Unlike the two blocks above, the last two integers grow with the level and are equal on
        // every row. They go from 13 and 13 at level 1 to 20 and 20 at level 10, while the
        // constructor's run of four integers is 12, 12, 12, 12.
        pistola.AddGunLevel(1, 6, 11, 13, 13);
        pistola.AddGunLevel(2, 7, 12, 13, 13);
        pistola.AddGunLevel(3, 7, 13, 14, 14);
        pistola.AddGunLevel(4, 8, 15, 15, 15);
        pistola.AddGunLevel(5, 9, 16, 15, 15);
        pistola.AddGunLevel(6, 10, 18, 16, 16);
        pistola.AddGunLevel(7, 11, 19, 17, 17);
        pistola.AddGunLevel(8, 12, 21, 18, 18);
        pistola.AddGunLevel(9, 13, 24, 19, 19);
        pistola.AddGunLevel(10, 14, 26, 20, 20);
        pistola.Description = "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        // Index 2, still equal to the id.
        result.Add(pistola);

        //Default Blockalibur
        pistola = new GunClass(
            3, "Blockalibur", "Blockalibur", 20, false, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Blockalibur desc", "Weapons/Blockalibur", "Guns/Blockalibur", "Achivements/Blockalibur", "Achivements/BlockaliburLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 5 and 6 repeat this table row for row. Their constructors match this one except for
        // the id, the name and path strings, and the boolean after the 20, which is false here and
        // true there. The third column rises by roughly a tenth per level: 44, 48, 53 and on to
        // 104 at level 10, about 2.4 times the level-1 value.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 53, 1, 1);
        pistola.AddGunLevel(4, 13, 59, 1, 1);
        pistola.AddGunLevel(5, 15, 64, 1, 1);
        pistola.AddGunLevel(6, 16, 71, 1, 1);
        pistola.AddGunLevel(7, 18, 78, 1, 1);
        pistola.AddGunLevel(8, 19, 86, 1, 1);
        pistola.AddGunLevel(9, 21, 94, 1, 1);
        pistola.AddGunLevel(10, 24, 104, 1, 1);
        pistola.Description = "Blockalibur is famous King Blockthur’s magic sword. It is believed that it has magical powers.";
        result.Add(pistola);

        //Default Katana Genji
        pistola = new GunClass(
            4, "Katana Genji", "KatanaGenji", 22, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 45, 0, "KatanaGenji desc", "Weapons/KatanaGenji", "Guns/KatanaGenji", "Achivements/KatanaGenji", "Achivements/KatanaGenjiLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Slightly above the id 3 table at every level. Row 1 has 11 and 50 against 10 and 44, and
        // row 10 has 26 and 117 against 24 and 104.
        pistola.AddGunLevel(1, 11, 50, 1, 1);
        pistola.AddGunLevel(2, 12, 54, 1, 1);
        pistola.AddGunLevel(3, 13, 60, 1, 1);
        pistola.AddGunLevel(4, 15, 66, 1, 1);
        pistola.AddGunLevel(5, 16, 72, 1, 1);
        pistola.AddGunLevel(6, 18, 80, 1, 1);
        pistola.AddGunLevel(7, 19, 88, 1, 1);
        pistola.AddGunLevel(8, 21, 96, 1, 1);
        pistola.AddGunLevel(9, 24, 106, 1, 1);
        pistola.AddGunLevel(10, 26, 117, 1, 1);

        pistola.Description = "As you can figure out from the name of this weapon, Katana Genji is a weapon carried by a superhero from a known game.";
        result.Add(pistola);

        //Default Katana
        pistola = new GunClass(
            5, "Katana", "Katana", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Katana desc", "Weapons/Katana", "Guns/Katana", "Achivements/Katana", "Achivements/KatanaLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Identical to the id 3 rows but written as separate calls, so the two weapons can be
        // tuned apart.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 53, 1, 1);
        pistola.AddGunLevel(4, 13, 59, 1, 1);
        pistola.AddGunLevel(5, 15, 64, 1, 1);
        pistola.AddGunLevel(6, 16, 71, 1, 1);
        pistola.AddGunLevel(7, 18, 78, 1, 1);
        pistola.AddGunLevel(8, 19, 86, 1, 1);
        pistola.AddGunLevel(9, 21, 94, 1, 1);
        pistola.AddGunLevel(10, 24, 104, 1, 1);
        pistola.Description = "Katanas without the curve are also known as Ninjato or ninjaken. Historically, there is no evidence of the existence of it, but in modern times it is used by the practitioners of ninjitsu.";
        result.Add(pistola);

        //Default KatanaBended
        pistola = new GunClass(
            6, "Katana Bended", "KatanaBended", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "KatanaBended desc", "Weapons/KatanaBended", "Guns/KatanaBended", "Achivements/KatanaBended", "Achivements/KatanaBendedLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // A third copy of the id 3 rows. This constructor matches the one for id 5 apart from the
        // names, paths and description key.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 53, 1, 1);
        pistola.AddGunLevel(4, 13, 59, 1, 1);
        pistola.AddGunLevel(5, 15, 64, 1, 1);
        pistola.AddGunLevel(6, 16, 71, 1, 1);
        pistola.AddGunLevel(7, 18, 78, 1, 1);
        pistola.AddGunLevel(8, 19, 86, 1, 1);
        pistola.AddGunLevel(9, 21, 94, 1, 1);
        pistola.AddGunLevel(10, 24, 104, 1, 1);

        pistola.Description = "Traditional Japanese swords are usually made from specialized steel called tamahagane. They are know by their curved single-edged blades.";
        result.Add(pistola);

        //Default Shuriken
        pistola = new GunClass(
            7, "Shuriken", "Shuriken", 26, true, 0, GunType.Bomb, 50, 50, 50, 50, 0.3f, 10, 0, "Shuriken desc", "Weapons/Shuriken", "Guns/Shuriken", "Achivements/Shuriken", "Achivements/ShurikenLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        
        // The constructor here passes 50 four times, and the rows lift the last two integers well
        // above that: 80 at level 1, 120 at level 2, then a few more per level up to 134 and 135.
        // The third column, 11 to 26, is the same sequence id 0 uses.
        pistola.AddGunLevel(1, 13, 11, 80, 80);
        pistola.AddGunLevel(2, 14, 12, 120, 120);
        pistola.AddGunLevel(3, 16, 13, 122, 122);
        pistola.AddGunLevel(4, 17, 15, 124, 124);
        pistola.AddGunLevel(5, 19, 16, 126, 126);
        pistola.AddGunLevel(6, 21, 18, 128, 128);
        pistola.AddGunLevel(7, 23, 19, 130, 130);
        pistola.AddGunLevel(8, 25, 21, 132, 132);
        pistola.AddGunLevel(9, 28, 24, 133, 133);
        pistola.AddGunLevel(10, 31, 26, 134, 135);
        
        pistola.Description = "Traditional Japanese concealed weapon is used for throwing. We also know it by the names throwing stars or ninja stars. Primarily they were used as a distraction rather than a killing weapon.";
        result.Add(pistola);

        //Default AK47
        pistola = new GunClass(
            8,  "AK47", "AK47", 39, false, 0, GunType.Rifle, 20, 30, 30, 30, 0.1f, 17, 0, "AK47 desc", "Weapons/AK47", "Guns/AK47", "Achivements/AK47", "Achivements/AK47Locked", new string[] { "Audio/muzika/AK47" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The constructor's run of four integers is 20, 30, 30, 30, and its float is 0.1, below
        // the 0.3 of the blocks above. In every row the last column stays above the one before it:
        // 32 against 21 at level 1 and 49 against 33 at level 10.
        pistola.AddGunLevel(1, 20, 19, 21, 32);
        pistola.AddGunLevel(2, 21, 21, 22, 33);
        pistola.AddGunLevel(3, 24, 23, 23, 35);
        pistola.AddGunLevel(4, 26, 25, 24, 36);
        pistola.AddGunLevel(5, 29, 27, 26, 38);
        pistola.AddGunLevel(6, 31, 30, 27, 40);
        pistola.AddGunLevel(7, 35, 33, 28, 42);
        pistola.AddGunLevel(8, 38, 36, 30, 44);
        pistola.AddGunLevel(9, 42, 40, 31, 47);
        pistola.AddGunLevel(10, 46, 44, 33, 49);
        pistola.Description = "The AK-47 (also known as Kalashnikov, AK, or in Russian slang, Kalash) is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        result.Add(pistola);

        //Default M5
        pistola = new GunClass(
            9,  "M5", "M5", 29, false, 0, GunType.Rifle, 15, 25, 25, 25, 0.1f, 13, 0, "M5 desc", "Weapons/M5", "Guns/M5", "Achivements/M5", "Achivements/M5Locked", new string[] { "Audio/muzika/M5" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 30 repeats these rows exactly. Its constructor differs from this one only in names,
        // paths and the boolean after the 29, which is true there and false here. Id 12 shares the
        // third, fourth and fifth columns, but its second column is lower from level 2 on: 15
        // against 16 at level 2, ending at 32 against 34.
        pistola.AddGunLevel(1, 14, 14, 16, 26);
        pistola.AddGunLevel(2, 16, 16, 17, 28);
        pistola.AddGunLevel(3, 18, 17, 17, 29);
        pistola.AddGunLevel(4, 19, 19, 18, 30);
        pistola.AddGunLevel(5, 21, 21, 19, 32);
        pistola.AddGunLevel(6, 23, 23, 20, 34);
        pistola.AddGunLevel(7, 26, 25, 21, 35);
        pistola.AddGunLevel(8, 28, 28, 22, 37);
        pistola.AddGunLevel(9, 31, 31, 23, 39);
        pistola.AddGunLevel(10, 34, 34, 24, 41);
        pistola.Description = "The Heckler & Koch MP5 is a 9mm submachine gun of German design, developed in the 1960s. The MP5 is one of the most widely used submachine guns in the world.";
        result.Add(pistola);

        //Default DesertEagle
        pistola = new GunClass(
            10, "Desert Eagle", "DesertEagle", 18, false, 0, GunType.Pistol, 10, 14, 14, 14, 0.9f, 17, 0, "DesertEagle desc", "Weapons/DesertEagle", "Guns/DesertEagle", "Achivements/DesertEagle", "Achivements/DesertEagleLocked", new string[] { "Audio/muzika/DesertEagle" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // This constructor's float is 0.9 and its four integers are 10, 14, 14, 14. In the rows
        // the fifth column stays a few above the fourth: 15 against 10 at level 1 and 23 against
        // 16 at level 10.
        pistola.AddGunLevel(1, 9, 19, 10, 15);
        pistola.AddGunLevel(2, 10, 21, 11, 15);
        pistola.AddGunLevel(3, 11, 23, 12, 16);
        pistola.AddGunLevel(4, 12, 25, 12, 17);
        pistola.AddGunLevel(5, 13, 27, 13, 18);
        pistola.AddGunLevel(6, 14, 30, 13, 19);
        pistola.AddGunLevel(7, 16, 33, 14, 20);
        pistola.AddGunLevel(8, 18, 36, 15, 21);
        pistola.AddGunLevel(9, 19, 40, 16, 22);
        pistola.AddGunLevel(10, 21, 44, 16, 23);
        pistola.Description = "The Israel Military Industries Desert Eagle is a large-framed gas-operated semi-automatic pistol designed by Magnum Research in the US.";
        result.Add(pistola);

        //Default MachineGun
        pistola = new GunClass(
            11, "Machine Gun", "MachineGun", 48, false, 0, GunType.MachineGun, 25, 100, 50, 100, 0.1f, 20, 0, "MachineGun desc", "Weapons/MachineGun", "Guns/MachineGun", "Achivements/MachineGun", "Achivements/MachineGunLocked", new string[] { "Audio/muzika/MachineGun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The constructor's four integers are 25, 100, 50, 100, and the last column of the rows
        // starts above 100 (105 at level 1) and climbs to 163. Id 31 uses the same second, fourth
        // and fifth columns, with a third column that is higher on every row: by 1 at level 1 and
        // by 2 at level 10.
        pistola.AddGunLevel(1, 24, 22, 26, 105);
        pistola.AddGunLevel(2, 26, 24, 28, 110);
        pistola.AddGunLevel(3, 29, 27, 29, 116);
        pistola.AddGunLevel(4, 32, 29, 30, 122);
        pistola.AddGunLevel(5, 35, 32, 32, 128);
        pistola.AddGunLevel(6, 39, 35, 34, 134);
        pistola.AddGunLevel(7, 43, 39, 35, 141);
        pistola.AddGunLevel(8, 47, 43, 37, 148);
        pistola.AddGunLevel(9, 51, 47, 39, 155);
        pistola.AddGunLevel(10, 57, 52, 41, 163);
        pistola.Description = "The M249 machine gun is a gas-operated, air-cooled, belt or magazine-fed, automatic weapon that fires from the open-bolt position.";
        result.Add(pistola);

        //Default M4
        pistola = new GunClass(
            12, "M4", "M4", 27, false, 0, GunType.Rifle, 15, 25, 25, 25, 0.1f, 13, 0, "M4 desc", "Weapons/M4", "Guns/M4", "Achivements/M4", "Achivements/M4Locked", new string[] { "Audio/muzika/M4" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Compare with id 9: only the second column differs, and it is lower here from level 2 on.
        pistola.AddGunLevel(1, 14, 14, 16, 26);
        pistola.AddGunLevel(2, 15, 16, 17, 28);
        pistola.AddGunLevel(3, 16, 17, 17, 29);
        pistola.AddGunLevel(4, 18, 19, 18, 30);
        pistola.AddGunLevel(5, 20, 21, 19, 32);
        pistola.AddGunLevel(6, 22, 23, 20, 34);
        pistola.AddGunLevel(7, 24, 25, 21, 35);
        pistola.AddGunLevel(8, 26, 28, 22, 37);
        pistola.AddGunLevel(9, 29, 31, 23, 39);
        pistola.AddGunLevel(10, 32, 34, 24, 41);
        pistola.Description = "The M4 carbine is a shorter and lighter variant of the M16A2 assault rifle. The M4 is a 5.56x45mm NATO, air-cooled, direct impingement gas-operated, magazine-fed carbine.";
        result.Add(pistola);

        //Default Shotgun
        pistola = new GunClass(
            13,  "Shotgun", "Shotgun", 35, false, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 7, 0, "Shotgun desc", "Weapons/Shotgun", "Guns/Shotgun", "Achivements/Shotgun", "Achivements/ShotgunLocked", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 41 repeats the second, fourth and fifth columns and raises the third on every row: 10
        // against 8 at level 1 and 23 against 18 at level 10. The last two columns are equal on
        // each row and go only from 6 to 10.
        pistola.AddGunLevel(1, 18, 8, 6, 6);
        pistola.AddGunLevel(2, 19, 8, 7, 7);
        pistola.AddGunLevel(3, 21, 9, 7, 7);
        pistola.AddGunLevel(4, 23, 10, 7, 7);
        pistola.AddGunLevel(5, 26, 11, 8, 8);
        pistola.AddGunLevel(6, 28, 12, 8, 8);
        pistola.AddGunLevel(7, 31, 14, 8, 8);
        pistola.AddGunLevel(8, 34, 15, 9, 9);
        pistola.AddGunLevel(9, 38, 17, 9, 9);
        pistola.AddGunLevel(10, 41, 18, 10, 10);
        pistola.Description="The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";
        result.Add(pistola);


        //Default AWP
        pistola = new GunClass(
           14, "AWP", "AWP", 40, false, 0, GunType.Sniper, 1, 10, 1, 10, 0.9f, 75, 0, "AWP desc", "Weapons/AWP", "Guns/AWP", "Achivements/AWP", "Achivements/AWPLocked", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // Id 32 repeats these ten rows exactly. The fourth column stays at 1 while the fifth goes
        // from 10 to 16. Row 1 ends with 1 and 10, the same pair that closes the constructor's run
        // 1, 10, 1, 10.
        pistola.AddGunLevel(1, 20, 80, 1, 10);
        pistola.AddGunLevel(2, 22, 86, 1, 11);
        pistola.AddGunLevel(3, 24, 92, 1, 12);
        pistola.AddGunLevel(4, 27, 98, 1, 12);
        pistola.AddGunLevel(5, 29, 105, 1, 13);
        pistola.AddGunLevel(6, 32, 113, 1, 13);
        pistola.AddGunLevel(7, 35, 120, 1, 14);
        pistola.AddGunLevel(8, 39, 129, 1, 15);
        pistola.AddGunLevel(9, 43, 138, 1, 16);
        pistola.AddGunLevel(10, 47, 148, 1, 16);
        pistola.Description = "AWP sniper is a family of bolt-action sniper rifles. It has proved popular as a civilian, police and military rifle since its introduction in the 1980s.";
        result.Add(pistola);

        //Default ForceLightning
        pistola = new GunClass(
            15, "Force Lightning", "ForceLightning", 40, true, 0, GunType.Tesla, 20, 50, 20, 50, 0.1f, 15, 0, "Force Lightning desc", "Weapons/ForceLightning", "Guns/ForceLightning", "Achivements/ForceLightning", "Achivements/ForceLightningLocked", new string[] { "Audio/muzika/tesla" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Level 1 matches id 33 exactly. From level 2 on, the third, fourth and fifth columns
        // still match id 33, but the second column is 10 at level 2 and climbs only to 21, where
        // id 33 reaches 47.
        pistola.AddGunLevel(1, 20, 16, 21, 52);
        pistola.AddGunLevel(2, 10, 18, 22, 55);
        pistola.AddGunLevel(3, 11, 20, 23, 58);
        pistola.AddGunLevel(4, 12, 22, 24, 61);
        pistola.AddGunLevel(5, 13, 24, 26, 64);
        pistola.AddGunLevel(6, 14, 27, 27, 67);
        pistola.AddGunLevel(7, 16, 29, 28, 70);
        pistola.AddGunLevel(8, 18, 32, 30, 74);
        pistola.AddGunLevel(9, 19, 35, 31, 78);
        pistola.AddGunLevel(10, 21, 39, 33, 81);
        pistola.Description = "The Lightning force shoots electricity in many directions as a lightning coil. Don't use it if there is no enemy around! It drains your force!";
        result.Add(pistola);

        //Default Anakin's lightsaber = blue
        pistola = new GunClass(
            16, "Anakin's lightsaber", "BlueLightsaber", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "Blue Lightsaber desc", "Weapons/BlueLightsaber", "Guns/BlueLightsaber", "Achivements/BlueLightsaber", "Achivements/BlueLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 16, 17 and 18 use these same ten rows. Ids 46 and 54 share their third column, 33 up
        // to 78, with a lower second column.
        pistola.AddGunLevel(1, 8, 33, 1, 1);
        pistola.AddGunLevel(2, 9, 36, 1, 1);
        pistola.AddGunLevel(3, 10, 40, 1, 1);
        pistola.AddGunLevel(4, 11, 44, 1, 1);
        pistola.AddGunLevel(5, 12, 48, 1, 1);
        pistola.AddGunLevel(6, 13, 53, 1, 1);
        pistola.AddGunLevel(7, 14, 58, 1, 1);
        pistola.AddGunLevel(8, 16, 64, 1, 1);
        pistola.AddGunLevel(9, 17, 71, 1, 1);
        pistola.AddGunLevel(10, 19, 78, 1, 1);
        pistola.Description = "This lightsaber was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        result.Add(pistola);

        //Default Luke's lightsaber = green
        pistola = new GunClass(
            17, "Luke Skywalker's green lightsaber", "GreenLightsaber", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "Green Lightsaber desc", "Weapons/GreenLightsaber", "Guns/GreenLightsaber", "Achivements/GreenLightsaber", "Achivements/GreenLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 16. The constructor differs only in names, paths and the description
        // key.
        pistola.AddGunLevel(1, 8, 33, 1, 1);
        pistola.AddGunLevel(2, 9, 36, 1, 1);
        pistola.AddGunLevel(3, 10, 40, 1, 1);
        pistola.AddGunLevel(4, 11, 44, 1, 1);
        pistola.AddGunLevel(5, 12, 48, 1, 1);
        pistola.AddGunLevel(6, 13, 53, 1, 1);
        pistola.AddGunLevel(7, 14, 58, 1, 1);
        pistola.AddGunLevel(8, 16, 64, 1, 1);
        pistola.AddGunLevel(9, 17, 71, 1, 1);
        pistola.AddGunLevel(10, 19, 78, 1, 1);
        pistola.Description = "Luke wielded this weapon after he lost his father's. He used it in the Halactic civil war.";
        result.Add(pistola);

        //Default Sith lightsaber = red
        pistola = new GunClass(
            18, "Sith lightsaber", "RedLightsaber", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "Red Lightsaber desc", "Weapons/RedLightsaber", "Guns/RedLightsaber", "Achivements/RedLightsaber", "Achivements/RedLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // A third copy of the id 16 rows.
        pistola.AddGunLevel(1, 8, 33, 1, 1);
        pistola.AddGunLevel(2, 9, 36, 1, 1);
        pistola.AddGunLevel(3, 10, 40, 1, 1);
        pistola.AddGunLevel(4, 11, 44, 1, 1);
        pistola.AddGunLevel(5, 12, 48, 1, 1);
        pistola.AddGunLevel(6, 13, 53, 1, 1);
        pistola.AddGunLevel(7, 14, 58, 1, 1);
        pistola.AddGunLevel(8, 16, 64, 1, 1);
        pistola.AddGunLevel(9, 17, 71, 1, 1);
        pistola.AddGunLevel(10, 19, 78, 1, 1);
        pistola.Description = "This lightsaber was used by the Siths. Its color is traditionally red.";
        result.Add(pistola);

        //Original Blue two-sided lightsaber
        pistola = new GunClass(
            19, "Blue double-bladed lightsaber", "BlueDoubleBladedLightsaber", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 50, 0, "Blue Double Bladed Lightsaber desc", "Weapons/BlueDoubleBladedLightsaber", "Guns/BlueDoubleBladedLightsaber", "Achivements/BlueDoubleBladedLightsaber", "Achivements/BlueDoubleBladedLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 19, 20 and 21 share these rows and the same constructor numbers: 20, true, then 50
        // after the float. The third column grows from 54 to 108, exactly double between level 1
        // and level 10.
        pistola.AddGunLevel(1, 14, 54, 1, 1);
        pistola.AddGunLevel(2, 15, 58, 1, 1);
        pistola.AddGunLevel(3, 17, 63, 1, 1);
        pistola.AddGunLevel(4, 19, 68, 1, 1);
        pistola.AddGunLevel(5, 20, 73, 1, 1);
        pistola.AddGunLevel(6, 23, 79, 1, 1);
        pistola.AddGunLevel(7, 25, 86, 1, 1);
        pistola.AddGunLevel(8, 27, 93, 1, 1);
        pistola.AddGunLevel(9, 30, 100, 1, 1);
        pistola.AddGunLevel(10, 33, 108, 1, 1);
        pistola.Description = "This saberstaff was also used by Pong Krell. It is based on the ancient Zabrak weapon known as Zhaboka.";
        result.Add(pistola);

        //Original Green two-sided lightsaber
        pistola = new GunClass(
            20, "Pong Krell green lightsaber", "GreenDoubleBladedLightsaber", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 50, 0, "GreenDouble Bladed Lightsaber desc", "Weapons/GreenDoubleBladedLightsaber", "Guns/GreenDoubleBladedLightsaber", "Achivements/GreenDoubleBladedLightsaber", "Achivements/GreenDoubleBladedLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 19.
        pistola.AddGunLevel(1, 14, 54, 1, 1);
        pistola.AddGunLevel(2, 15, 58, 1, 1);
        pistola.AddGunLevel(3, 17, 63, 1, 1);
        pistola.AddGunLevel(4, 19, 68, 1, 1);
        pistola.AddGunLevel(5, 20, 73, 1, 1);
        pistola.AddGunLevel(6, 23, 79, 1, 1);
        pistola.AddGunLevel(7, 25, 86, 1, 1);
        pistola.AddGunLevel(8, 27, 93, 1, 1);
        pistola.AddGunLevel(9, 30, 100, 1, 1);
        pistola.AddGunLevel(10, 33, 108, 1, 1);
        pistola.Description = "During the Clone Wars, this lightsaber was wielded by Besalisk jedi master Pong Krell.";
        result.Add(pistola);

        //Original Red two-sided lightsaber
        pistola = new GunClass(
            21, "Red double-bladed lightsaber", "RedDoubleBladedLightsaber", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 50, 0, "Red Double Bladed Lightsaber desc", "Weapons/RedDoubleBladedLightsaber", "Guns/RedDoubleBladedLightsaber", "Achivements/RedDoubleBladedLightsaber", "Achivements/RedDoubleBladedLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as ids 19 and 20.
        pistola.AddGunLevel(1, 14, 54, 1, 1);
        pistola.AddGunLevel(2, 15, 58, 1, 1);
        pistola.AddGunLevel(3, 17, 63, 1, 1);
        pistola.AddGunLevel(4, 19, 68, 1, 1);
        pistola.AddGunLevel(5, 20, 73, 1, 1);
        pistola.AddGunLevel(6, 23, 79, 1, 1);
        pistola.AddGunLevel(7, 25, 86, 1, 1);
        pistola.AddGunLevel(8, 27, 93, 1, 1);
        pistola.AddGunLevel(9, 30, 100, 1, 1);
        pistola.AddGunLevel(10, 33, 108, 1, 1);
        pistola.Description = "Darth Maul is one of the owners and users of this weapon. It is also known as saberstaff.";
        result.Add(pistola);

        //Original Blue Curved hilt
        pistola = new GunClass(
            22, "Blue curved-hilted lightsaber", "BlueCurvedHiltLightsaber", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Blue Curved Hilt Lightsaber desc", "Weapons/BlueCurvedHiltLightsaber", "Guns/BlueCurvedHiltLightsaber", "Achivements/BlueCurvedHiltLightsaber", "Achivements/BlueCurvedHiltLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 22, 23 and 24 share these rows. The third column runs 44, 48, 52, 56, so from level
        // 3 on it falls below the id 3 rows that start at the same 44: 52 against 53, ending at 95
        // against 104.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 52, 1, 1);
        pistola.AddGunLevel(4, 13, 56, 1, 1);
        pistola.AddGunLevel(5, 15, 62, 1, 1);
        pistola.AddGunLevel(6, 16, 67, 1, 1);
        pistola.AddGunLevel(7, 18, 73, 1, 1);
        pistola.AddGunLevel(8, 19, 80, 1, 1);
        pistola.AddGunLevel(9, 21, 87, 1, 1);
        pistola.AddGunLevel(10, 24, 95, 1, 1);
        pistola.Description = "It is called dueling lightsaber, because it was often seen during the prime of Form II lightsaber combat.";
        result.Add(pistola);

        //Original Green Curved hilt
        pistola = new GunClass(
            23, "Green curved-hilted lightsaber", "GreenCurvedHiltLightsaber", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Green Curved Hilt Lightsaber desc", "Weapons/GreenCurvedHiltLightsaber", "Guns/GreenCurvedHiltLightsaber", "Achivements/GreenCurvedHiltLightsaber", "Achivements/GreenCurvedHiltLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 22.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 52, 1, 1);
        pistola.AddGunLevel(4, 13, 56, 1, 1);
        pistola.AddGunLevel(5, 15, 62, 1, 1);
        pistola.AddGunLevel(6, 16, 67, 1, 1);
        pistola.AddGunLevel(7, 18, 73, 1, 1);
        pistola.AddGunLevel(8, 19, 80, 1, 1);
        pistola.AddGunLevel(9, 21, 87, 1, 1);
        pistola.AddGunLevel(10, 24, 95, 1, 1);
        pistola.Description = "Design for this dueling lightsaber was used by both Jedi and Sith orders.";
        result.Add(pistola);

        //Original Red Curved hilt
        pistola = new GunClass(
            24, "Dooku's lightsaber", "RedCurvedHiltLightsaber", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Red Curved Hilt Lightsaber desc", "Weapons/RedCurvedHiltLightsaber", "Guns/RedCurvedHiltLightsaber", "Achivements/RedCurvedHiltLightsaber", "Achivements/RedCurvedHiltLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as ids 22 and 23.
        pistola.AddGunLevel(1, 10, 44, 1, 1);
        pistola.AddGunLevel(2, 11, 48, 1, 1);
        pistola.AddGunLevel(3, 12, 52, 1, 1);
        pistola.AddGunLevel(4, 13, 56, 1, 1);
        pistola.AddGunLevel(5, 15, 62, 1, 1);
        pistola.AddGunLevel(6, 16, 67, 1, 1);
        pistola.AddGunLevel(7, 18, 73, 1, 1);
        pistola.AddGunLevel(8, 19, 80, 1, 1);
        pistola.AddGunLevel(9, 21, 87, 1, 1);
        pistola.AddGunLevel(10, 24, 95, 1, 1);
        pistola.Description = "This curved- lightsaber was used by Dooku, former Jedi master and the count od Serenno.";
        result.Add(pistola);

        //Original Blue Crossguard
        pistola = new GunClass(
            25, "Rey's blue crossguard lightsaber", "BlueCrossguardLightsaber", 16, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Blue Crossguard Lightsaber desc", "Weapons/BlueCrossguardLightsaber", "Guns/BlueCrossguardLightsaber", "Achivements/BlueCrossguardLightsaber", "Achivements/BlueCrossguardLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 25, 26 and 27 share these rows. The third column is id 3's sequence, 44 to 104, but
        // the second column is higher, starting at 12 instead of 10 and ending at 28 instead of
        // 24.
        pistola.AddGunLevel(1, 12, 44, 1, 1);
        pistola.AddGunLevel(2, 13, 48, 1, 1);
        pistola.AddGunLevel(3, 15, 53, 1, 1);
        pistola.AddGunLevel(4, 16, 59, 1, 1);
        pistola.AddGunLevel(5, 18, 64, 1, 1);
        pistola.AddGunLevel(6, 19, 71, 1, 1);
        pistola.AddGunLevel(7, 21, 78, 1, 1);
        pistola.AddGunLevel(8, 23, 86, 1, 1);
        pistola.AddGunLevel(9, 26, 94, 1, 1);
        pistola.AddGunLevel(10, 28, 104, 1, 1);
        pistola.Description = "It's not yet sure, but Rey might wield this weapon in the VIII episode. We will see!";
        result.Add(pistola);

        //Original Green Crossguard
        pistola = new GunClass(
            26, "Ezra's green crossguard lightsaber", "GreenCrossguardLightsaber", 16, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Green Crossguard Lightsaber desc", "Weapons/GreenCrossguardLightsaber", "Guns/GreenCrossguardLightsaber", "Achivements/GreenCrossguardLightsaber", "Achivements/GreenCrossguardLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 25.
        pistola.AddGunLevel(1, 12, 44, 1, 1);
        pistola.AddGunLevel(2, 13, 48, 1, 1);
        pistola.AddGunLevel(3, 15, 53, 1, 1);
        pistola.AddGunLevel(4, 16, 59, 1, 1);
        pistola.AddGunLevel(5, 18, 64, 1, 1);
        pistola.AddGunLevel(6, 19, 71, 1, 1);
        pistola.AddGunLevel(7, 21, 78, 1, 1);
        pistola.AddGunLevel(8, 23, 86, 1, 1);
        pistola.AddGunLevel(9, 26, 94, 1, 1);
        pistola.AddGunLevel(10, 28, 104, 1, 1);
        pistola.Description = "Does Ezra visit Malachor V to discover the crossguard lightsaber design?";
        result.Add(pistola);

        //Original Red Crossguard
        pistola = new GunClass(
            27, "Kylo Ren's lightsaber", "RedCrossguardLightsaber", 16, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 40, 0, "Red Crossguard Lightsaber desc", "Weapons/RedCrossguardLightsaber", "Guns/RedCrossguardLightsaber", "Achivements/RedCrossguardLightsaber", "Achivements/RedCrossguardLightsaberLocked", new string[] { "Audio/muzika/Lightsaber" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as ids 25 and 26.
        pistola.AddGunLevel(1, 12, 44, 1, 1);
        pistola.AddGunLevel(2, 13, 48, 1, 1);
        pistola.AddGunLevel(3, 15, 53, 1, 1);
        pistola.AddGunLevel(4, 16, 59, 1, 1);
        pistola.AddGunLevel(5, 18, 64, 1, 1);
        pistola.AddGunLevel(6, 19, 71, 1, 1);
        pistola.AddGunLevel(7, 21, 78, 1, 1);
        pistola.AddGunLevel(8, 23, 86, 1, 1);
        pistola.AddGunLevel(9, 26, 94, 1, 1);
        pistola.AddGunLevel(10, 28, 104, 1, 1);
        pistola.Description = "Constructed 30 years after the battle of Endor, this lightsaber was used by Kylo Ren.";
        result.Add(pistola);

        //Original Blaster pistol
        pistola = new GunClass(
            28, "Blaster", "Blaster", 18, true, 0, GunType.Pistol, 12, 24, 24, 24, 0.9f, 12, 0, "Blaster desc", "Weapons/Blaster", "Guns/Blaster", "Achivements/Blaster", "Achivements/BlasterLocked", new string[] { "Audio/muzika/Blaster" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 29 shares the third and fourth columns of these rows: 13 up to 31, and 13 up to 20.
        // Id 29 has a higher second column and a lower fifth.
        pistola.AddGunLevel(1, 9, 13, 13, 25);
        pistola.AddGunLevel(2, 10, 15, 13, 26);
        pistola.AddGunLevel(3, 11, 16, 14, 28);
        pistola.AddGunLevel(4, 12, 18, 15, 29);
        pistola.AddGunLevel(5, 13, 19, 15, 31);
        pistola.AddGunLevel(6, 14, 21, 16, 32);
        pistola.AddGunLevel(7, 16, 23, 17, 34);
        pistola.AddGunLevel(8, 18, 26, 18, 35);
        pistola.AddGunLevel(9, 19, 28, 19, 37);
        pistola.AddGunLevel(10, 21, 31, 20, 39);
        pistola.Description = "Blaster is a pistol from the future. Lasers are a good way to defeat your enemies.";
        result.Add(pistola);

        //Default PistolX1000
        pistola = new GunClass(
            29, "PistolX1000", "PistolX1000", 24, false, 0, GunType.Pistol, 12, 20, 20, 20, 0.3f, 12, 0, "PistolX1000 desc", "Weapons/PistolX1000", "Guns/PistolX1000", "Achivements/PistolX1000", "Achivements/PistolX1000Locked", new string[] { "Audio/muzika/PistolX1000" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Compared with id 28, the third and fourth columns are the same. The second column is 3
        // to 7 higher and the fifth is 4 to 6 lower, from level 1 through level 10.
        pistola.AddGunLevel(1, 12, 13, 13, 21);
        pistola.AddGunLevel(2, 13, 15, 13, 22);
        pistola.AddGunLevel(3, 15, 16, 14, 23);
        pistola.AddGunLevel(4, 16, 18, 15, 24);
        pistola.AddGunLevel(5, 18, 19, 15, 26);
        pistola.AddGunLevel(6, 19, 21, 16, 27);
        pistola.AddGunLevel(7, 21, 23, 17, 28);
        pistola.AddGunLevel(8, 23, 26, 18, 30);
        pistola.AddGunLevel(9, 26, 28, 19, 31);
        pistola.AddGunLevel(10, 28, 31, 20, 33);
        pistola.Description = "PistolX1000 is easy to use, but not that leathal. It is widely used.";
        result.Add(pistola);

        //Default SemiBlaster
        pistola = new GunClass(
            30, "Semi Blaster", "SemiBlaster", 29, true, 0, GunType.Rifle, 15, 25, 25, 25, 0.1f, 13, 0, "Semi Blaster desc", "Weapons/SemiBlaster", "Guns/SemiBlaster", "Achivements/SemiBlaster", "Achivements/SemiBlasterLocked", new string[] { "Audio/muzika/SemiBlaster" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Identical to the id 9 rows.
        pistola.AddGunLevel(1, 14, 14, 16, 26);
        pistola.AddGunLevel(2, 16, 16, 17, 28);
        pistola.AddGunLevel(3, 18, 17, 17, 29);
        pistola.AddGunLevel(4, 19, 19, 18, 30);
        pistola.AddGunLevel(5, 21, 21, 19, 32);
        pistola.AddGunLevel(6, 23, 23, 20, 34);
        pistola.AddGunLevel(7, 26, 25, 21, 35);
        pistola.AddGunLevel(8, 28, 28, 22, 37);
        pistola.AddGunLevel(9, 31, 31, 23, 39);
        pistola.AddGunLevel(10, 34, 34, 24, 41);
        pistola.Description = "Semi Blaster is an automatic gun. It's raining lasers! It was designed on Mars in 2065.";
        result.Add(pistola);

        //Default Extreme
        pistola = new GunClass(
            31,  "Extreme", "Extreme", 48, false, 0, GunType.Rifle, 25, 100, 50, 100, 0.1f, 21, 0, "Extreme desc", "Weapons/Extreme", "Guns/Extreme", "Achivements/Extreme", "Achivements/ExtremeLocked", new string[] { "Audio/muzika/Extreme" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Compare with id 11, whose rows differ only in the third column.
        pistola.AddGunLevel(1, 24, 23, 26, 105);
        pistola.AddGunLevel(2, 26, 25, 28, 110);
        pistola.AddGunLevel(3, 29, 28, 29, 116);
        pistola.AddGunLevel(4, 32, 31, 30, 122);
        pistola.AddGunLevel(5, 35, 34, 32, 128);
        pistola.AddGunLevel(6, 39, 37, 34, 134);
        pistola.AddGunLevel(7, 43, 41, 35, 141);
        pistola.AddGunLevel(8, 47, 45, 37, 148);
        pistola.AddGunLevel(9, 51, 50, 39, 155);
        pistola.AddGunLevel(10, 57, 54, 41, 163);
        pistola.Description = "Extreme assault rifle shoots extremely fast! It was designed by an allied alien species.";
        result.Add(pistola);

        //Default SniperX
        pistola = new GunClass(
            32, "SniperX", "SniperX", 40, true, 0, GunType.Sniper, 1, 10, 1, 20, 0.9f, 75, 0, "SniperX desc", "Weapons/SniperX", "Guns/SniperX", "Achivements/SniperX", "Achivements/SniperXLocked", new string[] { "Audio/muzika/SniperX" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same ten rows as id 14. In the constructor, the last of the four integers is 20 here
        // against 10 there, and the boolean after the 40 is true here and false there.
        pistola.AddGunLevel(1, 20, 80, 1, 10);
        pistola.AddGunLevel(2, 22, 86, 1, 11);
        pistola.AddGunLevel(3, 24, 92, 1, 12);
        pistola.AddGunLevel(4, 27, 98, 1, 12);
        pistola.AddGunLevel(5, 29, 105, 1, 13);
        pistola.AddGunLevel(6, 32, 113, 1, 13);
        pistola.AddGunLevel(7, 35, 120, 1, 14);
        pistola.AddGunLevel(8, 39, 129, 1, 15);
        pistola.AddGunLevel(9, 43, 138, 1, 16);
        pistola.AddGunLevel(10, 47, 148, 1, 16);

        pistola.Description = "This laser sniper is said to shoot from one planet to the other, if they are close.";
        result.Add(pistola);

        //Default Tesla
        pistola = new GunClass(
            33, "Tesla", "Tesla", 40, true, 0, GunType.Tesla, 20, 50, 20, 50, 0.1f, 15, 0, "Tesla desc", "Weapons/Tesla", "Guns/Tesla", "Achivements/Tesla", "Achivements/TeslaLocked", new string[] { "Audio/muzika/Tesla" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 34 repeats these ten rows exactly. Id 15 shares level 1 and every column except the
        // second for the remaining rows.
        pistola.AddGunLevel(1, 20, 16, 21, 52);
        pistola.AddGunLevel(2, 22, 18, 22, 55);
        pistola.AddGunLevel(3, 24, 20, 23, 58);
        pistola.AddGunLevel(4, 27, 22, 24, 61);
        pistola.AddGunLevel(5, 29, 24, 26, 64);
        pistola.AddGunLevel(6, 32, 27, 27, 67);
        pistola.AddGunLevel(7, 35, 29, 28, 70);
        pistola.AddGunLevel(8, 39, 32, 30, 74);
        pistola.AddGunLevel(9, 43, 35, 31, 78);
        pistola.AddGunLevel(10, 47, 39, 33, 81);

        pistola.Description = "As you would expect from Tesla gun, it shoots electricity in many directions as a Tesla coil. Don't use it if there is no enemy around!";
        result.Add(pistola);
        //Default RBPump
        pistola = new GunClass(
            34, "RBPump", "RBPump", 35, false, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 9, 0, "RBPump desc", "Weapons/RBPump", "Guns/RBPump", "Achivements/RBPump", "Achivements/RBPumpLocked", new string[] { "Audio/muzika/RBPump" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The rows are a copy of id 33's, so the last column runs from 52 to 81 while the
        // constructor's four integers are all 6. The other shotgun-type blocks with ten rows, ids
        // 13, 41 and 100, keep that column between 6 and 10.
        pistola.AddGunLevel(1, 20, 16, 21, 52);
        pistola.AddGunLevel(2, 22, 18, 22, 55);
        pistola.AddGunLevel(3, 24, 20, 23, 58);
        pistola.AddGunLevel(4, 27, 22, 24, 61);
        pistola.AddGunLevel(5, 29, 24, 26, 64);
        pistola.AddGunLevel(6, 32, 27, 27, 67);
        pistola.AddGunLevel(7, 35, 29, 28, 70);
        pistola.AddGunLevel(8, 39, 32, 30, 74);
        pistola.AddGunLevel(9, 43, 35, 31, 78);
        pistola.AddGunLevel(10, 47, 39, 33, 81);

        pistola.Description= "It is one of the early new-new age shotguns. It was first used in the galactic war 1.";
        result.Add(pistola);

        //Original COLT45Quick
        pistola = new GunClass(
            35, "Colt M1911", "Colt45", 32, true, 0, GunType.Pistol, 8, 24, 24, 24, 0.3f, 20, 0, "Colt 45 desc", "Weapons/Colt45", "Guns/Colt45", "Achivements/Colt45", "Achivements/Colt45Locked", new string[] { "Audio/muzika/Colt45" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Row 1's fourth integer is 8, the first of the constructor's run 8, 24, 24, 24, and its
        // fifth is 25, one above the other three.
        pistola.AddGunLevel(1, 16, 22, 8, 25);
        pistola.AddGunLevel(2, 18, 24, 9, 26);
        pistola.AddGunLevel(3, 19, 27, 9, 28);
        pistola.AddGunLevel(4, 21, 29, 10, 29);
        pistola.AddGunLevel(5, 23, 32, 10, 31);
        pistola.AddGunLevel(6, 26, 35, 11, 32);
        pistola.AddGunLevel(7, 28, 39, 11, 34);
        pistola.AddGunLevel(8, 31, 43, 12, 35);
        pistola.AddGunLevel(9, 34, 47, 12, 37);
        pistola.AddGunLevel(10, 38, 52, 13, 39);

        pistola.Description = "Colt M1911 or Kongsberg Colt as it was called, was produced in Norway. During the WW2, 8200 were produced. ";
        result.Add(pistola);

        //Original MiniGun
        pistola = new GunClass(
            36,  "MiniGun", "MiniGun", 56, true, 0, GunType.MachineGun, 50, 150, 150, 150, 0.1f, 10, 0, "MiniGun desc", "Weapons/MiniGun", "Guns/MiniGun", "Achivements/MiniGun", "Achivements/MiniGunLocked", new string[] { "Audio/muzika/MiniGun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 39 uses these exact rows and a constructor that is identical apart from the id,
        // display name and description key. It even passes the same prefab, icon and audio path
        // strings.
        pistola.AddGunLevel(1, 28, 11, 52, 158);
        pistola.AddGunLevel(2, 31, 12, 55, 165);
        pistola.AddGunLevel(3, 34, 13, 58, 174);
        pistola.AddGunLevel(4, 37, 15, 61, 182);
        pistola.AddGunLevel(5, 41, 16, 64, 191);
        pistola.AddGunLevel(6, 45, 18, 67, 201);
        pistola.AddGunLevel(7, 50, 19, 70, 211);
        pistola.AddGunLevel(8, 55, 21, 74, 222);
        pistola.AddGunLevel(9, 60, 24, 78, 233);
        pistola.AddGunLevel(10, 66, 26, 81, 244);

        pistola.Description = "M134 Minigun is a six-barrel rotary mahine gun with a high rate of fire. It originates from the US and it was designed in 1960.";
        result.Add(pistola);
        
        //Original Thompson
        pistola = new GunClass(
            37, "Thompson", "Thompson", 36, true, 0, GunType.Rifle, 25, 40, 40, 40, 0.1f, 18, 0, "Thompson desc", "Weapons/Thompson", "Guns/Thompson", "Achivements/Thompson", "Achivements/ThompsonLocked", new string[] { "Audio/muzika/Thompson" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The fifth column, 42 up to 65, is the same sequence ids 38 and 42 use. The fourth
        // column, 26 to 41, matches ids 11 and 31.
        pistola.AddGunLevel(1, 18, 20, 26, 42);
        pistola.AddGunLevel(2, 20, 22, 28, 44);
        pistola.AddGunLevel(3, 22, 24, 29, 46);
        pistola.AddGunLevel(4, 24, 26, 30, 49);
        pistola.AddGunLevel(5, 26, 29, 32, 51);
        pistola.AddGunLevel(6, 29, 32, 34, 54);
        pistola.AddGunLevel(7, 32, 35, 35, 56);
        pistola.AddGunLevel(8, 35, 39, 37, 59);
        pistola.AddGunLevel(9, 39, 42, 39, 62);
        pistola.AddGunLevel(10, 42, 47, 41, 65);

        pistola.Description = "Tommy Gun is an American submachine gun that was used in WW2. Approximately 2.000.000 were produced between the years 1921 and 1945. ";
        result.Add(pistola);

        //Original UziPro
        pistola = new GunClass(
            38, "Uzi", "Uzi", 40, true, 0, GunType.Rifle, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/Uzi", "Guns/Uzi", "Achivements/Uzi", "Achivements/UziLocked", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 42 keeps the third, fourth and fifth columns of these rows and lowers the second: 18
        // against 20 at level 1 and 41 against 47 at level 10.
        pistola.AddGunLevel(1, 20, 14, 21, 42);
        pistola.AddGunLevel(2, 22, 16, 22, 44);
        pistola.AddGunLevel(3, 24, 17, 23, 46);
        pistola.AddGunLevel(4, 27, 19, 24, 49);
        pistola.AddGunLevel(5, 29, 21, 26, 51);
        pistola.AddGunLevel(6, 32, 23, 27, 54);
        pistola.AddGunLevel(7, 35, 25, 28, 56);
        pistola.AddGunLevel(8, 39, 28, 30, 59);
        pistola.AddGunLevel(9, 43, 31, 31, 62);
        pistola.AddGunLevel(10, 47, 34, 33, 65);

        pistola.Description = "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        result.Add(pistola);

        //Original M1917 Browning
        pistola = new GunClass(
           39,  "M1917 Browning", "MiniGun", 56, true, 0, GunType.MachineGun, 50, 150, 150, 150, 0.1f, 10, 0, "M1917 Browning desc", "Weapons/MiniGun", "Guns/MiniGun", "Achivements/MiniGun", "Achivements/MiniGunLocked", new string[] { "Audio/muzika/MiniGun" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // A copy of the id 36 rows, added as separate calls.
        pistola.AddGunLevel(1, 28, 11, 52, 158);
        pistola.AddGunLevel(2, 31, 12, 55, 165);
        pistola.AddGunLevel(3, 34, 13, 58, 174);
        pistola.AddGunLevel(4, 37, 15, 61, 182);
        pistola.AddGunLevel(5, 41, 16, 64, 191);
        pistola.AddGunLevel(6, 45, 18, 67, 201);
        pistola.AddGunLevel(7, 50, 19, 70, 211);
        pistola.AddGunLevel(8, 55, 21, 74, 222);
        pistola.AddGunLevel(9, 60, 24, 78, 233);
        pistola.AddGunLevel(10, 66, 26, 81, 244);
        pistola.Description = "M1917 Browning is a heavy machine gun used in the WW2. It fired 450 rounds per minute. In wars it used to be mounted on vehicles, but you are strong enough to carry it!";
        result.Add(pistola);

        //Original AWP
        pistola = new GunClass(
             40, "Walther Gewehr 43", "AWP", 52, false, 0, GunType.Sniper, 1, 10, 1, 10, 0.9f, 80, 0, "AWP desc", "Weapons/AWP", "Guns/AWP", "Achivements/AWP", "Achivements/AWPLocked", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The constructor matches id 14's except for the display name, 52 where id 14 has 40, and
        // 80 where it has 75. The prefab, icon and audio paths and the description key are the
        // same strings. The fourth and fifth columns of the rows are id 14's too, but the second
        // and third climb higher: 26 to 61 and 88 to 207, against 20 to 47 and 80 to 148.
        pistola.AddGunLevel(1, 26, 88, 1, 10);
        pistola.AddGunLevel(2, 29, 97, 1, 11);
        pistola.AddGunLevel(3, 31, 106, 1, 12);
        pistola.AddGunLevel(4, 35, 117, 1, 12);
        pistola.AddGunLevel(5, 38, 129, 1, 13);
        pistola.AddGunLevel(6, 42, 142, 1, 13);
        pistola.AddGunLevel(7, 46, 156, 1, 14);
        pistola.AddGunLevel(8, 51, 171, 1, 15);
        pistola.AddGunLevel(9, 56, 189, 1, 16);
        pistola.AddGunLevel(10, 61, 207, 1, 16);
        pistola.Description = "Walther Gewehr 43 or Karabiner 43 is a self-loading, semi-automatic rifle used by Nazi Germany during WW2. It was effective in a range of 500m, even 800m when using a scope.";
        result.Add(pistola);


        //Original Remington Shotgun
        pistola = new GunClass(
            41,  "Remington Model 31", "Shotgun", 35, false, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 9, 0, "Shotgun desc", "Weapons/Shotgun", "Guns/Shotgun", "Achivements/Shotgun", "Achivements/ShotgunLocked", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Reuses id 13's prefab, icon and audio paths and its description key. The constructor
        // differs in the display name and in the 9 where id 13 has 7. The id 13 block explains how
        // the two tables compare.
        pistola.AddGunLevel(1, 18, 10, 6, 6);
        pistola.AddGunLevel(2, 19, 11, 7, 7);
        pistola.AddGunLevel(3, 21, 12, 7, 7);
        pistola.AddGunLevel(4, 23, 13, 7, 7);
        pistola.AddGunLevel(5, 26, 14, 8, 8);
        pistola.AddGunLevel(6, 28, 16, 8, 8);
        pistola.AddGunLevel(7, 31, 18, 8, 8);
        pistola.AddGunLevel(8, 34, 19, 9, 9);
        pistola.AddGunLevel(9, 38, 21, 9, 9);
        pistola.AddGunLevel(10, 41, 23, 10, 10);
        pistola.Description = "This pump-action model was used by the U.S. army during WW2. Approximately 196.000 were made during 1931 and 1949.";
        result.Add(pistola);


        //Original MP40
        pistola = new GunClass(
            42,  "MP40", "MP40", 35, true, 0, GunType.Rifle, 20, 40, 40, 40, 0.1f, 13, 0, "MP40 desc", "Weapons/MP40", "Guns/MP40", "Achivements/MP40", "Achivements/MP40Locked", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Compared with id 38, only the second column differs, and it is lower here at every
        // level. The audio path is the same string id 38 passes.
        pistola.AddGunLevel(1, 18, 14, 21, 42);
        pistola.AddGunLevel(2, 19, 16, 22, 44);
        pistola.AddGunLevel(3, 21, 17, 23, 46);
        pistola.AddGunLevel(4, 23, 19, 24, 49);
        pistola.AddGunLevel(5, 26, 21, 26, 51);
        pistola.AddGunLevel(6, 28, 23, 27, 54);
        pistola.AddGunLevel(7, 31, 25, 28, 56);
        pistola.AddGunLevel(8, 34, 28, 30, 59);
        pistola.AddGunLevel(9, 38, 31, 31, 62);
        pistola.AddGunLevel(10, 41, 34, 33, 65);

        pistola.Description= "MP40 submachine gun was used by the infantrymen, paratroopers and squad leasers of the Axis powers during the WW2.";
        result.Add(pistola);



        //Original BarbarianAxe
        pistola = new GunClass(
            43,  "Barbarian Axe", "BarbarianAxe", 20, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 24, 0, "Barbarian Axe desc", "Weapons/BarbarianAxe", "Guns/BarbarianAxe", "Achivements/BarbarianAxe", "Achivements/BarbarianAxeLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The last two columns stay at 1 again. The third column runs 26 to 62, between the id 1
        // table (16 to 39) and the id 3 table (44 to 104).
        pistola.AddGunLevel(1, 10, 26, 1, 1);
        pistola.AddGunLevel(2, 11, 29, 1, 1);
        pistola.AddGunLevel(3, 12, 32, 1, 1);
        pistola.AddGunLevel(4, 13, 35, 1, 1);
        pistola.AddGunLevel(5, 15, 39, 1, 1);
        pistola.AddGunLevel(6, 16, 43, 1, 1);
        pistola.AddGunLevel(7, 18, 47, 1, 1);
        pistola.AddGunLevel(8, 19, 51, 1, 1);
        pistola.AddGunLevel(9, 21, 57, 1, 1);
        pistola.AddGunLevel(10, 24, 62, 1, 1);

        pistola.Description = "Usually used for woodwork, but in the hands of the savage barbarians it could be quite dangerous.";
        result.Add(pistola);
        //Original OneHandAxe
        pistola = new GunClass(
            44,  "One Hand Axe", "OneHandAxe", 18, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 22, 0, "One Hand Axe desc", "Weapons/OneHandAxe", "Guns/OneHandAxe", "Achivements/OneHandAxe", "Achivements/OneHandAxeLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Just below id 43 on every row: 9 and 24 at level 1 against 10 and 26, and 21 and 57 at
        // level 10 against 24 and 62.
        pistola.AddGunLevel(1, 9, 24, 1, 1);
        pistola.AddGunLevel(2, 10, 27, 1, 1);
        pistola.AddGunLevel(3, 11, 29, 1, 1);
        pistola.AddGunLevel(4, 12, 32, 1, 1);
        pistola.AddGunLevel(5, 13, 35, 1, 1);
        pistola.AddGunLevel(6, 14, 39, 1, 1);
        pistola.AddGunLevel(7, 16, 43, 1, 1);
        pistola.AddGunLevel(8, 18, 47, 1, 1);
        pistola.AddGunLevel(9, 19, 52, 1, 1);
        pistola.AddGunLevel(10, 21, 57, 1, 1);

        pistola.Description = "One handed axe or battle axe as it is also called was used in the most parts of the world through different times in history.";
        result.Add(pistola);
        //Original Axe
        pistola = new GunClass(
            45,  "Axe", "Axe", 16, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 18, 0, "Uzi desc", "Weapons/Axe", "Guns/Axe", "Achivements/Axe", "Achivements/AxeLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 59 repeats these ten rows and the same constructor numbers: 16, then 18 after the
        // float.
        pistola.AddGunLevel(1, 8, 20, 1, 1);
        pistola.AddGunLevel(2, 9, 22, 1, 1);
        pistola.AddGunLevel(3, 10, 24, 1, 1);
        pistola.AddGunLevel(4, 11, 26, 1, 1);
        pistola.AddGunLevel(5, 12, 29, 1, 1);
        pistola.AddGunLevel(6, 13, 32, 1, 1);
        pistola.AddGunLevel(7, 14, 35, 1, 1);
        pistola.AddGunLevel(8, 16, 39, 1, 1);
        pistola.AddGunLevel(9, 17, 42, 1, 1);
        pistola.AddGunLevel(10, 19, 47, 1, 1);

        pistola.Description = "No, you don't need it to chop wood, but to defend yourself. It is not really powerful, but it will get the job done.";
        result.Add(pistola);
        //Original CavalrySword 
        pistola = new GunClass(
            46,  "Cavalry Sword", "CavalrySword", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.2f, 30, 0, "Cavalry Sword desc", "Weapons/CavalrySword", "Guns/CavalrySword", "Achivements/CavalrySword", "Achivements/CavalrySwordLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The float here is 0.2, where most melee blocks use 0.3; ids 51, 52 and 54 use 0.2 as
        // well. Ids 46 and 54 share these rows exactly, and their third column is the id 16
        // sequence, 33 to 78.
        pistola.AddGunLevel(1, 6, 33, 1, 1);
        pistola.AddGunLevel(2, 7, 36, 1, 1);
        pistola.AddGunLevel(3, 7, 40, 1, 1);
        pistola.AddGunLevel(4, 8, 44, 1, 1);
        pistola.AddGunLevel(5, 9, 48, 1, 1);
        pistola.AddGunLevel(6, 10, 53, 1, 1);
        pistola.AddGunLevel(7, 11, 58, 1, 1);
        pistola.AddGunLevel(8, 12, 64, 1, 1);
        pistola.AddGunLevel(9, 13, 71, 1, 1);
        pistola.AddGunLevel(10, 14, 78, 1, 1);

        pistola.Description = "It is said that they were first used in 9th and 10th century by Magyars in Europe. Later they had a more widespread use and were also used in the Napoleonic era.";
        result.Add(pistola);
        //Original Crowbar
        pistola = new GunClass(
            47,  "Crowbar", "Crowbar", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Crowbar desc", "Weapons/Crowbar", "Guns/Crowbar", "Achivements/Crowbar", "Achivements/CrowbarLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows and constructor numbers as id 1: 14, then 15 after the float.
        pistola.AddGunLevel(1, 7, 16, 1, 1);
        pistola.AddGunLevel(2, 8, 18, 1, 1);
        pistola.AddGunLevel(3, 8, 20, 1, 1);
        pistola.AddGunLevel(4, 9, 22, 1, 1);
        pistola.AddGunLevel(5, 10, 24, 1, 1);
        pistola.AddGunLevel(6, 11, 27, 1, 1);
        pistola.AddGunLevel(7, 12, 29, 1, 1);
        pistola.AddGunLevel(8, 14, 32, 1, 1);
        pistola.AddGunLevel(9, 15, 35, 1, 1);
        pistola.AddGunLevel(10, 17, 39, 1, 1);

        pistola.Description = "How can a game exist without a crowbar? As in the most games, crowbar is not used for breaking in.";
        result.Add(pistola);
        //Original BaseballBat
        pistola = new GunClass(
            48,  "Baseball Bat", "HooliganStick", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Hooligan Stick desc", "Weapons/HooliganStick", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Another copy of the id 1 rows. Its Guns/ path and first Achivements/ path are the same
        // strings used by ids 69 to 74, 126 to 130 and 135.
        pistola.AddGunLevel(1, 7, 16, 1, 1);
        pistola.AddGunLevel(2, 8, 18, 1, 1);
        pistola.AddGunLevel(3, 8, 20, 1, 1);
        pistola.AddGunLevel(4, 9, 22, 1, 1);
        pistola.AddGunLevel(5, 10, 24, 1, 1);
        pistola.AddGunLevel(6, 11, 27, 1, 1);
        pistola.AddGunLevel(7, 12, 29, 1, 1);
        pistola.AddGunLevel(8, 14, 32, 1, 1);
        pistola.AddGunLevel(9, 15, 35, 1, 1);
        pistola.AddGunLevel(10, 17, 39, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Original Musket
        pistola = new GunClass(
            49,  "Musket", "Musket", 30, true, 0, GunType.Pistol, 1, 6, 1, 6, 0.9f, 30, 0, "Musket desc", "Weapons/Musket", "Guns/Musket", "Achivements/Musket", "Achivements/MusketLocked", new string[] { "Audio/muzika/DesertEagle" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The fourth column stays at 1 and the fifth goes from 6 to 10, the same two columns ids
        // 98 and 99 use with the same constructor run 1, 6, 1, 6. The third column is the id 16
        // sequence, 33 to 78.
        pistola.AddGunLevel(1, 15, 33, 1, 6);
        pistola.AddGunLevel(2, 16, 36, 1, 7);
        pistola.AddGunLevel(3, 18, 40, 1, 7);
        pistola.AddGunLevel(4, 20, 44, 1, 7);
        pistola.AddGunLevel(5, 22, 48, 1, 8);
        pistola.AddGunLevel(6, 24, 53, 1, 8);
        pistola.AddGunLevel(7, 27, 58, 1, 8);
        pistola.AddGunLevel(8, 29, 64, 1, 9);
        pistola.AddGunLevel(9, 32, 71, 1, 9);
        pistola.AddGunLevel(10, 35, 78, 1, 10);

        pistola.Description = "One of the first gunpowder weapons were not fast, as they had to reload them manually. But they are useful for the first few shots before you go into battle.";
        result.Add(pistola);
        //Original NightStick
        pistola = new GunClass(
            50,  "Nightstick", "Nightstick", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Nightstick desc", "Weapons/Nightstick", "Guns/Nightstick", "Achivements/Nightstick", "Achivements/NightstickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Another copy of the id 1 rows.
        pistola.AddGunLevel(1, 7, 16, 1, 1);
        pistola.AddGunLevel(2, 8, 18, 1, 1);
        pistola.AddGunLevel(3, 8, 20, 1, 1);
        pistola.AddGunLevel(4, 9, 22, 1, 1);
        pistola.AddGunLevel(5, 10, 24, 1, 1);
        pistola.AddGunLevel(6, 11, 27, 1, 1);
        pistola.AddGunLevel(7, 12, 29, 1, 1);
        pistola.AddGunLevel(8, 14, 32, 1, 1);
        pistola.AddGunLevel(9, 15, 35, 1, 1);
        pistola.AddGunLevel(10, 17, 39, 1, 1);

        pistola.Description = "Nightstick, baton, truncheon. It has as many names as low enforcement gave the beating with it throughout the history.";
        result.Add(pistola);
        //Original OfficerSword
        pistola = new GunClass(
            51,  "Officer Sword", "OfficerSword", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.2f, 40, 0, "Officer Sword desc", "Weapons/OfficerSword", "Guns/OfficerSword", "Achivements/OfficerSword", "Achivements/OfficerSwordLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 51 and 52 share these rows and constructor numbers. Their third column is id 3's
        // sequence, 44 to 104, while the second column, 7 to 17, is id 1's.
        pistola.AddGunLevel(1, 7, 44, 1, 1);
        pistola.AddGunLevel(2, 8, 48, 1, 1);
        pistola.AddGunLevel(3, 8, 53, 1, 1);
        pistola.AddGunLevel(4, 9, 59, 1, 1);
        pistola.AddGunLevel(5, 10, 64, 1, 1);
        pistola.AddGunLevel(6, 11, 71, 1, 1);
        pistola.AddGunLevel(7, 12, 78, 1, 1);
        pistola.AddGunLevel(8, 14, 86, 1, 1);
        pistola.AddGunLevel(9, 15, 94, 1, 1);
        pistola.AddGunLevel(10, 17, 104, 1, 1);

        pistola.Description= "This straight-bladed was a regulation sword for the officers in the British army from 1897 untill today.";
        result.Add(pistola);
        //Original PirateSword
        pistola = new GunClass(
            52,  "Pirate Sword", "PirateSword", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.2f, 40, 0, "Pirate Sword desc", "Weapons/PirateSword", "Guns/PirateSword", "Achivements/PirateSword", "Achivements/PirateSwordLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 51.
        pistola.AddGunLevel(1, 7, 44, 1, 1);
        pistola.AddGunLevel(2, 8, 48, 1, 1);
        pistola.AddGunLevel(3, 8, 53, 1, 1);
        pistola.AddGunLevel(4, 9, 59, 1, 1);
        pistola.AddGunLevel(5, 10, 64, 1, 1);
        pistola.AddGunLevel(6, 11, 71, 1, 1);
        pistola.AddGunLevel(7, 12, 78, 1, 1);
        pistola.AddGunLevel(8, 14, 86, 1, 1);
        pistola.AddGunLevel(9, 15, 94, 1, 1);
        pistola.AddGunLevel(10, 17, 104, 1, 1);

        pistola.Description = "This short, broad sabre also known as cutlass was the most common naval weapon during the Age of Sail. Can you imagine a pirate without it?";
        result.Add(pistola);
        //Original PPSH41
        pistola = new GunClass(
            53, "PPSh 41", "PPSH41", 40, false, 0, GunType.MachineGun, 35, 70, 35, 70, 0.1f, 13, 0, "PPSH41 desc", "Weapons/PPSH41", "Guns/PPSH41", "Achivements/PPSH41", "Achivements/PPSH41Locked", new string[] { "Audio/muzika/Thompson" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The constructor's four integers are 35, 70, 35, 70, and at each level the fifth column
        // is about twice the fourth: 74 against 37 at level 1 and 114 against 57 at level 10.
        pistola.AddGunLevel(1, 20, 14, 37, 74);
        pistola.AddGunLevel(2, 22, 16, 39, 77);
        pistola.AddGunLevel(3, 24, 17, 41, 81);
        pistola.AddGunLevel(4, 27, 19, 43, 85);
        pistola.AddGunLevel(5, 29, 21, 45, 89);
        pistola.AddGunLevel(6, 32, 23, 47, 94);
        pistola.AddGunLevel(7, 35, 25, 49, 98);
        pistola.AddGunLevel(8, 39, 28, 52, 103);
        pistola.AddGunLevel(9, 43, 31, 54, 109);
        pistola.AddGunLevel(10, 47, 34, 57, 114);

        pistola.Description = "Made in Soviet Union, this submachine gun is mostly known by the use of it in World War 2. One of its nicknames is pa-pa-sha which means daddy.";
        result.Add(pistola);
        //Original Scimitar
        pistola = new GunClass(
            54,  "Scimitar", "Scimitar", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.2f, 30, 0, "Scimitar desc", "Weapons/Scimitar", "Guns/Scimitar", "Achivements/Scimitar", "Achivements/ScimitarLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 46.
        pistola.AddGunLevel(1, 6, 33, 1, 1);
        pistola.AddGunLevel(2, 7, 36, 1, 1);
        pistola.AddGunLevel(3, 7, 40, 1, 1);
        pistola.AddGunLevel(4, 8, 44, 1, 1);
        pistola.AddGunLevel(5, 9, 48, 1, 1);
        pistola.AddGunLevel(6, 10, 53, 1, 1);
        pistola.AddGunLevel(7, 11, 58, 1, 1);
        pistola.AddGunLevel(8, 12, 64, 1, 1);
        pistola.AddGunLevel(9, 13, 71, 1, 1);
        pistola.AddGunLevel(10, 14, 78, 1, 1);

        pistola.Description = "This backsward originates from the Middle East amd was first used in the Abvasid era in the 9th century.";
        result.Add(pistola);
        //Original Sten
        pistola = new GunClass(
            55, "Sten", "Sten", 32, false, 0, GunType.Rifle, 32, 32, 32, 32, 0.1f, 13, 0, "Sten desc", "Weapons/Sten", "Guns/Sten", "Achivements/Sten", "Achivements/StenLocked", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The last two columns are equal on every row, rising from 34 to 52, two above the
        // constructor's four 32s at level 1. The second column reuses id 35's sequence, 16 to 38,
        // and the third reuses id 9's, 14 to 34.
        pistola.AddGunLevel(1, 16, 14, 34, 34);
        pistola.AddGunLevel(2, 18, 16, 35, 35);
        pistola.AddGunLevel(3, 19, 17, 37, 37);
        pistola.AddGunLevel(4, 21, 19, 39, 39);
        pistola.AddGunLevel(5, 23, 21, 41, 41);
        pistola.AddGunLevel(6, 26, 23, 43, 43);
        pistola.AddGunLevel(7, 28, 25, 45, 45);
        pistola.AddGunLevel(8, 31, 28, 47, 47);
        pistola.AddGunLevel(9, 34, 31, 50, 50);
        pistola.AddGunLevel(10, 38, 34, 52, 52);

        pistola.Description = "First used in the 1941 in the Battle of Britain, this British submachine gun is named by its chief designers' first letters of the last names.";
        result.Add(pistola);
        //Original TenisRecket
        pistola = new GunClass(
            56,  "Tennis Racket", "TenisRecket", 8, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 10, 0, "Tennis Racket desc", "Weapons/TenisRecket", "Guns/TenisRecket", "Achivements/TenisRecket", "Achivements/TenisRecketLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Its second column, 4 to 9, is the lowest of the melee rows in the file. Its third column
        // is id 0's sequence, 11 to 26.
        pistola.AddGunLevel(1, 4, 11, 1, 1);
        pistola.AddGunLevel(2, 4, 12, 1, 1);
        pistola.AddGunLevel(3, 5, 13, 1, 1);
        pistola.AddGunLevel(4, 5, 15, 1, 1);
        pistola.AddGunLevel(5, 6, 16, 1, 1);
        pistola.AddGunLevel(6, 6, 18, 1, 1);
        pistola.AddGunLevel(7, 7, 19, 1, 1);
        pistola.AddGunLevel(8, 8, 21, 1, 1);
        pistola.AddGunLevel(9, 9, 24, 1, 1);
        pistola.AddGunLevel(10, 9, 26, 1, 1);

        pistola.Description= "Don't you hate it when someone interrupts your tenis match. You would just hit them with the racket. Well, now you can!";
        result.Add(pistola);
        //Original TwohandedAxe
        pistola = new GunClass(
            57,  "Twohanded Axe", "TwohandedAxe", 22, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 27, 0, "Twohanded Axe desc", "Weapons/TwohandedAxe", "Guns/TwohandedAxe", "Achivements/TwohandedAxe", "Achivements/TwohandedAxeLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The second column is id 4's sequence, 11 to 26, and the third runs from 30 to 70.
        pistola.AddGunLevel(1, 11, 30, 1, 1);
        pistola.AddGunLevel(2, 12, 33, 1, 1);
        pistola.AddGunLevel(3, 13, 36, 1, 1);
        pistola.AddGunLevel(4, 15, 40, 1, 1);
        pistola.AddGunLevel(5, 16, 43, 1, 1);
        pistola.AddGunLevel(6, 18, 48, 1, 1);
        pistola.AddGunLevel(7, 19, 53, 1, 1);
        pistola.AddGunLevel(8, 21, 58, 1, 1);
        pistola.AddGunLevel(9, 24, 64, 1, 1);
        pistola.AddGunLevel(10, 26, 70, 1, 1);

        pistola.Description= "What is even stronger than one handed axe? Two handed axe. You have to be a bit stronger to hold it, but it might be worth it.";
        result.Add(pistola);
        //Original WoodenStick
        pistola = new GunClass(
            58, "Wooden Stick", "WoodenStick", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Wooden Stick desc", "Weapons/WoodenStick", "Guns/WoodenStick", "Achivements/WoodenStick", "Achivements/WoodenStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Another copy of the id 1 rows.
        pistola.AddGunLevel(1, 7, 16, 1, 1);
        pistola.AddGunLevel(2, 8, 18, 1, 1);
        pistola.AddGunLevel(3, 8, 20, 1, 1);
        pistola.AddGunLevel(4, 9, 22, 1, 1);
        pistola.AddGunLevel(5, 10, 24, 1, 1);
        pistola.AddGunLevel(6, 11, 27, 1, 1);
        pistola.AddGunLevel(7, 12, 29, 1, 1);
        pistola.AddGunLevel(8, 14, 32, 1, 1);
        pistola.AddGunLevel(9, 15, 35, 1, 1);
        pistola.AddGunLevel(10, 17, 39, 1, 1);

        pistola.Description = "If you are a bit unprepared for a battle, wooden stick is better than no stick at all. Since it is just a wooden stick it is pretty cheap.";
        result.Add(pistola);
        //Original WoodenStick with nails
        pistola = new GunClass(
            59, "Wooden Stick With Nails", "WoodenStickNails", 16, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 18, 0, "Wooden Stick Nails desc", "Weapons/WoodenStickNails", "Guns/WoodenStickNails", "Achivements/WoodenStickNails", "Achivements/WoodenStickNailsLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Copies the id 45 rows and constructor numbers.
        pistola.AddGunLevel(1, 8, 20, 1, 1);
        pistola.AddGunLevel(2, 9, 22, 1, 1);
        pistola.AddGunLevel(3, 10, 24, 1, 1);
        pistola.AddGunLevel(4, 11, 26, 1, 1);
        pistola.AddGunLevel(5, 12, 29, 1, 1);
        pistola.AddGunLevel(6, 13, 32, 1, 1);
        pistola.AddGunLevel(7, 14, 35, 1, 1);
        pistola.AddGunLevel(8, 16, 39, 1, 1);
        pistola.AddGunLevel(9, 17, 42, 1, 1);
        pistola.AddGunLevel(10, 19, 47, 1, 1);

        pistola.Description= "This looks really dangerous. These sharp nails are quite effective in the battle. I wouldn't want to get in the way of this weapon.";
        result.Add(pistola);
        //Original SonicScrewdriver
        pistola = new GunClass(
            60, "SonicScrewdriver", "SonicScrewdriver", 40, true, 0, GunType.Knife, 30, 60, 1, 1, 0.3f, 10, 0, "Sonic Screwdriver desc", "Weapons/SonicScrewdriver", "Guns/SonicScrewdriver", "Achivements/SonicScrewdriver", "Achivements/SonicScrewdriverLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The type is Knife, but the first two of the constructor's four integers are 30 and 60
        // rather than 1. The rows take the fourth column from 33 to 78, again the id 16 sequence,
        // and the fifth from 65 to 130.
        pistola.AddGunLevel(1, 20, 11, 33, 65);
        pistola.AddGunLevel(2, 22, 12, 36, 70);
        pistola.AddGunLevel(3, 24, 13, 40, 76);
        pistola.AddGunLevel(4, 27, 15, 44, 82);
        pistola.AddGunLevel(5, 29, 16, 48, 88);
        pistola.AddGunLevel(6, 32, 18, 53, 95);
        pistola.AddGunLevel(7, 35, 19, 58, 103);
        pistola.AddGunLevel(8, 39, 21, 64, 111);
        pistola.AddGunLevel(9, 43, 24, 71, 120);
        pistola.AddGunLevel(10, 47, 26, 78, 130);

        pistola.Description= "This looks really dangerous. These sharp nails are quite effective in the battle. I wouldn't want to get in the way of this weapon.";
        result.Add(pistola);
        //Original M24 C4
        pistola = new GunClass(
            61, "M24", "M24", 8, true, 0, GunType.Dynamite, 50, 50, 50, 50, 0.9f, 5, 0, "M24 description", "Weapons/M24", "Guns/M24", "Achivements/M24", "Achivements/M24Locked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Every row keeps the second column at 4, so only the other columns change with the level.
        // The last two are equal and go from 54 to 107. Id 96 repeats this whole block:
        // constructor numbers, rows and Description text.
        pistola.AddGunLevel(1, 4, 6, 54, 54);
        pistola.AddGunLevel(2, 4, 7, 58, 58);
        pistola.AddGunLevel(3, 4, 8, 63, 63);
        pistola.AddGunLevel(4, 4, 9, 68, 68);
        pistola.AddGunLevel(5, 4, 10, 73, 73);
        pistola.AddGunLevel(6, 4, 11, 79, 79);
        pistola.AddGunLevel(7, 4, 12, 85, 85);
        pistola.AddGunLevel(8, 4, 13, 92, 92);
        pistola.AddGunLevel(9, 4, 14, 99, 99);
        pistola.AddGunLevel(10, 4, 15, 107, 107);
        
        pistola.Description= "C4 is not that strong explosive, but you can throw a lot of them. You missed someone? It does not matter, next time you can throw a bunch in their direction!";
        result.Add(pistola);


        //Extra sall guns
        //Shotgun grobocar
        pistola = new GunClass(
            62, "Shotgun", "62 Firearm_Mosston_ColorA", 35, true, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 6, 0, "Shotgun desc", "Weapons/62 Firearm_Mosston_ColorA", "Guns/Firearm_Mosston", "Achivements/Firearm_Mosston", "Achivements/UPFirearm_Mosston", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false) }
            );
        // From here on, the blocks for ids 62 to 81, id 105 and ids 118 to 135 add only levels 1
        // and 2. Ids 63, 119 and 120 use these same two rows. This block passes six skins,
        // numbered 0 to 5, where every block before it passes one.
        pistola.AddGunLevel(1, 23, 7, 9, 8);
        pistola.AddGunLevel(2, 25, 7, 12, 10);
       
       
        // Same text as the Description of ids 13, 63, 119 and 120.
        pistola.Description="The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";
        result.Add(pistola);
        //Shotgun 2 cokoladica
        pistola = new GunClass(
           63, "Shotgun2 candy", "63 Firearm_DoubleShot_ColorA", 35, true, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 6, 0, "Firearm_Mosston_ColorA desc", "Weapons/63 Firearm_DoubleShot_ColorA", "Guns/Firearm_DoubleShot", "Achivements/Firearm_DoubleShot", "Achivements/UPFirearm_DoubleShot", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // Same two rows as id 62, but this constructor passes a single skin.
        pistola.AddGunLevel(1, 23, 7, 9, 8);
        pistola.AddGunLevel(2, 25, 7, 12, 10);
        
        
        pistola.Description= "The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";
        result.Add(pistola);
        //M4 puska happy joy
        pistola = new GunClass(
            64, "M4 candy", "64 Firearm_M4_ColorA", 27, true, 0, GunType.Rifle, 15, 25, 25, 25, 0.1f, 13, 0, "M4 desc", "Weapons/64 Firearm_M4_ColorA", "Guns/Firearm_M4", "Achivements/Firearm_M4", "Achivements/UPFirearm_M4", new string[] { "Audio/muzika/M4" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 121 uses these two rows too. The constructor numbers are id 12's (27, then 15, 25,
        // 25, 25, 0.1, 13), apart from the boolean, which is true here.
        pistola.AddGunLevel(1, 16, 15, 18, 30);
       
        pistola.AddGunLevel(2, 21, 18, 20, 35);

        pistola.Description = "The M4 carbine is a shorter and lighter variant of the M16A2 assault rifle. The M4 is a 5.56x45mm NATO, air-cooled, direct impingement gas-operated, magazine-fed carbine.";
        result.Add(pistola);
        //Pistolj net
        pistola = new GunClass(
            65, "Glock", "65 Firearm_Glock_ColorA", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "Firearm_Glock_ColorA desc", "Weapons/65 Firearm_Glock_ColorA", "Guns/Firearm_Glock", "Achivements/Firearm_Glock", "Achivements/UPFirearm_Glock", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            );
        // Ids 66, 122 and 123 share these two rows. This block and id 122 carry six skins, while
        // ids 66 and 123 carry one.
        pistola.AddGunLevel(1, 10, 15, 14, 15);

        pistola.AddGunLevel(2, 14, 20, 18, 20);

        pistola.Description= "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        result.Add(pistola);
        //Revolver glupa roza
        pistola = new GunClass(
            66, "Revolver candy", "66 Firearm_Horn_ColorA", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "Firearm_Horn_ColorA desc", "Weapons/66 Firearm_Horn_ColorA", "Guns/Firearm_Horn", "Achivements/Firearm_Horn", "Achivements/UPFirearm_Horn", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 65.
        pistola.AddGunLevel(1, 10, 15, 14, 15);

        pistola.AddGunLevel(2, 14, 20, 18, 20);
      
        pistola.Description = "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        result.Add(pistola);
        //uzi modro sarena
        pistola = new GunClass(
            67, "Uzi candy", "67 Firearm_LuzyPro_ColorA", 40, true, 0, GunType.Rifle, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/67 Firearm_LuzyPro_ColorA", "Guns/Firearm_LuzyPro", "Achivements/Firearm_LuzyPro", "Achivements/UPFirearm_LuzyPro", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 68, 124 and 125 share these rows. The fourth and fifth columns are 20 and 40 at both
        // levels, so only the second and third change between level 1 and level 2.
        pistola.AddGunLevel(1, 32, 15, 20, 40);

        pistola.AddGunLevel(2, 36, 20, 20, 40);

        pistola.Description = "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        result.Add(pistola);
        //pistolj
        pistola = new GunClass(
            68, "Gun candy", "68 Firearm_SlabSide_ColorA", 40, true, 0, GunType.Pistol, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/68 Firearm_SlabSide_ColorA", "Guns/Firearm_SlabSide", "Achivements/Firearm_SlabSide", "Achivements/UPFirearm_SlabSide", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The type is Pistol, but the constructor numbers are id 67's (40, true, 20, 40, 40, 40,
        // 0.1, 13), and so are the rows.
        pistola.AddGunLevel(1, 32, 15, 20, 40);

        pistola.AddGunLevel(2, 36, 20, 20, 40);

        pistola.Description= "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        result.Add(pistola);
        //Melee_baseballbat sarena
        pistola = new GunClass(
            69, "Baseball Bat candy", "69 Melee_Baseballbat_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Uzi desc", "Weapons/69 Melee_Baseballbat_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/UPHooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 69 to 78 and 126 to 135 all use these two rows and the same leading constructor
        // numbers: 14, true, Knife, four 1s, 0.3, 15. They differ in names and resource paths.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_tomahawk
        pistola = new GunClass(
            70, "Tomahawk candy", "70 Melee_Tomahawk_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Uzi desc", "Weapons/70 Melee_Tomahawk_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Shares its Guns/ and Achivements/ strings with ids 71 to 74, so those blocks differ only
        // in names and the Weapons/ path.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_shovel
        pistola = new GunClass(
            71, "Showel candy", "71 Melee_Shovel_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/71 Melee_Shovel_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_sledgehammer
        pistola = new GunClass(
            72, "SledgeHammer candy", "72 Melee_SledgeHammer_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/72 Melee_SledgeHammer_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";               
        result.Add(pistola);
        //Melee_spikebat
        pistola = new GunClass(
            73, "Spikebat candy", "73 Melee_Spikebat_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/73 Melee_Spikebat_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_crowbar
        pistola = new GunClass(
            74, "Crowbar candy", "74 Melee_Crowbar_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/74 Melee_Crowbar_ColorA", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_Katana
        pistola = new GunClass(
            75, "Katana candy", "75 Melee_Katana_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/75 Melee_Katana_ColorA", "Guns/Melee_Katana", "Achivements/Melee_Katana", "Achivements/UPMelee_Katana", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // From here to id 77, each block passes its own Guns/ and Achivements/ strings.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_kitchenknife
        pistola = new GunClass(
            76, "KitchenKnife candy", "76 Melee_KitchenKnife_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/76 Melee_KitchenKnife_ColorA", "Guns/Melee_KitchenKnife", "Achivements/Melee_KitchenKnife", "Achivements/UPMelee_KitchenKnife", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_Machete
        pistola = new GunClass(
            77, "Machete candy", "77 Melee_Machete_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/77 Melee_Machete_ColorA", "Guns/Melee_Machete", "Achivements/Melee_Machete", "Achivements/UPMelee_Machete", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee_pickaxe
        pistola = new GunClass(
            78, "Pickaxe", "78 Melee_Pickaxe_ColorA", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/78 Melee_Pickaxe_ColorA", "Guns/Melee_Pickaxe", "Achivements/HooliganStick", "Achivements/UPHooliganStickLocked", new string[] { "Audio/muzika/Knife", "Audio/muzika/Knife" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_shotgun_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            );
        // Unlike ids 69 to 77, this block passes two audio paths, a different reload path, false
        // for the boolean after the 20, and six skins.
        pistola.AddGunLevel(1, 10, 20, 1, 1);

        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description= "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Assasinator
        pistola = new GunClass(
            79, "Assasinator", "79 Assasinator", 52, true, 0, GunType.Sniper, 1, 10, 1, 20, 0.9f, 80, 0, "Assasinator desc", "Weapons/79 Assasinator", "Guns/Firearm_Assasinator", "Achivements/Firearm_Assasinator", "Achivements/UPFirearm_Assasinator", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false) }
            );
        // Ids 79, 80 and 81 share these two rows and the same constructor numbers. They are the
        // only sniper-type blocks with two levels; the rest have ten.
        pistola.AddGunLevel(1, 26, 100, 1, 12);
        pistola.AddGunLevel(2, 36, 120, 1, 15);

        pistola.Description= "This Assasinator is said to shoot from one planet to the other, if they are close.";
        result.Add(pistola);
        //EyeofDeath
        pistola = new GunClass(
            80, "Eye of Death", "80 EyeofDeath", 52, true, 0, GunType.Sniper, 1, 10, 1, 20, 0.9f, 80, 0, "EyeofDeath desc", "Weapons/80 EyeofDeath", "Guns/Firearm_EyeofDeath", "Achivements/Firearm_EyeofDeath", "Achivements/UPFirearm_EyeofDeath", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false) }
            );
        // Same two rows as id 79.
        pistola.AddGunLevel(1, 26, 100, 1, 12);
        pistola.AddGunLevel(2, 36, 120, 1, 15);

        pistola.Description = "This Assasinator is said to shoot from one planet to the other, if they are close.";
        result.Add(pistola);
        //Mark_To_Kill
        pistola = new GunClass(
            81, "Mark To Kill", "81 Mark_To_Kill", 52, true, 0, GunType.Sniper, 1, 10, 1, 20, 0.9f, 80, 0, "Mark_To_Kill desc", "Weapons/81 Mark_To_Kill", "Guns/Firearm_Mark_To_Kill", "Achivements/Firearm_Mark_To_Kill", "Achivements/UPFirearm_Mark_To_Kill", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false) }
            );
        // Same two rows as ids 79 and 80.
        pistola.AddGunLevel(1, 26, 100, 1, 12);
        pistola.AddGunLevel(2, 36, 120, 1, 15);

        pistola.Description= "This Mark_To_Kill is said to shoot from one planet to the other, if they are close.";
        result.Add(pistola);

        //Fire sword
        pistola = new GunClass (
            82, "Fire Sword", "El_Fire", 17, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 24, 0, "Fire Sword desc", "Weapons/El_Fire", "Guns/El_Fire", "Achivements/El_Fire", "Achivements/El_FireLocked", new string[] { "Audio/muzika/Fire" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Id 83 repeats these ten rows. The fourth and fifth columns here are shared by every
        // StaffShooting block (ids 82 to 85, 88 and 89), so those blocks differ only in their
        // second and third columns.
        pistola.AddGunLevel(1, 8, 25, 5, 6);
        pistola.AddGunLevel(2, 10, 27, 6, 7);
        pistola.AddGunLevel(3, 13, 28, 7, 8);
        pistola.AddGunLevel(4, 17, 31, 8, 8);
        pistola.AddGunLevel(5, 22, 35, 8, 9);
        pistola.AddGunLevel(6, 28, 38, 9, 9);
        pistola.AddGunLevel(7, 35, 41, 9, 10);
        pistola.AddGunLevel(8, 43, 43, 10, 10);
        pistola.AddGunLevel(9, 52, 45, 4, 10);
        pistola.AddGunLevel(10, 62, 4, 4, 10);

        pistola.Description= "Enemies will run from the blazing balls of fire that are torpedoed from the point of this sword. This guy is on fireeee!";
        result.Add(pistola);

        //Magic sword
        pistola = new GunClass(
            83, "Magic Sword", "El_Magic", 19, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 26, 0, "Magic Sword desc", "Weapons/El_Magic", "Guns/El_Magic", "Achivements/El_Magic", "Achivements/El_MagicLocked", new string[] { "Audio/muzika/Magic" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same rows as id 82.
        pistola.AddGunLevel(1, 8, 25, 5, 6);
        pistola.AddGunLevel(2, 10, 27, 6, 7);
        pistola.AddGunLevel(3, 13, 28, 7, 8);
        pistola.AddGunLevel(4, 17, 31, 8, 8);
        pistola.AddGunLevel(5, 22, 35, 8, 9);
        pistola.AddGunLevel(6, 28, 38, 9, 9);
        pistola.AddGunLevel(7, 35, 41, 9, 10);
        pistola.AddGunLevel(8, 43, 43, 10, 10);
        pistola.AddGunLevel(9, 52, 45, 4, 10);
        pistola.AddGunLevel(10, 62, 4, 4, 10);
        pistola.Description = "Overwhelm your opponents with beautiful magic stars and destroy them with style. It is a bit stronger than the Fire Sword.";
        result.Add(pistola);

        //Toxic sword
        pistola = new GunClass(
            84, "Toxic Sword", "El_Toxic", 19, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 10, 0, "Toxic Sword desc", "Weapons/El_Toxic", "Guns/El_Toxic", "Achivements/El_Toxic", "Achivements/El_ToxicLocked", new string[] { "Audio/muzika/Toxic" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The second column is one above id 82's at each level, 9 against 8 up to 63 against 62.
        // The third column is much lower through level 9, running from 10 to 26.
        pistola.AddGunLevel(1, 9, 10, 5, 6);
        pistola.AddGunLevel(2, 11, 11, 6, 7);
        pistola.AddGunLevel(3, 14, 12, 7, 8);
        pistola.AddGunLevel(4, 18, 14, 8, 8);
        pistola.AddGunLevel(5, 23, 17, 8, 9);
        pistola.AddGunLevel(6, 29, 19, 9, 9);
        pistola.AddGunLevel(7, 36, 21, 9, 10);
        pistola.AddGunLevel(8, 44, 23, 10, 10);
        pistola.AddGunLevel(9, 53, 26, 4, 10);
        pistola.AddGunLevel(10, 63, 4, 4, 10);

        pistola.Description= "Poison will run through the veins of you enemies. As long as they stand in the toxic cloud, they receive damage from it.";
        result.Add(pistola);

        //Air sword
        pistola = new GunClass(
            85, "Air Sword", "El_Air", 17, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 8, 0, "Air Sword desc", "Weapons/El_Air", "Guns/El_Air", "Achivements/El_Air", "Achivements/El_AirLocked", new string[] { "Audio/muzika/Air" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The second column equals id 82's on every row. The third runs from 8 to 23 over levels 1
        // to 9.
        pistola.AddGunLevel(1, 8, 8, 5, 6);
        pistola.AddGunLevel(2, 10, 9, 6, 7);
        pistola.AddGunLevel(3, 13, 10, 7, 8);
        pistola.AddGunLevel(4, 17, 12, 8, 8);
        pistola.AddGunLevel(5, 22, 14, 8, 9);
        pistola.AddGunLevel(6, 28, 16, 9, 9);
        pistola.AddGunLevel(7, 35, 18, 9, 10);
        pistola.AddGunLevel(8, 43, 20, 10, 10);
        pistola.AddGunLevel(9, 52, 23, 4, 10);
        pistola.AddGunLevel(10, 62, 4, 4, 10);

        pistola.Description= "Not as powerful as poison, but still dangerous. Shoot the cloud of air into your opponents and destroy them!";
        result.Add(pistola);

        //Ice Sword
        pistola = new GunClass(
            86, "Ice Sword", "El_Ice", 18, true, 0, GunType.ThunderSword, 15, 29, 15, 25, 0.1f, 5, 0, "Ice Sword desc", "Weapons/El_Ice", "Guns/El_Ice", "Achivements/El_Ice", "Achivements/El_IceLocked", new string[] { "Audio/muzika/Ice" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Ids 86 and 87 are the two ThunderSword blocks, and their fourth and fifth columns are
        // identical. Id 87's second column is one higher at every level. The fifth column reaches
        // 40 at level 7 and stays there through level 10.
        pistola.AddGunLevel(1, 9, 6, 16, 30);
        pistola.AddGunLevel(2, 12, 6, 17, 32);
        pistola.AddGunLevel(3, 15, 7, 18, 33);
        pistola.AddGunLevel(4, 19, 8, 20, 34);
        pistola.AddGunLevel(5, 24, 9, 21, 35);
        pistola.AddGunLevel(6, 30, 10, 22, 37);
        pistola.AddGunLevel(7, 37, 11, 23, 40);
        pistola.AddGunLevel(8, 45, 12, 25, 40);
        pistola.AddGunLevel(9, 54, 13, 25, 40);
        pistola.AddGunLevel(10, 64, 15, 27, 40);

        pistola.Description = "Ice sword shoots ice cubes into more than one enemy. You just have to go close enough to take damage. Ice, ice, baby!";
        result.Add(pistola);

        //ThunderSword
        pistola = new GunClass(
            87, "Thunder Sword", "El_Thunder", 20, true, 0, GunType.ThunderSword, 15, 29, 15, 25, 0.1f, 6, 0, "Thunder Sword desc", "Weapons/El_Thunder", "Guns/El_Thunder", "Achivements/El_Thunder", "Achivements/El_ThunderLocked", new string[] { "Audio/muzika/Tesla" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The third column reaches 15 at level 9 and is still 15 at level 10, where id 86 goes
        // from 13 to 15.
        pistola.AddGunLevel(1, 10, 7, 16, 30);
        pistola.AddGunLevel(2, 13, 7, 17, 32);
        pistola.AddGunLevel(3, 16, 8, 18, 33);

        pistola.AddGunLevel(4, 20, 9, 20, 34);

        pistola.AddGunLevel(5, 25, 10, 21, 35);

        pistola.AddGunLevel(6, 31, 11, 22, 37);

        pistola.AddGunLevel(7, 38, 12, 23, 40);

        pistola.AddGunLevel(8, 46, 13, 25, 40);

        pistola.AddGunLevel(9, 55, 15, 25, 40);

        pistola.AddGunLevel(10, 65, 15, 27, 40);

        pistola.Description= "Even stronger than ice sword, thunder swords sends lightning into multiple rivals of yours. It even goes through walls!";
        result.Add(pistola);
        //Water sword
        pistola = new GunClass(
            88, "Water Sword", "El_Water", 24, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 8, 0, "Water Sword desc", "Weapons/El_Water", "Guns/El_Water", "Achivements/El_Water", "Achivements/El_WaterLocked", new string[] { "Audio/muzika/Water" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The second column is three above id 82's at level 1 and four above from level 2 on,
        // ending at 66.
        pistola.AddGunLevel(1, 11, 9, 5, 6);
        pistola.AddGunLevel(2, 14, 9, 6, 7);
        pistola.AddGunLevel(3, 17, 10, 7, 8);
        pistola.AddGunLevel(4, 21, 11, 8, 8);
        pistola.AddGunLevel(5, 26, 13, 8, 9);
        pistola.AddGunLevel(6, 32, 15, 9, 9);
        pistola.AddGunLevel(7, 39, 16, 9, 10);
        pistola.AddGunLevel(8, 47, 17, 10, 10);
        pistola.AddGunLevel(9, 56, 19, 4, 10);
        pistola.AddGunLevel(10, 66, 4, 4, 10);

        pistola.Description= "Water is important for life, but a strong stream will destroy the foes and shoot them into the air. Your own geyser does not hurt you!";
        result.Add(pistola);
        //Earch sword
        pistola = new GunClass(
            89, "Earth Sword", "El_Earth", 27, true, 0, GunType.StaffShooting, 4, 5, 4, 4, 0.3f, 9, 0, "Earth Sword desc", "Weapons/El_Earth", "Guns/El_Earth", "Achivements/El_Earth", "Achivements/El_EarthLocked", new string[] { "Audio/muzika/Earth" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // The second column, 13 to 70, is the highest of the staff-type blocks at every level.
        pistola.AddGunLevel(1, 13, 10, 5, 6);
        pistola.AddGunLevel(2, 16, 11, 6, 7);
        pistola.AddGunLevel(3, 20, 12, 7, 8);
        pistola.AddGunLevel(4, 25, 13, 8, 8);
        pistola.AddGunLevel(5, 31, 15, 8, 9);
        pistola.AddGunLevel(6, 37, 17, 9, 9);
        pistola.AddGunLevel(7, 44, 18, 9, 10);
        pistola.AddGunLevel(8, 52, 19, 10, 10);
        pistola.AddGunLevel(9, 61, 21, 4, 10);
        pistola.AddGunLevel(10, 70, 4, 4, 10);

        pistola.Description= "Similar to water, earth sword shoots a hazardous tornado of gravel out of the ground. You can use it to shoot yourself to the higher ground.";
        result.Add(pistola);
        //snowball
        pistola = new GunClass(
            90, "Snowball", "Snowball", 14, true, 0, GunType.Bomb, 1, 1, 1, 1, 0.9f, 8, 0, "Snowball desc", "Weapons/Snowball", "Guns/Snowball", "Achivements/Snowball", "Achivements/SnowballLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Bomb type like id 7, but the constructor's four integers are all 1 and the rows keep the
        // last two columns at 1. Only the second and third columns scale with the level, from 7 to
        // 17 and from 9 to 21.
        pistola.AddGunLevel(1, 7, 9, 1, 1);
        pistola.AddGunLevel(2, 8, 10, 1, 1);
        pistola.AddGunLevel(3, 9, 11, 1, 1);
        pistola.AddGunLevel(4, 10, 12, 1, 1);
        pistola.AddGunLevel(5, 11, 13, 1, 1);
        pistola.AddGunLevel(6, 12, 14, 1, 1);
        pistola.AddGunLevel(7, 13, 15, 1, 1);
        pistola.AddGunLevel(8, 14, 17, 1, 1);
        pistola.AddGunLevel(9, 15, 19, 1, 1);
        pistola.AddGunLevel(10, 17, 21, 1, 1);

        pistola.Description= "You can't imagine winter fun without a proper snowball fight, can you? Just use warm gloves so that your hands don't freeze";
        result.Add(pistola);
        //tnt
        pistola = new GunClass(
            91, "TNT", "RedDynamite", 9, true, 0, GunType.Dynamite, 25, 25, 25, 25, 0.9f, 10, 0, "TNT desc", "Weapons/RedDynamite", "Guns/RedDynamite", "Achivements/RedDynamite", "Achivements/RedDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The last two columns are equal on every row and run from 27 up to 53, starting two above
        // the constructor's four 25s.
        pistola.AddGunLevel(1, 5, 11, 27, 27);
        pistola.AddGunLevel(2, 6, 12, 29, 29);
        pistola.AddGunLevel(3, 7, 13, 31, 31);
        pistola.AddGunLevel(4, 8, 14, 33, 33);
        pistola.AddGunLevel(5, 9, 15, 36, 36);
        pistola.AddGunLevel(6, 10, 17, 39, 39);
        pistola.AddGunLevel(7, 11, 19, 42, 42);
        pistola.AddGunLevel(8, 12, 21, 45, 45);
        pistola.AddGunLevel(9, 13, 23, 49, 49);
        pistola.AddGunLevel(10, 14, 25, 53, 53);

        pistola.Description = "It sure is a nice day for some explosions! You can thhrow this red TNT sticks like sand from the beach! Yeah, you have lots of them.";
        result.Add(pistola);
        //dinamit
        pistola = new GunClass(
            92, "Dynamite", "PurpleDynamite", 11, true, 0, GunType.Dynamite, 17, 17, 17, 17, 0.9f, 15, 0, "Dynamite desc", "Weapons/PurpleDynamite", "Guns/PurpleDynamite", "Achivements/PurpleDynamite", "Achivements/PurpleDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The same pattern with the constructor's 17s: the equal pair goes from 18 to 36. The
        // third column, 17 to 41, is the sequence id 97 uses.
        pistola.AddGunLevel(1, 6, 17, 18, 18);
        pistola.AddGunLevel(2, 7, 19, 19, 19);
        pistola.AddGunLevel(3, 8, 21, 21, 21);
        pistola.AddGunLevel(4, 9, 23, 23, 23);
        pistola.AddGunLevel(5, 10, 25, 25, 25);
        pistola.AddGunLevel(6, 11, 28, 27, 27);
        pistola.AddGunLevel(7, 12, 31, 29, 29);
        pistola.AddGunLevel(8, 13, 34, 31, 31);
        pistola.AddGunLevel(9, 14, 37, 33, 33);
        pistola.AddGunLevel(10, 15, 41, 36, 36);

        pistola.Description= "You will need a few hits with the dynamite and your job is done here. Until another player comes around the corner.";
        result.Add(pistola);

        //plasticni
        pistola = new GunClass(
            93, "Plastic Explosive", "BlueDynamite", 19, false, 0, GunType.Dynamite, 12, 12, 12, 12, 0.9f, 30, 0, "Plastic Explosive desc", "Weapons/BlueDynamite", "Guns/BlueDynamite", "Achivements/BlueDynamite", "Achivements/BlueDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // Id 95 repeats this block's constructor numbers and rows exactly; only the names, paths
        // and Description text differ.
        pistola.AddGunLevel(1, 10, 33, 13, 13);
        pistola.AddGunLevel(2, 11, 36, 14, 14);
        pistola.AddGunLevel(3, 12, 40, 15, 15);
        pistola.AddGunLevel(4, 13, 44, 16, 16);
        pistola.AddGunLevel(5, 14, 48, 17, 17);
        pistola.AddGunLevel(6, 15, 53, 18, 18);
        pistola.AddGunLevel(7, 17, 58, 19, 19);
        pistola.AddGunLevel(8, 19, 64, 21, 21);
        pistola.AddGunLevel(9, 21, 70, 23, 23);
        pistola.AddGunLevel(10, 23, 77, 25, 25);

        pistola.Description= "This plastic is fantastic! For an explosive I mean. It sure takes a lot of damage from your enemies. And you have quite a few in stock.";
        result.Add(pistola);
        //3 plava dinamita
        pistola = new GunClass(
            94, "Three Blue Dynamites", "ThreeBlueDynamite", 23, false, 0, GunType.Dynamite, 10, 10, 10, 10, 0.9f, 35, 0, "Three Blue Dynamites desc", "Weapons/ThreeBlueDynamite", "Guns/ThreeBlueDynamite", "Achivements/ThreeBlueDynamite", "Achivements/ThreeBlueDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // A smaller equal pair than id 93 (11 against 13 at level 1) but higher second and third
        // columns, ending at 28 and 92.
        pistola.AddGunLevel(1, 12, 39, 11, 11);
        pistola.AddGunLevel(2, 13, 43, 12, 12);
        pistola.AddGunLevel(3, 14, 47, 13, 13);
        pistola.AddGunLevel(4, 15, 52, 14, 14);
        pistola.AddGunLevel(5, 17, 57, 15, 15);
        pistola.AddGunLevel(6, 19, 63, 16, 16);
        pistola.AddGunLevel(7, 21, 69, 17, 17);
        pistola.AddGunLevel(8, 23, 76, 18, 18);
        pistola.AddGunLevel(9, 25, 84, 19, 19);
        pistola.AddGunLevel(10, 28, 92, 21, 21);

        pistola.Description= "It is not called crazy bomb for nothing. You do not have that many of them, but they sure take a lot of damage. When upgraded they might even be lethal.";
        result.Add(pistola);
        //zelena dinamita
        pistola = new GunClass(
           95, "Green Dynamite", "GreenDynamite", 19, false, 0, GunType.Dynamite, 12, 12, 12, 12, 0.9f, 30, 0, "Green Dynamite desc", "Weapons/GreenDynamite", "Guns/GreenDynamite", "Achivements/GreenDynamite", "Achivements/GreenDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
          new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
          );
        // Same rows and constructor numbers as id 93.
        pistola.AddGunLevel(1, 10, 33, 13, 13);
        pistola.AddGunLevel(2, 11, 36, 14, 14);
        pistola.AddGunLevel(3, 12, 40, 15, 15);
        pistola.AddGunLevel(4, 13, 44, 16, 16);
        pistola.AddGunLevel(5, 14, 48, 17, 17);
        pistola.AddGunLevel(6, 15, 53, 18, 18);
        pistola.AddGunLevel(7, 17, 58, 19, 19);
        pistola.AddGunLevel(8, 19, 64, 21, 21);
        pistola.AddGunLevel(9, 21, 70, 23, 23);
        pistola.AddGunLevel(10, 23, 77, 25, 25);

        pistola.Description= "Here comes the booom! This explosive is explosive and it explodes like hell! Throw a few into a bunch of enemies and destroy them all!";
        result.Add(pistola);
        //C4 zuta
        pistola = new GunClass(
            96, "Yellow Dynamite", "YellowDynamite", 8, true, 0, GunType.Dynamite, 50, 50, 50, 50, 0.9f, 5, 0, "Yellow Dynamite description", "Weapons/YellowDynamite", "Guns/YellowDynamite", "Achivements/YellowDynamite", "Achivements/YellowDynamiteLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
           new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
           );
        // Duplicates the id 61 block apart from the id, names and paths, and its Description is
        // the same text.
        pistola.AddGunLevel(1, 4, 6, 54, 54);
        pistola.AddGunLevel(2, 4, 7, 58, 58);
        pistola.AddGunLevel(3, 4, 8, 63, 63);
        pistola.AddGunLevel(4, 4, 9, 68, 68);
        pistola.AddGunLevel(5, 4, 10, 73, 73);
        pistola.AddGunLevel(6, 4, 11, 79, 79);
        pistola.AddGunLevel(7, 4, 12, 85, 85);
        pistola.AddGunLevel(8, 4, 13, 92, 92);
        pistola.AddGunLevel(9, 4, 14, 99, 99);
        pistola.AddGunLevel(10, 4, 15, 107, 107);

        pistola.Description = "C4 is not that strong explosive, but you can throw a lot of them. You missed someone? It does not matter, next time you can throw a bunch in their direction!";
        result.Add(pistola);
        //jaje
        pistola = new GunClass(
            97, "Egg", "Egg", 14, true, 0, GunType.Egg, 1, 1, 1, 1, 0.05f, 15, 0, "Egg desc", "Weapons/Egg", "Guns/Egg", "Achivements/Snowball", "Achivements/EggLocked", new string[] { "Audio/muzika/Throw" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The only Egg-type block. Its constructor float, 0.05, is the lowest in the file, and its
        // first Achivements/ path is the same string id 90 uses.
        pistola.AddGunLevel(1, 7, 17, 1, 1);
        pistola.AddGunLevel(2, 8, 19, 1, 1);
        pistola.AddGunLevel(3, 9, 21, 1, 1);
        pistola.AddGunLevel(4, 10, 23, 1, 1);
        pistola.AddGunLevel(5, 11, 25, 1, 1);
        pistola.AddGunLevel(6, 12, 28, 1, 1);
        pistola.AddGunLevel(7, 13, 31, 1, 1);
        pistola.AddGunLevel(8, 14, 34, 1, 1);
        pistola.AddGunLevel(9, 15, 37, 1, 1);
        pistola.AddGunLevel(10, 17, 41, 1, 1);

        pistola.Description= "It is not ok to throw food around, but in this case these virtual eggs are the perfect weapon to defeat the enemies.";
        result.Add(pistola);
        //kubura
        pistola = new GunClass(
            98, "Flintlock Pistol", "Kubura", 24, true, 0, GunType.Pistol, 1, 6, 1, 6, 0.7f, 20, 0, "Flintlock Pistol desc", "Weapons/Kubura", "Guns/Kubura", "Achivements/Kubura", "Achivements/KuburaLocked", new string[] { "Audio/muzika/DesertEagle" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // Ids 98 and 99 both use the constructor run 1, 6, 1, 6 and the same fourth and fifth
        // columns as id 49. They differ in the float, 0.7 here and 0.9 for id 99, and in the
        // second and third columns, which are higher for id 99 at every level.
        pistola.AddGunLevel(1, 12, 22, 1, 6);
        pistola.AddGunLevel(2, 13, 24, 1, 7);
        pistola.AddGunLevel(3, 15, 27, 1, 7);
        pistola.AddGunLevel(4, 16, 29, 1, 7);
        pistola.AddGunLevel(5, 18, 32, 1, 8);
        pistola.AddGunLevel(6, 19, 35, 1, 8);
        pistola.AddGunLevel(7, 21, 39, 1, 8);
        pistola.AddGunLevel(8, 23, 43, 1, 9);
        pistola.AddGunLevel(9, 26, 47, 1, 9);
        pistola.AddGunLevel(10, 28, 52, 1, 10);

        pistola.Description= "Flintlock pistols were usually used next to cutlass or a sword because of their short range and time it needs to reload.";
        result.Add(pistola);
        //kuburaSrednja
        pistola = new GunClass(
            99, "Middle Flintlock pistol", "KuburaSrednja", 26, true, 0, GunType.Pistol, 1, 6, 1, 6, 0.9f, 25, 0, "Middle Flintlock desc", "Weapons/KuburaSrednja", "Guns/KuburaSrednja", "Achivements/KuburaSrednja", "Achivements/KuburaSrednjaLocked", new string[] { "Audio/muzika/DesertEagle" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // Same fourth and fifth columns as id 98, with the second column from 13 to 31 and the
        // third from 28 to 65.
        pistola.AddGunLevel(1, 13, 28, 1, 6);
        pistola.AddGunLevel(2, 14, 30, 1, 7);
        pistola.AddGunLevel(3, 16, 33, 1, 7);
        pistola.AddGunLevel(4, 17, 37, 1, 7);
        pistola.AddGunLevel(5, 19, 40, 1, 8);
        pistola.AddGunLevel(6, 21, 44, 1, 8);
        pistola.AddGunLevel(7, 23, 49, 1, 8);
        pistola.AddGunLevel(8, 25, 54, 1, 9);
        pistola.AddGunLevel(9, 28, 59, 1, 9);
        pistola.AddGunLevel(10, 31, 65, 1, 10);
        
        pistola.Description = "There were different sized flintlock pistols. From 15 cm (6 inches) to over 51 cm (20 inches). They were mostly used in 17th and 18th century.";
        result.Add(pistola);
        //dvocevka
        pistola = new GunClass(
            100,  "Short-barreled Shotgun", "DvocevkaSkracena", 32, false, 0, GunType.Shotgun, 6, 6, 6, 6, 0.5f, 32, 0, "Short-barreled desc", "Weapons/DvocevkaSkracena", "Guns/DvocevkaSkracena", "Achivements/DvocevkaSkracena", "Achivements/DvocevkaSkracenaLocked", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // Same fourth and fifth columns as id 13, 6 up to 10 and equal on every row, but a much
        // higher third column, 35 to 83. The constructor float is 0.5, and the second column
        // reuses id 35's sequence.
        pistola.AddGunLevel(1, 16, 35, 6, 6);
        pistola.AddGunLevel(2, 18, 39, 7, 7);
        pistola.AddGunLevel(3, 19, 43, 7, 7);
        pistola.AddGunLevel(4, 21, 47, 7, 7);
        pistola.AddGunLevel(5, 23, 52, 8, 8);
        pistola.AddGunLevel(6, 26, 57, 8, 8);
        pistola.AddGunLevel(7, 28, 62, 8, 8);
        pistola.AddGunLevel(8, 31, 69, 9, 9);
        pistola.AddGunLevel(9, 34, 75, 9, 9);
        pistola.AddGunLevel(10, 38, 83, 10, 10);

        pistola.Description= "Short-barreled shotgun or sometimes sawed-off shotgun is made for close quarter combat. It's also a great animal defence if you go camping in the wild.";
        result.Add(pistola);
        //Winchester
        pistola = new GunClass(
            101, "Winchester Rifle", "Winchester", 44, true, 0, GunType.Sniper, 1, 10, 1, 10, 0.5f, 40, 0, "Winchester Rifle desc", "Weapons/Winchester", "Guns/Winchester", "Achivements/Winchester", "Achivements/WinchesterLocked", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The fourth and fifth columns are id 14's, and the third column is id 3's sequence, 44 to
        // 104.
        pistola.AddGunLevel(1, 22, 44, 1, 10);
        pistola.AddGunLevel(2, 24, 48, 1, 11);
        pistola.AddGunLevel(3, 27, 53, 1, 12);
        pistola.AddGunLevel(4, 29, 59, 1, 12);
        pistola.AddGunLevel(5, 32, 64, 1, 13);
        pistola.AddGunLevel(6, 35, 71, 1, 13);
        pistola.AddGunLevel(7, 39, 78, 1, 14);
        pistola.AddGunLevel(8, 43, 86, 1, 15);
        pistola.AddGunLevel(9, 47, 94, 1, 16);
        pistola.AddGunLevel(10, 52, 104, 1, 16);

        pistola.Description= "The 1873 model was the most successful and was known as /'The Gun that Won the West/'. There was approximately 720.000 made between 1873 and 1919.";
        result.Add(pistola);
        //K98
        pistola = new GunClass(
            102, "Karabiner98k", "Karabiner98k", 46, true, 0, GunType.Sniper, 1, 10, 1, 10, 0.5f, 44, 0, "Karabiner98k desc", "Weapons/Karabiner98k", "Guns/Karabiner98k", "Achivements/Karabiner98k", "Achivements/Karabiner98kLocked", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // Same fourth and fifth columns as id 101, with higher second and third columns. The third
        // column is id 101's shifted up one level: 48 at level 1 is id 101's level-2 value, and
        // 114 at level 10 goes one step past id 101's last.
        pistola.AddGunLevel(1, 23, 48, 1, 10);
        pistola.AddGunLevel(2, 25, 53, 1, 11);
        pistola.AddGunLevel(3, 28, 59, 1, 12);
        pistola.AddGunLevel(4, 31, 64, 1, 12);
        pistola.AddGunLevel(5, 34, 71, 1, 13);
        pistola.AddGunLevel(6, 37, 78, 1, 13);
        pistola.AddGunLevel(7, 41, 86, 1, 14);
        pistola.AddGunLevel(8, 45, 94, 1, 15);
        pistola.AddGunLevel(9, 49, 104, 1, 16);
        pistola.AddGunLevel(10, 54, 114, 1, 16);
       
        pistola.Description = "This German bolt-action rifle that was in service from 1935 until 1945. It is mostly known by its use in the World War 2.";
       
        result.Add(pistola);
        //Luger
        pistola = new GunClass(
            103, "Luger Pistol", "Luger", 18, false, 0, GunType.Pistol, 8, 12, 8, 12, 0.7f, 17, 0, "Luger desc", "Weapons/Luger", "Guns/Luger", "Achivements/Luger", "Achivements/LugerLocked", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The second and third columns are the same as id 10's, 9 to 21 and 19 to 44. The fourth
        // goes from 8 to 13 and the fifth from 13 to 20.
        pistola.AddGunLevel(1, 9, 19, 8, 13);
        pistola.AddGunLevel(2, 10, 21, 9, 13);
        pistola.AddGunLevel(3, 11, 23, 9, 14);
        pistola.AddGunLevel(4, 12, 25, 10, 15);
        pistola.AddGunLevel(5, 13, 27, 10, 15);
        pistola.AddGunLevel(6, 14, 30, 11, 16);
        pistola.AddGunLevel(7, 16, 33, 11, 17);
        pistola.AddGunLevel(8, 18, 36, 12, 18);
        pistola.AddGunLevel(9, 19, 40, 12, 19);
        pistola.AddGunLevel(10, 21, 44, 13, 20);
        pistola.Description = "The Pistole Parabellum 1908 or luger served in both World Wars and it was made from 1900 until 1942. It got its name by the designer Georg J. Luger.";
        result.Add(pistola);
        //M1
        pistola = new GunClass(
            104, "M1 Garand", "M1Garand", 46, true, 0, GunType.Sniper, 8, 10, 1, 10, 0.5f, 44, 0, "M1 Garand desc", "Weapons/M1Garand", "Guns/M1Garand", "Achivements/M1Garand", "Achivements/M1GarandLocked", new string[] { "Audio/muzika/AWP" }, "Audio/muzika/Reload", false, 20, true, -1,
             new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
             );
        // The first nine rows copy id 102's second and third columns. The fourth column is fixed
        // at 8, and the fifth rises by one per level from 11 to 20.
        pistola.AddGunLevel(1, 23, 48, 8, 11);
        pistola.AddGunLevel(2, 25, 53, 8, 12);
        pistola.AddGunLevel(3, 28, 59, 8, 13);
        pistola.AddGunLevel(4, 31, 64, 8, 14);
        pistola.AddGunLevel(5, 34, 71, 8, 15);
        pistola.AddGunLevel(6, 37, 78, 8, 16);
        pistola.AddGunLevel(7, 41, 86, 8, 17);
        pistola.AddGunLevel(8, 45, 94, 8, 18);
        pistola.AddGunLevel(9, 49, 104, 8, 19);
        pistola.AddGunLevel(10, 13, 26, 8, 20);

        pistola.Description = "M1 Garand is an American semi-automatic rifle and was the standard rifle during World War 2 and the Korean War.";
        result.Add(pistola);
        //AK47 sarena roza
        pistola = new GunClass(
           105, "AK47", "105 AK47Firearm_Okurok_ColorA", 39, true, 0, GunType.Rifle, 20, 30, 30, 30, 0.1f, 17, 0, "AK47 desc", "Weapons/105 AK47Firearm_Okurok_ColorA", "Guns/Firearm_AK47", "Achivements/Firearm_AK47", "Achivements/UPFirearm_AK47", new string[] { "Audio/muzika/AK47" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            );
        // Id 118 uses the same two rows and the same constructor numbers, and both carry six
        // skins.
        pistola.AddGunLevel(1, 20, 22, 25, 35);

        pistola.AddGunLevel(2, 24, 28, 35, 40);

        pistola.Description= "The AK-47 (also known as Kalashnikov, AK, or in Russian slang, Kalash) is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        result.Add(pistola);
        //LS Shotgun
        pistola = new GunClass(
            106, "LS Shotgun", "LS_Shotgun", 35, true, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 7, 0, "Shotgun desc", "Weapons/LS_Shotgun", "Guns/LS_Shotgun", "Achivements/Shotgun", "Achivements/ShotgunLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_shotgun1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_shotgun2" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_shotgun_reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Shotgun_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(2,  100, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Shotgun_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200,6, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            ); 
        // ChangeStats replaces whatever the constructor left in Cost, Damage, BulletsInClip,
        // BulletsNow, BulletsMax, BulletsMaxDefault and Pause. Traced here: Cost 10, Damage 20,
        // BulletsInClip and BulletsNow 4, BulletsMax and BulletsMaxDefault 8, Pause 0.7.
        // gunLevels[0] becomes level 0 with 10, 20, 4 and 8. The return value is the same object,
        // so the reassignment keeps the variable on it. In this block and the other ChangeStats
        // blocks, the first skin passes zeros and true; every other skin in the file passes false.
        pistola = ChangeStats(pistola,10, 20, 4,8, 0.7f);
        // The rows pick up from the values ChangeStats wrote. The second column stays at 10, the
        // third starts at 22, two above the 20 written as Damage, and the last two start at the 4
        // and 8 written for the clip and maximum.
        pistola.AddGunLevel(1, 10, 22, 4, 8);
        pistola.AddGunLevel(2, 10, 23, 5, 10);
        pistola.AddGunLevel(3, 10, 24, 5, 10);
        pistola.AddGunLevel(4, 10, 25, 6, 12);
        pistola.AddGunLevel(5, 10, 26, 6, 12);
        pistola.AddGunLevel(6, 10, 27, 6, 18);
        pistola.AddGunLevel(7, 10, 28, 6, 18);
        pistola.AddGunLevel(8, 10, 29, 6, 24);
        pistola.AddGunLevel(9, 10, 30, 6, 24);
        pistola.AddGunLevel(10, 10, 31, 10, 30);

        pistola.Description = "Pumparica space.";
        result.Add(pistola);

        //Trroper Riffle
        pistola = new GunClass(
            107, "Trroper Riffle", "LS_Sniper", 39, true, 0, GunType.Rifle, 20, 30, 30, 30, 0.15f, 17, 0, "AWP desc", "Weapons/LS_Sniper", "Guns/LS_RIfle", "Achivements/AWP", "Achivements/AWPLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper2", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper3", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper4", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper5" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper_reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(2,  100, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Rifle_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200,6, "Guns/Gun_Skins/LS_Rifle_Color", "Skinovi/skin_colour", false) }
            );
        // Writes Cost 10, Damage 30, BulletsInClip and BulletsNow 15, BulletsMax and
        // BulletsMaxDefault 30, and Pause 0.15, replacing whatever the constructor put in those
        // properties.
        pistola = ChangeStats(pistola, 10, 30, 15, 30, 0.15f);
        // Row 1 starts at 40, ten above the Damage written just before. Row 10 is the only one
        // where the last two columns jump by more than 2, to 25 and 50.
        pistola.AddGunLevel(1, 10, 40, 15, 30);
        pistola.AddGunLevel(2, 10, 41, 16, 32);
        pistola.AddGunLevel(3, 10, 42, 16, 32);
        pistola.AddGunLevel(4, 10, 43, 17, 34);
        pistola.AddGunLevel(5, 10, 44, 17, 34);
        pistola.AddGunLevel(6, 10, 45, 18, 36);
        pistola.AddGunLevel(7, 10, 46, 18, 36);
        pistola.AddGunLevel(8, 10, 47, 19, 38);
        pistola.AddGunLevel(9, 10, 48, 19, 38);
        pistola.AddGunLevel(10, 10, 50, 25, 50);

        pistola.Description= "LS_Sniper is a family of bolt-action sniper rifles. It has proved popular as a civilian, police and military rifle since its introduction in the 2080s.";
        result.Add(pistola);

        //anakin mec
        pistola = new GunClass(
            108, "Ardour Destroyer", "LS_ArdourDestroyer", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "LS_ArdourDestroyer desc", "Weapons/LS_ArdourDestroyer", "Guns/LS_Sword3", "Achivements/BlueLightsaber", "Achivements/BlueLightsaberLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh1", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh2", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh3", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh4" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_ArdourDestroyer_default", "Skinovi/skin_reset", true), new OneSkin(1, 150, 4, "Guns/Gun_Skins/LS_ArdourDestroyer_emission_1", "Skinovi/ArdourDestroyer_skin1", false), new OneSkin(2, 150, 4, "Guns/Gun_Skins/LS_ArdourDestroyer_emission_2", "Skinovi/ArdourDestroyer_skin2", false), new OneSkin(3,  150, 4, "Guns/Gun_Skins/LS_ArdourDestroyer_emission_3", "Skinovi/ArdourDestroyer_skin3", false) }
            );
        // Ids 108, 109, 110 and 116 call ChangeStats with the same values (10, 70, 1, 1, 0.3) and
        // add the same ten rows. BulletsNow and BulletsMaxDefault both end at 1.
        pistola = ChangeStats(pistola, 10, 70, 1, 1, 0.3f);
        // Levels 1 and 2 are identical rows (10, 80, 1, 1). The third column then rises to 240,
        // more than three times the 70 written by ChangeStats.
        pistola.AddGunLevel(1, 10, 80, 1, 1);
        pistola.AddGunLevel(2, 10, 80, 1, 1);
        pistola.AddGunLevel(3, 10, 90, 1, 1);
        pistola.AddGunLevel(4, 10, 100, 1, 1);
        pistola.AddGunLevel(5, 10, 120, 1, 1);
        pistola.AddGunLevel(6, 10, 130, 1, 1);
        pistola.AddGunLevel(7, 10, 140, 1, 1);
        pistola.AddGunLevel(8, 10, 160, 1, 1);
        pistola.AddGunLevel(9, 10, 200, 1, 1);
        pistola.AddGunLevel(10, 10, 240, 1, 1);

        pistola.Description = "This LS_ArdourDestroyer was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        result.Add(pistola);

        //Star Stinger
        pistola = new GunClass(
            109, "Star Stinger", "LS_StarStinger", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "LS_StarStinger desc", "Weapons/LS_StarStinger", "Guns/LS_Sword1", "Achivements/BlueLightsaber", "Achivements/BlueLightsaberLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh1", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh2", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh3", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh4" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_StarStinger_default", "Skinovi/skin_reset", true), new OneSkin(1, 150, 4, "Guns/Gun_Skins/LS_StarStinger_emission_1", "Skinovi/StarStinger_skin1", false), new OneSkin(2, 150, 4, "Guns/Gun_Skins/LS_StarStinger_emission_2", "Skinovi/StarStinger_skin2", false), new OneSkin(3,  140, 4, "Guns/Gun_Skins/LS_StarStinger_emission_3", "Skinovi/StarStinger_skin3", false) }
            );
        // Same ChangeStats values and rows as id 108.
        pistola = ChangeStats(pistola, 10, 70, 1, 1, 0.3f);
        pistola.AddGunLevel(1, 10, 80, 1, 1);
        pistola.AddGunLevel(2, 10, 80, 1, 1);
        pistola.AddGunLevel(3, 10, 90, 1, 1);
        pistola.AddGunLevel(4, 10, 100, 1, 1);
        pistola.AddGunLevel(5, 10, 120, 1, 1);
        pistola.AddGunLevel(6, 10, 130, 1, 1);
        pistola.AddGunLevel(7, 10, 140, 1, 1);
        pistola.AddGunLevel(8, 10, 160, 1, 1);
        pistola.AddGunLevel(9, 10, 200, 1, 1);
        pistola.AddGunLevel(10, 10, 240, 1, 1);

        pistola.Description = "This LS_StarStinger was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        result.Add(pistola);

        //Star Scream
        pistola = new GunClass(
            110, "Star Scream", "LS_StarScream", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "LS_StarScream desc", "Weapons/LS_StarScream", "Guns/LS_Sword2", "Achivements/LS_Sword2", "Achivements/BlueLightsaberLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh1", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh2", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh3", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh4" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_StarScream_default", "Skinovi/skin_reset", true), new OneSkin(1, 150, 4, "Guns/Gun_Skins/LS_starscream_emission_1", "Skinovi/StarScream_skin1", false), new OneSkin(2, 150, 4, "Guns/Gun_Skins/LS_starscream_emission_2", "Skinovi/StarScream_skin2", false), new OneSkin(3,  150, 4, "Guns/Gun_Skins/LS_starscream_emission_3", "Skinovi/StarScream_skin3", false) }
            );
        // Same ChangeStats values and rows as id 108.
        pistola = ChangeStats(pistola, 10, 70, 1, 1, 0.3f);
        pistola.AddGunLevel(1, 10, 80, 1, 1);
        pistola.AddGunLevel(2, 10, 80, 1, 1);
        pistola.AddGunLevel(3, 10, 90, 1, 1);
        pistola.AddGunLevel(4, 10, 100, 1, 1);
        pistola.AddGunLevel(5, 10, 120, 1, 1);
        pistola.AddGunLevel(6, 10, 130, 1, 1);
        pistola.AddGunLevel(7, 10, 140, 1, 1);
        pistola.AddGunLevel(8, 10, 160, 1, 1);
        pistola.AddGunLevel(9, 10, 200, 1, 1);
        pistola.AddGunLevel(10, 10, 240, 1, 1);
        pistola.Description = "This LS_StarScream was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        result.Add(pistola);

        //LS Sniper
        pistola = new GunClass(
            111, "LS Sniper", "LS_TrroperRiffle", 40, true, 0, GunType.Sniper, 1, 10, 1, 10, 0.9f, 75, 0, "TrroperRiffle desc", "Weapons/LS_TrroperRiffle", "Guns/LS_Sniper", "Achivements/AK47", "Achivements/AK47Locked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper2", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper3" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper_reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Trroper_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Sniper_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_Sniper_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Sniper_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Sniper_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Sniper_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Sniper_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false), new OneSkin(8, 500, 10, "Guns/Gun_Skins/LS_Sniper_Color2", "Skinovi/skin_colour", false) }
            );
        // The highest Damage passed to ChangeStats in the file, 200. With bulletsInClip 1 and
        // bulletsMax 5, BulletsNow ends at 1 and BulletsMaxDefault at 5, and Pause is 0.9, the
        // same float the constructor passed.
        pistola = ChangeStats(pistola, 10, 200, 1, 5, 0.9f);
        // The third column goes from 210 to 250 and the fifth rises by one per level from 6 to 15,
        // while the fourth stays at 1.
        pistola.AddGunLevel(1, 10, 210, 1, 6);
        pistola.AddGunLevel(2, 10, 215, 1, 7);
        pistola.AddGunLevel(3, 10, 220, 1, 8);
        pistola.AddGunLevel(4, 10, 220, 1, 9);
        pistola.AddGunLevel(5, 10, 230, 1, 10);
        pistola.AddGunLevel(6, 10, 230, 1, 11);
        pistola.AddGunLevel(7, 10, 230, 1, 12);
        pistola.AddGunLevel(8, 10, 240, 1, 13);
        pistola.AddGunLevel(9, 10, 240, 1, 14);
        pistola.AddGunLevel(10, 10, 250, 1, 15);

        pistola.Description= "The TrroperRiffle is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        result.Add(pistola);

        //Blaster 
        pistola = new GunClass(
            112, "Blaster", "LS_Blaster", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "LS_Blaster desc", "Weapons/LS_Blaster", "Guns/LS_Gun1", "Achivements/Glock", "Achivements/GlockLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol2" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Blaster_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Pistol_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_Pistol_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Pistol_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Pistol_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Pistol_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Pistol_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_Pistol_Color", "Skinovi/skin_colour", false) }
            );
        // Ids 112, 113 and 115 share these ChangeStats values and rows. BulletsMax becomes 240,
        // twenty times the BulletsInClip of 12, and the fifth column stays 240 on every row.
        pistola = ChangeStats(pistola, 10, 40, 12, 240, 0.3f);
        // The fourth column climbs by one per level from 13 to 21 and is 25 at level 10. The third
        // goes from 41 to 56.
        pistola.AddGunLevel(1, 10, 41, 13, 240);
        pistola.AddGunLevel(2, 10, 42, 14, 240);
        pistola.AddGunLevel(3, 10, 43, 15, 240);
        pistola.AddGunLevel(4, 10, 45, 16, 240);
        pistola.AddGunLevel(5, 10, 46, 17, 240);
        pistola.AddGunLevel(6, 10, 48, 18, 240);
        pistola.AddGunLevel(7, 10, 49, 19, 240);
        pistola.AddGunLevel(8, 10, 51, 20, 240);
        pistola.AddGunLevel(9, 10, 54, 21, 240);
        pistola.AddGunLevel(10, 10, 56, 25, 240);

        pistola.Description= "The LS_Blaster pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by LS_Blaster Ges.m.b.H..";
        result.Add(pistola);
        //Blaster 2v1
        pistola = new GunClass(
            113, "Blaster2v1", "LS_Blaster2v1", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "LS_Blaster desc", "Weapons/LS_Blaster2v1", "Guns/LS_Pistol2", "Achivements/Glock", "Achivements/GlockLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol2" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Blaster2v1_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Pistol2_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_Pistol2_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Pistol2_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Pistol2_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Pistol2_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Pistol2_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_Pistol2_Color", "Skinovi/skin_colour", false) }
            );
        // Same ChangeStats values and rows as id 112.
        pistola = ChangeStats(pistola, 10, 40, 12, 240, 0.3f);
        pistola.AddGunLevel(1, 10, 41, 13, 240);
        pistola.AddGunLevel(2, 10, 42, 14, 240);
        pistola.AddGunLevel(3, 10, 43, 15, 240);
        pistola.AddGunLevel(4, 10, 45, 16, 240);
        pistola.AddGunLevel(5, 10, 46, 17, 240);
        pistola.AddGunLevel(6, 10, 48, 18, 240);
        pistola.AddGunLevel(7, 10, 49, 19, 240);
        pistola.AddGunLevel(8, 10, 51, 20, 240);
        pistola.AddGunLevel(9, 10, 54, 21, 240);
        pistola.AddGunLevel(10, 10, 56, 25, 240);

        pistola.Description = "The LS_Blaster2v1 pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by LS_Blaster2v2 Ges.m.b.H..";
        result.Add(pistola);

        //Blaster 2v2
        pistola = new GunClass(
            114, "Blaster2v2", "LS_Blaster2v2", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "LS_Blaster desc", "Weapons/LS_Blaster2v2", "Guns/LS_Pistol2v2", "Achivements /Glock", "Achivements/GlockLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol2" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Blaster2v2_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Pistol2_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_Pistol2_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Pistol2_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Pistol2_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Pistol2_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Pistol2_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_Pistol2_Color", "Skinovi/skin_colour", false) }
            );
        // Same shape as id 112 with lower numbers: Damage 20, BulletsInClip and BulletsNow 10,
        // Pause 0.1, and BulletsMax still 240. The third column then rises in pairs, 21, 21, 23,
        // 23, 26, 26, 29, 29, before 30 and 32.
        pistola = ChangeStats(pistola, 10, 20, 10, 240, 0.1f);
        pistola.AddGunLevel(1, 10, 21, 12, 240);
        pistola.AddGunLevel(2, 10, 21, 13, 240);
        pistola.AddGunLevel(3, 10, 23, 14, 240);
        pistola.AddGunLevel(4, 10, 23, 15, 240);
        pistola.AddGunLevel(5, 10, 26, 15, 240);
        pistola.AddGunLevel(6, 10, 26, 16, 240);
        pistola.AddGunLevel(7, 10, 29, 17, 240);
        pistola.AddGunLevel(8, 10, 29, 18, 240);
        pistola.AddGunLevel(9, 10, 30, 19, 240);
        pistola.AddGunLevel(10, 10, 32, 20, 240);

        pistola.Description = "The LS_Blaster2v2 pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by LS_Blaster Ges.m.b.H..";
        result.Add(pistola);

        //CZ562
        pistola = new GunClass(
            115, "CZ562", "LS_CZ562", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "LS_Blaster desc", "Weapons/LS_CZ562", "Guns/LS_Pistol1", "Achivements /Glock", "Achivements/GlockLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol1", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol2" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_CZ562_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_Pistol3_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_Pistol3_GB", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_Pistol3_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_Pistol3_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_Pistol3_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_Pistol3_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_Pistol3_Color", "Skinovi/skin_colour", false) }
            );
        // Same ChangeStats values and rows as id 112.
        pistola = ChangeStats(pistola, 10, 40, 12, 240, 0.3f);
        pistola.AddGunLevel(1, 10, 41, 13, 240);
        pistola.AddGunLevel(2, 10, 42, 14, 240);
        pistola.AddGunLevel(3, 10, 43, 15, 240);
        pistola.AddGunLevel(4, 10, 45, 16, 240);
        pistola.AddGunLevel(5, 10, 46, 17, 240);
        pistola.AddGunLevel(6, 10, 48, 18, 240);
        pistola.AddGunLevel(7, 10, 49, 19, 240);
        pistola.AddGunLevel(8, 10, 51, 20, 240);
        pistola.AddGunLevel(9, 10, 54, 21, 240);
        pistola.AddGunLevel(10, 10, 56, 25, 240);

        pistola.Description = "The LS_Blaster2v2 pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by LS_Blaster Ges.m.b.H..";
        result.Add(pistola);

        //Hardirum
        pistola = new GunClass(
            116, "Hardirum", "LS_Hardirum", 12, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 30, 0, "LS_StarScream desc", "Weapons/LS_Hardirum", "Guns/LS_Sword4", "Achivements/LS_Sword2", "Achivements/BlueLightsaberLocked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh1", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh2", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh3", "Audio/LightsaberAudio/LS_Sounds_Weapon/light_saber_whoosh4" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Hardirum_default", "Skinovi/skin_reset", true), new OneSkin(1, 150, 4, "Guns/Gun_Skins/LS_Hardirum_emission_1", "Skinovi/Hardirum_skin1", false), new OneSkin(2, 150, 4, "Guns/Gun_Skins/LS_Hardirum_emission_2", "Skinovi/Hardirum_skin2", false), new OneSkin(3,  150, 4, "Guns/Gun_Skins/LS_Hardirum_emission_3", "Skinovi/Hardirum_skin3", false) }
            );
        // Same ChangeStats values and rows as id 108.
        pistola = ChangeStats(pistola, 10, 70, 1, 1, 0.3f);
        pistola.AddGunLevel(1, 10, 80, 1, 1);
        pistola.AddGunLevel(2, 10, 80, 1, 1);
        pistola.AddGunLevel(3, 10, 90, 1, 1);
        pistola.AddGunLevel(4, 10, 100, 1, 1);
        pistola.AddGunLevel(5, 10, 120, 1, 1);
        pistola.AddGunLevel(6, 10, 130, 1, 1);
        pistola.AddGunLevel(7, 10, 140, 1, 1);
        pistola.AddGunLevel(8, 10, 160, 1, 1);
        pistola.AddGunLevel(9, 10, 200, 1, 1);
        pistola.AddGunLevel(10, 10, 240, 1, 1);

        pistola.Description = "This LS_StarScream was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        result.Add(pistola);

        //Auto-mat
        pistola = new GunClass(
            117, "Auto-mat", "LS_Automat", 39, true, 0, GunType.Rifle, 20, 30, 30, 30, 0.15f, 17, 0, "Auto-mat desc", "Weapons/LS_Automat", "Guns/LS_AutomaticRifle", "Achivements/AK47", "Achivements/AK47Locked", new string[] { "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper", "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_trooper1" }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_sniper_reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_AutoMat_default", "Skinovi/skin_reset", true), new OneSkin(1, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_BR", "Skinovi/skin_br", false), new OneSkin(2, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_GBR", "Skinovi/skin_gb", false), new OneSkin(3, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_GER", "Skinovi/skin_ger", false), new OneSkin(4, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_RU", "Skinovi/skin_ru", false), new OneSkin(5, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_USD", "Skinovi/skin_usd", false), new OneSkin(6, 100, 3, "Guns/Gun_Skins/LS_AutomatskaPuska_PRC", "Skinovi/skin_PRC", false), new OneSkin(7, 200, 6, "Guns/Gun_Skins/LS_AutomatskaPuska_Color", "Skinovi/skin_colour", false) }
            );
        // BulletsInClip and BulletsMax are both 15, so BulletsNow and BulletsMaxDefault are 15 as
        // well. Pause becomes 0.4, whereas the constructor passed 0.15. The fourth column stays at
        // 15 through level 9 and is 18 at level 10, while the fifth climbs from 17 to 50.
        pistola = ChangeStats(pistola, 10, 50, 15, 15, 0.4f);
        pistola.AddGunLevel(1, 10, 51, 15, 17);
        pistola.AddGunLevel(2, 10, 52, 15, 19);
        pistola.AddGunLevel(3, 10, 53, 15, 21);
        pistola.AddGunLevel(4, 10, 55, 15, 23);
        pistola.AddGunLevel(5, 10, 57, 15, 25);
        pistola.AddGunLevel(6, 10, 60, 15, 27);
        pistola.AddGunLevel(7, 10, 63, 15, 30);
        pistola.AddGunLevel(8, 10, 66, 15, 40);
        pistola.AddGunLevel(9, 10, 70, 15, 45);
        pistola.AddGunLevel(10, 10, 80, 18, 50);

        pistola.Description= "The TrroperRiffle is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        result.Add(pistola);

        //Sarena AK47
        pistola = new GunClass(
            118, "AK47 Military", "118 AK47Firearm_Okurok_ColorB", 39, true, 0, GunType.Rifle, 20, 30, 30, 30, 0.1f, 17, 0, "AK47 desc", "Weapons/118 AK47Firearm_Okurok_ColorB", "Guns/Firearm_AK47", "Achivements/Firearm_AK47", "Achivements/UPFirearm_AK47", new string[] { "Audio/muzika/AK47" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            );
        // A copy of the id 105 rows.
        pistola.AddGunLevel(1, 20, 22, 25, 35);

        pistola.AddGunLevel(2, 24, 28, 35, 40);

        pistola.Description= "The AK-47 (also known as Kalashnikov, AK, or in Russian slang, Kalash) is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        result.Add(pistola);

        //Colorful shotgun
        pistola = new GunClass(
             119, "Shotgun Military", "119 Firearm_Mosston_ColorB", 35, true, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 6, 0, "Shotgun desc", "Weapons/119 Firearm_Mosston_ColorB", "Guns/Firearm_Mosston", "Achivements/Firearm_Mosston", "Achivements/UPFirearm_Mosston", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Rifle_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Rifle_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Rifle_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Rifle_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Rifle_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Sniper_Color", "Skinovi/skin_colour", false) }
            );
        // Same two rows as id 62. Like id 62, it passes six skins whose paths start with LS_Rifle
        // and LS_Sniper.
        pistola.AddGunLevel(1, 23, 7, 9, 8);
        pistola.AddGunLevel(2, 25, 7, 12, 10);
        
        pistola.Description = "The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";

        result.Add(pistola);
        //Polu cokoladna
        pistola = new GunClass(
            120,  "Shotgun2 candy", "120 Firearm_DoubleShot_ColorB", 35, true, 0, GunType.Shotgun, 6, 6, 6, 6, 0.7f, 6, 0, "Firearm_Mosston_ColorB desc", "Weapons/120 Firearm_DoubleShot_ColorB", "Guns/Firearm_DoubleShot", "Achivements/Firearm_DoubleShot", "Achivements/UPFirearm_DoubleShot", new string[] { "Audio/muzika/Shotgun" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as ids 62, 63 and 119, with a single skin.
        pistola.AddGunLevel(1, 23, 7, 9, 8);
        pistola.AddGunLevel(2, 25, 7, 12, 10);
        
        
        pistola.Description = "The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";
        result.Add(pistola);
        //M4 sarena;
        pistola = new GunClass(
            121,"M4 candy", "121 Firearm_M4_ColorB", 27, true, 0, GunType.Rifle, 15, 25, 25, 25, 0.1f, 13, 0, "M4 desc", "Weapons/121 Firearm_M4_ColorB", "Guns/Firearm_M4", "Achivements/Firearm_M4", "Achivements/UPFirearm_M4", new string[] { "Audio/muzika/M4" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 64.
        pistola.AddGunLevel(1, 16, 15, 18, 30);
        
        pistola.AddGunLevel(2, 21, 18, 20, 35);
        
        pistola.Description = "The M4 carbine is a shorter and lighter variant of the M16A2 assault rifle. The M4 is a 5.56x45mm NATO, air-cooled, direct impingement gas-operated, magazine-fed carbine.";
        result.Add(pistola);
        //Pistolj sarena
        pistola = new GunClass(
             122, "Glock", "122 Firearm_Glock_ColorB", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "Firearm_Glock_ColorB desc", "Weapons/122 Firearm_Glock_ColorB", "Guns/Firearm_Glock", "Achivements/Firearm_Glock", "Achivements/UPFirearm_Glock", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }            
            );
        // Same two rows as id 65, and like id 65 it passes six skins.
        pistola.AddGunLevel(1, 10, 15, 14, 15);
        pistola.AddGunLevel(2, 14, 20, 18, 20);
 
        
        pistola.Description = "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        result.Add(pistola);
        //Revolver sarena
        pistola = new GunClass(
            123, "Revolver candy","123 Firearm_Horn_ColorB", 12, true, 0, GunType.Pistol, 12, 12, 12, 12, 0.3f, 10, 0, "Firearm_Horn_ColorB desc", "Weapons/123 Firearm_Horn_ColorB", "Guns/Firearm_Horn", "Achivements/Firearm_Horn", "Achivements/UPFirearm_Horn", new string[] { "Audio/muzika/Glock" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 65.
        pistola.AddGunLevel(1, 10, 15, 14, 15);
        pistola.AddGunLevel(2, 14, 20, 18, 20);
       
        pistola.Description = "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        result.Add(pistola);
        //uzi sarena;
        pistola = new GunClass(
            124, "Uzi candy", "124 Firearm_LuzyPro_ColorB", 40, true, 0, GunType.Rifle, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/124 Firearm_LuzyPro_ColorB", "Guns/Firearm_LuzyPro", "Achivements/Firearm_LuzyPro", "Achivements/UPFirearm_LuzyPro", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 67.
        pistola.AddGunLevel(1, 32, 15, 20, 40);

        pistola.AddGunLevel(2, 36, 20, 20, 40);

        pistola.Description = "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        result.Add(pistola);
        //pistolj sarena
        pistola = new GunClass(
           125,  "Gun candy", "125 Firearm_SlabSide_ColorB", 40, true, 0, GunType.Pistol, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/125 Firearm_SlabSide_ColorB", "Guns/Firearm_SlabSide", "Achivements/Firearm_SlabSide", "Achivements/UPFirearm_SlabSide", new string[] { "Audio/muzika/Uzi" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 67.
        pistola.AddGunLevel(1, 32, 15, 20, 40);

        pistola.AddGunLevel(2, 36, 20, 20, 40);

        pistola.Description= "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        result.Add(pistola);
        //Melee_baseballbat
        pistola = new GunClass(
            135, "Baseball Bat candy","135 Melee_Baseballbat_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Uzi desc", "Weapons/135 Melee_Baseballbat_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/UPHooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // This block carries id 135 but is added right after id 125, so it lands at list index
        // 126; ids 126 to 134 follow at indices 127 to 135. Its rows and leading constructor
        // numbers are those of id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_tomahawk
        pistola = new GunClass(
            126, "Tomahawk candy", "126 Melee_Tomahawk_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Uzi desc", "Weapons/126 Melee_Tomahawk_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            ); 
        // Index 127 in the list, one past its id, because of the id 135 block just above.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //Melee shovel
        pistola =
            new GunClass(
            127, "Showel candy", "127 Melee_Shovel_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/127 Melee_Shovel_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_sledgehammer
        pistola = new GunClass(
            128, "SledgeHammer candy", "128 Melee_SledgeHammer_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/128 Melee_SledgeHammer_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_spikebat
        pistola = new GunClass(
            129, "Spikebat candy", "129 Melee_Spikebat_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/129 Melee_Spikebat_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_crowbar
        pistola = new GunClass(
            130, "Crowbar candy", "130 Melee_Crowbar_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/130 Melee_Crowbar_ColorB", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        pistola.AddGunLevel(2, 12, 25, 1, 1);

        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_katana
        pistola = new GunClass(
            131, "Katana candy", "131 Melee_Katana_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/131 Melee_Katana_ColorB", "Guns/Melee_Katana", "Achivements/Melee_Katana", "Achivements/UPMelee_Katana", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69. Like id 75, it passes its own Guns/ and Achivements/ strings.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
      
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_kitchenknife
        pistola = new GunClass(
            132, "KitchenKnife candy", "132 Melee_KitchenKnife_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/132 Melee_KitchenKnife_ColorB", "Guns/Melee_KitchenKnife", "Achivements/Melee_KitchenKnife", "Achivements/UPMelee_KitchenKnife", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
       
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        //melee_machete
        pistola = new GunClass(
            133, "Machete candy", "133 Melee_Machete_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/133 Melee_Machete_ColorB", "Guns/Melee_Machete", "Achivements/Melee_Machete", "Achivements/UPMelee_Machete", new string[] { "Audio/muzika/Knife" }, "Audio/muzika/Reload", false, 20, true, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false) }
            );
        // Same two rows as id 69.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
       
        result.Add(pistola);

        //melee_pickaxe
        pistola = new GunClass(
            134, "Pickaxe", "134 Melee_Pickaxe_ColorB", 14, true, 0, GunType.Knife, 1, 1, 1, 1, 0.3f, 15, 0, "Showel desc", "Weapons/134 Melee_Pickaxe_ColorB", "Guns/Melee_Pickaxe", "Achivements/HooliganStick", "Achivements/UPHooliganStickLocked", new string[] { "Audio/muzika/Knife", "Audio/muzika/Knife"  }, "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_shotgun_reload", false, 20, false, -1,
            new OneSkin[] { new OneSkin(0, 200, 2, "Guns/Gun_Skins/LS_Shotgun_BR", "Skinovi/skin_br", false), new OneSkin(1, 200, 3, "Guns/Gun_Skins/LS_Shotgun_GB", "Skinovi/skin_gb", false), new OneSkin(2, 200, 4, "Guns/Gun_Skins/LS_Shotgun_GER", "Skinovi/skin_ger", false), new OneSkin(3, 200, 5, "Guns/Gun_Skins/LS_Shotgun_RU", "Skinovi/skin_ru", false), new OneSkin(4, 200, 6, "Guns/Gun_Skins/LS_Shotgun_USD", "Skinovi/skin_usd", false), new OneSkin(5, 200, 7, "Guns/Gun_Skins/LS_Shotgun_Color", "Skinovi/skin_colour", false) }
            );
        // The last block, at index 135. Like id 78, it passes two audio paths, the other reload
        // path, false after the 20, and six skins.
        pistola.AddGunLevel(1, 10, 20, 1, 1);
        
        pistola.AddGunLevel(2, 12, 25, 1, 1);
        
        pistola.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        result.Add(pistola);
        
        // Returns 136 entries. The caller receives this list directly, and this class keeps no
        // reference to it or to the weapons inside.
        return result;
    }


    /// <summary>
    /// Overwrites the headline numbers of a weapon that has already been constructed, plus those of
    /// its first level entry, and returns the same object so callers can write the call as an
    /// assignment. gunLevels[0] must exist when this runs. In the blocks here no AddGunLevel call
    /// comes first, so that entry has to come from the constructor; an empty gunLevels would make
    /// the index throw. Later level entries are not touched, and every block that uses this method
    /// calls it before its AddGunLevel rows.
    /// </summary>
    private GunClass ChangeStats(GunClass referenceObj, int cost, int damage, int bulletsInClip, int bulletsMax, float fireRate)
    {
        // A null argument is logged through Unity's Debug.LogError, and null is returned instead
        // of an exception being thrown. A caller that assigns the result, as GetInitializedData
        // does, would then hold null.
        if (referenceObj == null)
        {
            Debug.LogError("reference is null");
            return null;
        }
        // Plain assignments. The two that read back from the object come after the values they
        // copy, so they see the new numbers, not the constructor's.
        referenceObj.Cost = cost;
        referenceObj.Damage = damage;
        referenceObj.BulletsInClip = bulletsInClip;
        // BulletsNow is read back from BulletsInClip rather than taken from the parameter, so it
        // equals the clip value just written: 4 for id 106 and 15 for id 117.
        referenceObj.BulletsNow = referenceObj.BulletsInClip;
        referenceObj.BulletsMax = bulletsMax;
        // The same pattern: BulletsMaxDefault copies the BulletsMax just written, 8 for id 106 and
        // 240 for ids 112 to 115.
        referenceObj.BulletsMaxDefault = referenceObj.BulletsMax;
        // The parameter named fireRate is stored in Pause unchanged, so 0.15 stays 0.15.
        referenceObj.Pause = fireRate;

        //LVL1
        referenceObj.gunLevels[0].level = 0;
        // Entry zero, just set to level 0, receives the same cost, damage, clip and maximum as the
        // object itself, so the base entry and the headline fields agree after this call. The
        // AddGunLevel rows that follow start at level 1.
        referenceObj.gunLevels[0].cost = cost;
        referenceObj.gunLevels[0].damage = damage;
        referenceObj.gunLevels[0].bulletsInClip = bulletsInClip;
        referenceObj.gunLevels[0].bulletsMax = bulletsMax;

        // Returns the argument itself, not a copy, so the callers' reassignment leaves their
        // variable on the same object.
        return referenceObj;
    }
}
