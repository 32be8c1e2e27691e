/*
 * Builds and holds the game's catalogue of playable characters and of monsters as CharacterData
 * entries, and answers lookups against it. InitializeData must run first: it makes sure
 * Helpers.DataCont is loaded, because character setup pulls each character's weapons from that
 * container's allGunsAvailable list by gun ID. Each character or monster is created with fixed
 * stats, has Load called on most entries, and is appended to a master list. A filtered "available"
 * list is then rebuilt from each entry's Available flag. Most lookups read the available lists;
 * only GetFromAllCharDataById, GetAbility and the Copy methods touch the master lists.
 */
using GARTETO.Abilities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared data asset: every caller holding this instance reads and mutates the same four lists, so
/// changes made through one caller are seen by all the others.
/// </summary>
public class Characters : ScriptableObject
{
	#region char members
	/// <summary>
	/// Master list of every character in insertion order. A character's list index is not its ID,
	/// because entries are appended out of ID order (IDs 14 to 17 come before IDs 7 to 13).
	/// </summary>
	public List<CharacterData> allCharacters = new List<CharacterData>();
	/// <summary>
	/// Subset of allCharacters whose Available flag was true the last time it was rebuilt. It holds
	/// the same object references, so changing an entry here also changes it in allCharacters.
	/// </summary>
	public List<CharacterData> allCharactersAvailable = new List<CharacterData>();

	/// <summary>
	/// Master list of monsters. Monster IDs run 1 to 20 in insertion order, so a monster's index is
	/// its ID minus one, but its IDs overlap character IDs and must only be looked up in this list.
	/// </summary>
	public List<CharacterData> allMonsters = new List<CharacterData>();
	/// <summary>
	/// Monsters whose Available flag was true at the last SetAvailableMonsters call; filled the
	/// same way as allCharactersAvailable.
	/// </summary>
	public List<CharacterData> allMonstersAvailable = new List<CharacterData>();
	#endregion
	/// <summary>
	/// Entry point for filling the catalogue; call it once on a fresh instance, because the
	/// Initialize methods only append and a second call would add every entry again.
	/// </summary>
	public void InitializeData()
    {
		// The container is loaded only when no other code has set it yet, so an instance that is
		// already assigned is kept as it is.
		if (Helpers.DataCont == null)
		{
			// Loads the asset named "dataContainer" from a Resources folder; the cast gives null
			// when nothing with that name and type is found.
			Helpers.DataCont = (DataContainer)Resources.Load("dataContainer", typeof(DataContainer));
			if (Helpers.DataCont == null)
			{
				// Only an error is logged here; execution carries on to character setup
				// regardless.
				Debug.LogError("moras prvo generisati dataContainer");
			}
		}
		// Characters come first and read the gun container; monsters get no weapons and do not
		// depend on it.
		InitializeCharacters();
		InitializeMonsters();
	}
    /// <summary>
    /// Marks exactly one character as available and every other character and monster as
    /// unavailable. pos is an index into allCharacters, not an ID: pos 7 selects the entry with ID
    /// 14, and pos 11 selects ID 7. An out-of-range pos throws from the list indexer after all
    /// flags have already been cleared.
    /// </summary>
    public void SetOnlyPlayer(int pos)
    {
		for (int i = 0; i < allCharacters.Count; i++)
		{
			allCharacters[i].Available = false;
		}
		for (int i = 0; i < allMonsters.Count; i++)
		{
			allMonsters[i].Available = false;
		}
		// The available list is rebuilt by hand instead of through SetAvailableCharacters, so
		// afterwards it holds just the one chosen entry. allMonstersAvailable is not touched and
		// keeps its previous entries until SetAvailableMonsters runs again.
		allCharactersAvailable.Clear();
		allCharactersAvailable.Add(allCharacters[pos]);
		// allCharactersAvailable[0] and allCharacters[pos] are the same object, so these two
		// assignments set one flag.
		allCharactersAvailable[0].Available = true;
		allCharacters[pos].Available = true;
		// Only the survival behaviour of the chosen character is changed; its myBehaviour stays as
		// it was.
		allCharacters[pos].mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
	}
	/// <summary>
	/// Creates each character in a fixed order, gives it weapons looked up by gun ID, calls Load,
	/// and appends it to allCharacters. The method ends by rebuilding the available list. Every
	/// block builds a new weapon list, so no two characters are handed the same list object,
	/// although the GunClass entries in it are shared from the container.
	/// </summary>
	void InitializeCharacters()
	{
		// Weapon ID set used by most characters. IDs not present in the container's
		// allGunsAvailable are skipped silently, so a character can end up with fewer weapons than
		// this array lists, or with none.
		int[] guns = new[] { 62, 63, 64, 65, 66, 67, 68, 75, 76, 77, 79 };
		// Weapon ID set given to the seven characters with IDs 7 to 13.
		int[] gunsPlayerTest = new[] { 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117 };
		// Two-ID set given only to the characters with IDs 19 and 20; the character with ID 18
		// uses gun3 instead.
		int[] gunsBender = new[] { 106, 107 };
		#region Chars
		// ID 0, index 0. Its stats (30/3/15/25/20) are the default set that most later characters
		// copy exactly.
		CharacterData dog = new CharacterData
		{
			ID = 0,
			IsAnimator = true,
			Name = "Dogga",
			Description = "No Description",
			PrefabPath = "Dogga",
			AudioClipsPath = "Dogga",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20

		};
		// Load is called here before the weapons are added; later blocks vary the order, and some
		// call Load both before and after adding weapons.
		dog.Load();
		// Lookup pattern repeated for every character: for each ID in order, take the first gun
		// with a matching ID, or null if none matches, and keep only the non-null results. With
		// guns = {62, 63, 64} and only 63 in the container, guns1 ends up holding one gun.
		List<GunClass> guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			// This is a linear scan of allGunsAvailable for every ID, so the cost grows with the
			// number of IDs times the container size.
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		// The list holds the container's own GunClass objects found by the query, in the order the
		// IDs were given.
		dog.AddWeaponsToWeaponList(guns1);
		// Append order sets the index that SetOnlyPlayer and
		// GetCharacterForPositionInAvailableList use.
		allCharacters.Add(dog);
		// ID 1. Its stats 32/4/11/30/23 are repeated exactly by the policeman (ID 3) and the guard
		// (ID 5).
		CharacterData smuggler = new CharacterData
		{
			ID = 1,
			IsAnimator = true,
			Name = "Smuggler",
			Description = "No Description",
			PrefabPath = "Smuggler",
			AudioClipsPath = "Smuggler",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23
		};
		// A new list is needed here, because the dog already holds the previous one.
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		smuggler.AddWeaponsToWeaponList(guns1);
		smuggler.Load();
		allCharacters.Add(smuggler);
		// ID 2, the only character with this stat set: highest Strength (35) and ArmorRating (6),
		// but low Vitality (7) and Astral (6).
		CharacterData soldier = new CharacterData
		{
			ID = 2,
			IsAnimator = true,
			Name = "Soldier",
			Description = "No Description",
			PrefabPath = "Soldier",
			AudioClipsPath = "Soldier",
			Strength = 35,
			ArmorRating = 6,
			Dexterity = 9,
			Vitality = 7,
			Astral = 6
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		soldier.AddWeaponsToWeaponList(guns1);
		soldier.Load();
		allCharacters.Add(soldier);
		// ID 3; same stats and weapon set as the smuggler.
		CharacterData policeman = new CharacterData
		{
			ID = 3,
			IsAnimator = true,
			Name = "Policeman",
			Description = "No Description",
			PrefabPath = "Policeman",
			AudioClipsPath = "Policeman",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23
		};

		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		policeman.AddWeaponsToWeaponList(guns1);
		policeman.Load();
		allCharacters.Add(policeman);
		// ID 4 is the only character created with IsAnimator = false; every other character here
		// sets it to true.
		CharacterData player = new CharacterData
		{
			ID = 4,
			IsAnimator = false,
			Name = "Player",
			Description = "No Description",
			PrefabPath = "Player",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		player.AddWeaponsToWeaponList(guns1);
		player.Load();
		allCharacters.Add(player);
		// ID 5. A separate object with the same ID and name is also created in InitializeMonsters;
		// the two are unrelated entries in different lists.
		CharacterData guard = new CharacterData
		{
			ID = 5,
			IsAnimator = true,
			Name = "Guard",
			Description = "No Description",
			PrefabPath = "Guard",
			AudioClipsPath = "Guard",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		guard.AddWeaponsToWeaponList(guns1);
		guard.Load();
		allCharacters.Add(guard);

		// ID 6, index 6: the first entry whose two behaviour fields are set in the object
		// initializer instead of by later assignment.
		CharacterData huntsman = new CharacterData
		{
			ID = 6,
			IsAnimator = true,
			Name = "Lovac",
			Description = "No Description",
			PrefabPath = "Lovac",
			AudioClipsPath = "Lovac",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased,
			myBehaviour = MyAiBehaviour.MecanimControllerAnimBased
		};
		huntsman.Load();
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		huntsman.AddWeaponsToWeaponList(guns1);
		huntsman.Load();
		allCharacters.Add(huntsman);

		#region Sigurna kucica Hobo
		// ID 14 lands at index 7, which is where the list index starts to differ from the ID. It
		// shares the audio path "Lovac" with the next three entries.
		CharacterData hobo = new CharacterData
		{
			ID = 14,
			IsAnimator = true,
			Name = "Hobo",
			Description = "No Description",
			PrefabPath = "Hobo",
			AudioClipsPath = "Lovac",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased,
			myBehaviour = MyAiBehaviour.MecanimControllerAnimBased
		};
		hobo.Load();
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		hobo.AddWeaponsToWeaponList(guns1);
		hobo.Load();
		allCharacters.Add(hobo);

		// ID 15, index 8; the prefab path differs but the audio path is reused from ID 6.
		CharacterData hipster = new CharacterData
		{
			ID = 15,
			IsAnimator = true,
			Name = "Hipster",
			Description = "No Description",
			PrefabPath = "Hipster",
			AudioClipsPath = "Lovac",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased,
			myBehaviour = MyAiBehaviour.MecanimControllerAnimBased
		};
		hipster.Load();
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		hipster.AddWeaponsToWeaponList(guns1);
		hipster.Load();
		allCharacters.Add(hipster);

		// ID 16, index 9; same stats, behaviours and weapon set as ID 15.
		CharacterData militant = new CharacterData
		{
			ID = 16,
			IsAnimator = true,
			Name = "Militant",
			Description = "No Description",
			PrefabPath = "Militant",
			AudioClipsPath = "Lovac",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased,
			myBehaviour = MyAiBehaviour.MecanimControllerAnimBased
		};
		militant.Load();
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		militant.AddWeaponsToWeaponList(guns1);
		militant.Load();
		allCharacters.Add(militant);

		// ID 17, index 10; the last entry of the region, after which IDs drop back to 7.
		CharacterData gangsta = new CharacterData
		{
			ID = 17,
			IsAnimator = true,
			Name = "Gangsta",
			Description = "No Description",
			PrefabPath = "Gangsta",
			AudioClipsPath = "Lovac",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased,
			myBehaviour = MyAiBehaviour.MecanimControllerAnimBased
		};
		gangsta.Load();
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		gangsta.AddWeaponsToWeaponList(guns1);
		gangsta.Load();
		allCharacters.Add(gangsta);
		#endregion
		// ID 7 lands at index 11. This block and the six after it draw on gunsPlayerTest instead
		// of guns.
		CharacterData robot = new CharacterData
		{
			ID = 7,
			IsAnimator = true,
			Name = "Robot",
			Description = "No Description",
			PrefabPath = "Robot",
			AudioClipsPath = "Robot",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		robot.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		robot.AddWeaponsToWeaponList(guns1);
		// Here the behaviours are assigned after the weapons are added and before Load, rather
		// than in the initializer.
		robot.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		robot.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		robot.Load();
		allCharacters.Add(robot);

		// ID 8, index 12; behaviours are set before the first Load, and Load is called again after
		// the weapons are added.
		CharacterData rebel = new CharacterData
		{
			ID = 8,
			IsAnimator = true,
			Name = "Rebel",
			Description = "No Description",
			PrefabPath = "Rebel",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		rebel.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		rebel.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		rebel.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		rebel.AddWeaponsToWeaponList(guns1);
		rebel.Load();
		allCharacters.Add(rebel);

		// ID 9, index 13; it reuses the "Rebel" audio path, as do the next four entries.
		CharacterData dartGal = new CharacterData
		{
			ID = 9,
			IsAnimator = true,
			Name = "DartGal",
			Description = "No Description",
			PrefabPath = "DartGal",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		dartGal.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		dartGal.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		dartGal.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		dartGal.AddWeaponsToWeaponList(guns1);
		dartGal.Load();
		allCharacters.Add(dartGal);

		// ID 11 is appended before ID 12, 13 and 10, so the indexes 14 to 17 map to IDs 11, 12,
		// 13, 10.
		CharacterData oolaGirl = new CharacterData
		{
			ID = 11,
			IsAnimator = true,
			Name = "OolaGirl",
			Description = "No Description",
			PrefabPath = "OolaGirl",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		oolaGirl.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		oolaGirl.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		oolaGirl.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		oolaGirl.AddWeaponsToWeaponList(guns1);
		oolaGirl.Load();
		allCharacters.Add(oolaGirl);

		// ID 12, index 15; same stats, audio and weapon set as ID 11.
		CharacterData sith = new CharacterData
		{
			ID = 12,
			IsAnimator = true,
			Name = "Sith",
			Description = "No Description",
			PrefabPath = "Sith",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		sith.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		sith.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		sith.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		sith.AddWeaponsToWeaponList(guns1);
		sith.Load();
		allCharacters.Add(sith);

		// ID 13, index 16.
		CharacterData snooke = new CharacterData
		{
			ID = 13,
			IsAnimator = true,
			Name = "Snooke",
			Description = "No Description",
			PrefabPath = "Snooke",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		snooke.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		snooke.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		snooke.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		snooke.AddWeaponsToWeaponList(guns1);
		snooke.Load();
		allCharacters.Add(snooke);

		// ID 10 is appended at index 17, after IDs 11 to 13, so GetPositionInAvailableForId(10)
		// does not return 10.
		CharacterData jedi = new CharacterData
		{
			ID = 10,
			IsAnimator = true,
			Name = "Jedi",
			Description = "No Description",
			PrefabPath = "Jedi",
			AudioClipsPath = "Rebel",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		jedi.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		jedi.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		jedi.Load();
		guns1 = new List<GunClass>();
		foreach (int id in gunsPlayerTest)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		jedi.AddWeaponsToWeaponList(guns1);
		jedi.Load();
		allCharacters.Add(jedi);
		// ID 18, index 18; from here on each index equals its ID, up to index 34.
		CharacterData bender = new CharacterData
		{
			ID = 18,
			IsAnimator = true,
			Name = "Bender",
			Description = "No Description",
			PrefabPath = "Bender",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		// Inline four-ID weapon set used only by this character; the same skip-if-missing lookup
		// applies.
		int[] gun3 = new[] { 2, 8, 10, 14 };
		guns1 = new List<GunClass>();
		foreach (int id in gun3)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		bender.AddWeaponsToWeaponList(guns1);
		bender.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		bender.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		bender.Load();
		allCharacters.Add(bender);

		// ID 19 uses the two-ID array, so at most two weapons are attached.
		CharacterData dickTracey = new CharacterData
		{
			ID = 19,
			IsAnimator = true,
			Name = "DickTracey",
			Description = "No Description",
			PrefabPath = "DickTracey",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in gunsBender)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		dickTracey.AddWeaponsToWeaponList(guns1);
		dickTracey.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		dickTracey.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		dickTracey.Load();
		allCharacters.Add(dickTracey);

		// ID 20, the second and last user of the two-ID array.
		CharacterData steva = new CharacterData
		{
			ID = 20,
			IsAnimator = true,
			Name = "Steva",
			Description = "No Description",
			PrefabPath = "Steva",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in gunsBender)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		steva.AddWeaponsToWeaponList(guns1);
		steva.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		steva.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		steva.Load();
		allCharacters.Add(steva);

		// ID 21; from here to the end every character goes back to the shared guns array.
		CharacterData gadgetMan = new CharacterData
		{
			ID = 21,
			IsAnimator = true,
			Name = "GadgetMan",
			Description = "No Description",
			PrefabPath = "GadgetMan",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		gadgetMan.AddWeaponsToWeaponList(guns1);
		gadgetMan.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		gadgetMan.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		gadgetMan.Load();
		allCharacters.Add(gadgetMan);

		// ID 22, index 22; same stats, audio path and weapon set as ID 21.
		CharacterData naruto = new CharacterData
		{
			ID = 22,
			IsAnimator = true,
			Name = "Naruto",
			Description = "No Description",
			PrefabPath = "Naruto",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		naruto.AddWeaponsToWeaponList(guns1);
		naruto.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		naruto.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		naruto.Load();
		allCharacters.Add(naruto);

		// ID 23, index 23.
		CharacterData indi = new CharacterData
		{
			ID = 23,
			IsAnimator = true,
			Name = "Indi",
			Description = "No Description",
			PrefabPath = "Indi",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		indi.AddWeaponsToWeaponList(guns1);
		indi.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		indi.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		indi.Load();
		allCharacters.Add(indi);

		// IDs 24 to 28 are five blocks that differ only in ID, name and prefab path.
		CharacterData boy1 = new CharacterData
		{
			ID = 24,
			IsAnimator = true,
			Name = "Boy1",
			Description = "No Description",
			PrefabPath = "Boy1",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		boy1.AddWeaponsToWeaponList(guns1);
		boy1.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy1.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy1.Load();
		allCharacters.Add(boy1);

		CharacterData boy2 = new CharacterData
		{
			ID = 25,
			IsAnimator = true,
			Name = "Boy2",
			Description = "No Description",
			PrefabPath = "Boy2",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		boy2.AddWeaponsToWeaponList(guns1);
		boy2.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy2.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy2.Load();
		allCharacters.Add(boy2);

		CharacterData boy3 = new CharacterData
		{
			ID = 26,
			IsAnimator = true,
			Name = "Boy3",
			Description = "No Description",
			PrefabPath = "Boy3",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		boy3.AddWeaponsToWeaponList(guns1);
		boy3.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy3.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy3.Load();
		allCharacters.Add(boy3);

		CharacterData boy4 = new CharacterData
		{
			ID = 27,
			IsAnimator = true,
			Name = "Boy4",
			Description = "No Description",
			PrefabPath = "Boy4",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		boy4.AddWeaponsToWeaponList(guns1);
		boy4.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy4.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy4.Load();
		allCharacters.Add(boy4);

		CharacterData boy5 = new CharacterData
		{
			ID = 28,
			IsAnimator = true,
			Name = "Boy5",
			Description = "No Description",
			PrefabPath = "Boy5",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		boy5.AddWeaponsToWeaponList(guns1);
		boy5.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy5.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		boy5.Load();
		allCharacters.Add(boy5);

		// IDs 29 to 33 are five more blocks that differ only in ID, name and prefab path.
		CharacterData girl1 = new CharacterData
		{
			ID = 29,
			IsAnimator = true,
			Name = "Girl1",
			Description = "No Description",
			PrefabPath = "Girl1",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		girl1.AddWeaponsToWeaponList(guns1);
		girl1.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl1.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl1.Load();
		allCharacters.Add(girl1);

		CharacterData girl2 = new CharacterData
		{
			ID = 30,
			IsAnimator = true,
			Name = "Girl2",
			Description = "No Description",
			PrefabPath = "Girl2",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		girl2.AddWeaponsToWeaponList(guns1);
		girl2.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl2.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl2.Load();
		allCharacters.Add(girl2);

		CharacterData girl3 = new CharacterData
		{
			ID = 31,
			IsAnimator = true,
			Name = "Girl3",
			Description = "No Description",
			PrefabPath = "Girl3",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		girl3.AddWeaponsToWeaponList(guns1);
		girl3.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl3.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl3.Load();
		allCharacters.Add(girl3);

		CharacterData girl4 = new CharacterData
		{
			ID = 32,
			IsAnimator = true,
			Name = "Girl4",
			Description = "No Description",
			PrefabPath = "Girl4",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		girl4.AddWeaponsToWeaponList(guns1);
		girl4.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl4.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl4.Load();
		allCharacters.Add(girl4);

		CharacterData girl5 = new CharacterData
		{
			ID = 33,
			IsAnimator = true,
			Name = "Girl5",
			Description = "No Description",
			PrefabPath = "Girl5",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		girl5.AddWeaponsToWeaponList(guns1);
		girl5.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl5.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		girl5.Load();
		allCharacters.Add(girl5);

		// ID 34 at index 34 is the last character, leaving allCharacters with 35 entries.
		// AddCharacterAndGetID would therefore give the next new character ID 35.
		CharacterData rumun = new CharacterData
		{
			ID = 34,
			IsAnimator = true,
			Name = "Rumun",
			Description = "No Description",
			PrefabPath = "Rumun",
			AudioClipsPath = "Player",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20
		};
		guns1 = new List<GunClass>();
		foreach (int id in guns)
		{
			GunClass gun2 = (from gun in Helpers.DataCont.allGunsAvailable where gun.ID == id select gun).FirstOrDefault();
			if (gun2 != null)
				guns1.Add(gun2);
		}
		rumun.AddWeaponsToWeaponList(guns1);
		rumun.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		rumun.myBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
		rumun.Load();
		allCharacters.Add(rumun);
		#endregion
		// The available list reflects whatever Available value each CharacterData holds at this
		// point, because none of the blocks above sets that flag.
		SetAvailableCharacters();

    }
	/// <summary>
	/// Creates the monster entries with IDs 1 to 20 in order, sets trophy camera data on each, and
	/// ends by rebuilding allMonstersAvailable. Unlike characters, monsters get no weapons. The HP
	/// entries set BaseAttack, and most of them also set an AI behaviour.
	/// </summary>
	private void InitializeMonsters()
    {
		#region Monsters

		// ID 1, index 0. isCharacter = false matters to GetRandomAvailableMonsterForType, which
		// filters on that flag. offsetPosition holds three semicolon-separated numbers as one
		// string.
		CharacterData trex = new CharacterData
		{
			ID = 1,
			IsAnimator = true,
			Name = "Trex",
			Description = "Tyrannosaurus, also known as T-Rex, was one the largest carnivorous (meat-eating) dinosaurs. Its height measures up to 40 ft (12.3 m) and its weight up to 11.2 tons. With a 4 ft crushing jaw, scientists believe T-Rex could eat up to 500 pounds of meat in one bite. It live throughout the western North America.",
			PrefabPath = "Trex",
			AudioClipsPath = "Dino",
			Strength = 30,
			ArmorRating = 3,
			Dexterity = 15,
			Vitality = 25,
			Astral = 20,
			isCharacter = false,
			hasTrophyOffsets = true,
			cameraSize = 19.2f,
			offsetPosition = "-0.289;-38.6;235.1"

		};
		// This entry and the next six are added without a Load call.
		allMonsters.Add(trex);

		// ID 2; its cameraSize (6.6) and offsetPosition are reused exactly by IDs 5 and 6.
		CharacterData raptor = new CharacterData
		{
			ID = 2,
			IsAnimator = true,
			Name = "Raptor",
			Description = "Velociraptor was small and fast with an enlarged sickle-shaped claw on each foot, used to tackle prey. A recent discovery confirmed that this species had feathers, but just for display and added speed, not for flying. Velociraptor fossils have been found in Mongolia and northern China.",
			PrefabPath = "Raptor",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			hasTrophyOffsets = true,
			cameraSize = 6.6f,
			offsetPosition = "-0.289;-24.3;220.1"
		};
		allMonsters.Add(raptor);

		// ID 3; it has the same stats as the soldier character (35/6/9/7/6).
		CharacterData triceratops = new CharacterData
		{
			ID = 3,
			IsAnimator = true,
			Name = "Triceratops",
			Description = "Triceratops was a herbivore (plant-eating) dinosaur, lived in giant herds and was among the last dinosaurs to become extinct. Its 3 horns protected it from predators like T-Rex, which lived during the same time period and its strong jaw muscles helped it to chew tough plants.",
			PrefabPath = "Triceratops",
			AudioClipsPath = "Dino",
			Strength = 35,
			ArmorRating = 6,
			Dexterity = 9,
			Vitality = 7,
			Astral = 6,
			isCharacter = false,
			hasTrophyOffsets = true,
			cameraSize = 12.4f,
			offsetPosition = "-0.289;-29.3;225.54"
		};
		allMonsters.Add(triceratops);

		// ID 4 has the lowest stats of all monsters (10/2/5/3/2). It sets both IsAnimator = false
		// and isAnimator = true, which are two separate members.
		CharacterData deer = new CharacterData
		{
			ID = 4,
			IsAnimator = false,
			Name = "Deer",
			Description = "Deer (singular and plural) are the ruminant mammals forming the family Cervidae. The two main groups are the Cervinae, including the muntjac, the fallow deer and the chital, and the Capreolinae, including the elk, reindeer (caribou), the Western roe deer, and the Eurasian elk (moose).",

			PrefabPath = "Deer",
			AudioClipsPath = "Deer",
			Strength = 10,
			ArmorRating = 2,
			Dexterity = 5,
			Vitality = 3,
			Astral = 2,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 6.8f,
			offsetPosition = "-0.289;-26.1;225.54"
		};
		allMonsters.Add(deer);

		// ID 5 carries the same name "Guard" as character ID 5. GetMonsterDataByName("Guard") and
		// GetCharacterDataByName("Guard") therefore return different objects.
		CharacterData guard = new CharacterData
		{
			ID = 5,
			IsAnimator = false,
			Name = "Guard",
			Description = "Guards for players",
			PrefabPath = "Guard",
			AudioClipsPath = "Guard",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 6.6f,
			offsetPosition = "-0.289;-24.3;220.1"
		};
		allMonsters.Add(guard);

		// ID 6 shares the "Deer" audio path with ID 4 but uses its own prefab.
		CharacterData deerLowPoly = new CharacterData
		{
			ID = 6,
			IsAnimator = false,
			Name = "DeerLowPoly",
			Description = "Deer low poly",
			PrefabPath = "DeerLowPoly",
			AudioClipsPath = "Deer",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 6.6f,
			offsetPosition = "-0.289;-24.3;220.1"
		};
		allMonsters.Add(deerLowPoly);

		// ID 7; its offsetPosition string is reused by most of the HP entries that follow.
		CharacterData bearLowPoly = new CharacterData
		{
			ID = 7,
			IsAnimator = false,
			Name = "BearLowPoly",
			Description = "Bears are carnivoran mammals of the family Ursidae. They are classified as caniforms, or doglike carnivorans. Although only eight species of bears are extant, they are widespread, appearing in a wide variety of habitats throughout the Northern Hemisphere and partially in the Southern Hemisphere. Bears are found on the continents of North America, South America, Europe, and Asia. Common characteristics of modern bears include large bodies with stocky legs, long snouts, small rounded ears, shaggy hair, plantigrade paws with five nonretractile claws, and short tails.",
			PrefabPath = "BearLowPoly",
			AudioClipsPath = "Bear",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 8.8f,
			offsetPosition = "-1.11;-28.94;220.1"
		};
		allMonsters.Add(bearLowPoly);

		// ID 8 opens the HP group: every entry from here to ID 20 sets BaseAttack and cameraSize
		// 20.5. This one pairs Vitality 58, the highest of any monster, with BaseAttack 50.
		CharacterData triceratopsHp = new CharacterData
		{
			ID = 8,
			IsAnimator = false,
			Name = "TriceratopsHP",
			Description = "Triceratops was a herbivore (plant-eating) dinosaur, lived in giant herds and was among the last dinosaurs to become extinct. Its 3 horns protected it from predators like T-Rex, which lived during the same time period and its strong jaw muscles helped it to chew tough plants.",
			PrefabPath = "TriceratopsHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 58,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "0;-26;220.1",
			BaseAttack = 50,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		// From here on, Load is called before the entry is added, except on IDs 17 and 18.
		triceratopsHp.Load();
		allMonsters.Add(triceratopsHp);

		// ID 9 pairs BaseAttack 200, tied with ID 19 for the highest, with Vitality 45, and uses
		// the Rex behaviour.
		CharacterData trexHp = new CharacterData
		{
			ID = 9,
			IsAnimator = false,
			Name = "TrexHP",
			Description = "Tyrannosaurus, also known as T-Rex, was one the largest carnivorous (meat-eating) dinosaurs. Its height measures up to 40 ft (12.3 m) and its weight up to 11.2 tons. With a 4 ft crushing jaw, scientists believe T-Rex could eat up to 500 pounds of meat in one bite. It live throughout the western North America.",
			PrefabPath = "TrexHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 45,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "0;-32.6;234.8",
			BaseAttack = 200,
			mySurvivalBehaviour = MyAiBehaviour.Rex,
			myBehaviour = MyAiBehaviour.Rex
		};
		trexHp.Load();
		allMonsters.Add(trexHp);

		// ID 10: low Vitality (8), BaseAttack 20, Raptor behaviour.
		CharacterData raptorHp = new CharacterData
		{
			ID = 10,
			IsAnimator = false,
			Name = "RaptorHP",
			Description = "Velociraptor was small and fast with an enlarged sickle-shaped claw on each foot, used to tackle prey. A recent discovery confirmed that this species had feathers, but just for display and added speed, not for flying. Velociraptor fossils have been found in Mongolia and northern China.",
			PrefabPath = "RaptorHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 8,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 20,
			mySurvivalBehaviour = MyAiBehaviour.Raptor,
			myBehaviour = MyAiBehaviour.Raptor
		};
		raptorHp.Load();
		allMonsters.Add(raptorHp);

		// ID 11 uses the Triceratops behaviour, so more than one monster shares a behaviour value.
		CharacterData ankylosaurusHp = new CharacterData
		{
			ID = 11,
			IsAnimator = false,
			Name = "AnkylosaurusHP",
			Description = "Ankylosaurus is a genus of armored dinosaur. The genus name means fused lizard and the specific name means great belly. The largest known ankylosaurid, Ankylosaurus is estimated to have been between 6.25 and 8 m (20.5 and 26.2 feet) long, 1.7 m (5.6 feet) tall, and weighed about 4.8–8 tonnes (11,000–18,000 lb)",
			PrefabPath = "AnkylosaurusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 20,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 40,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		ankylosaurusHp.Load();
		allMonsters.Add(ankylosaurusHp);

		// ID 12 has a placeholder-style description and BaseAttack 10.
		CharacterData brachiosaurusHp = new CharacterData
		{
			ID = 12,
			IsAnimator = false,
			Name = "BrachiosaurusHP",
			Description = "Brachiosaurus are carnivoran ...",
			PrefabPath = "BrachiosaurusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 10,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		brachiosaurusHp.Load();
		allMonsters.Add(brachiosaurusHp);

		// ID 13: Vitality 1, BaseAttack 10, Raptor behaviour.
		CharacterData compsognathusHp = new CharacterData
		{
			ID = 13,
			IsAnimator = false,
			Name = "CompsognathusHP",
			Description = "Members of its single speciesCompsognathus longipes could grow to the size of a turkey. They lived about 150 million years ago,  These animals have appeared in the movies The Lost World: Jurassic Park and Jurassic Park III. ",
			PrefabPath = "CompsognathusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 1,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 10,
			mySurvivalBehaviour = MyAiBehaviour.Raptor,
			myBehaviour = MyAiBehaviour.Raptor
		};
		compsognathusHp.Load();
		allMonsters.Add(compsognathusHp);

		// ID 14 is the only HP entry with its own offsetPosition besides IDs 8 and 9.
		CharacterData dilophosaurusHp = new CharacterData
		{
			ID = 14,
			IsAnimator = false,
			Name = "DilophosaurusHP",
			Description = "Dilophosaurus was one of the largest carnivorous dinosaurs of the Early Jurassic Period. Dilophosaurus gets its name from the two thin crests of bone on the top of its head. Name meaning Double - crested Lizard",
			PrefabPath = "DilophosaurusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 1,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-0.2419128;-20.52;206.82",
			BaseAttack = 40,
			mySurvivalBehaviour = MyAiBehaviour.Raptor,
			myBehaviour = MyAiBehaviour.Raptor
		};
		dilophosaurusHp.Load();
		allMonsters.Add(dilophosaurusHp);

		// ID 15: Vitality 8, BaseAttack 30, Triceratops behaviour.
		CharacterData dimetrodonHp = new CharacterData
		{
			ID = 15,
			IsAnimator = false,
			Name = "DimetrodonHP",
			Description = "Dimetrodon meaning two measures of teeth Dimetrodon was probably one of the apex predators of the Cisuralian ecosystems, feeding on fish and tetrapods, including reptiles and amphibians.",
			PrefabPath = "DimetrodonHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 8,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 30,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		dimetrodonHp.Load();
		allMonsters.Add(dimetrodonHp);

		// ID 16: Vitality 1, BaseAttack 30, Raptor behaviour.
		CharacterData oviraptorHp = new CharacterData
		{
			ID = 16,
			IsAnimator = false,
			Name = "OviraptorHP",
			Description = "Its name is Latinfor 'egg taker' or egg seizer, referring to the fact that the first fossil specimen was discovered atop a pile of what were thought to be Protoceratops eggs, Oviraptor is a genus of small Mongolian theropod dinosaurs, first discovered by technician George Olsen.",
			PrefabPath = "OviraptorHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 1,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 30,
			mySurvivalBehaviour = MyAiBehaviour.Raptor,
			myBehaviour = MyAiBehaviour.Raptor
		};
		oviraptorHp.Load();
		allMonsters.Add(oviraptorHp);

		// ID 17 sets its behaviours in the initializer and is added without a Load call.
		CharacterData parasaurolophusHp = new CharacterData
		{
			ID = 17,
			IsAnimator = false,
			Name = "ParasaurolophusHP",
			Description = "Parasaurolophus lived in what is now North America during the Late Cretaceous Period, about 70.5–66.5 million years ago. This genus is known for its large, elaborate cranial crest, which at its largest forms a long curved tube projecting upwards and back from the skull.",
			PrefabPath = "ParasaurolophusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 45,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 50,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		allMonsters.Add(parasaurolophusHp);

		// ID 18 is the only HP entry that sets no behaviour fields, so both keep whatever
		// CharacterData defaults them to. It is also added without Load.
		CharacterData pteranodonHp = new CharacterData
		{
			ID = 18,
			IsAnimator = false,
			Name = "PteranodonHP",
			Description = "Pteranodon are carnivoran ...",
			PrefabPath = "PteranodonHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 30,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 40
		};
		allMonsters.Add(pteranodonHp);

		// ID 19 matches ID 9's BaseAttack of 200 and Rex behaviour, with Vitality 39.
		CharacterData spinosaurusHp = new CharacterData
		{
			ID = 19,
			IsAnimator = false,
			Name = "SpinosaurusHP",
			Description = "Spinosaurus was among the largest of all known carnivorous dinosaurs, nearly as large or even larger than Tyrannosaurus, Giganotosaurus and Carcharodontosaurus.  it was between 12.6–18 metres (41–59 ft) in length and 7 to 20.9 tonnes",
			PrefabPath = "SpinosaurusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 39,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 200,
			mySurvivalBehaviour = MyAiBehaviour.Rex,
			myBehaviour = MyAiBehaviour.Rex
		};
		spinosaurusHp.Load();
		allMonsters.Add(spinosaurusHp);

		// ID 20 is the last monster: Vitality 20, BaseAttack 50, Triceratops behaviour.
		CharacterData stegosaurusHp = new CharacterData
		{
			ID = 20,
			IsAnimator = false,
			Name = "StegosaurusHP",
			Description = "These were large, heavily built, herbivorous quadrupeds with rounded backs, short fore limbs, long hind limbs, and tails held high in the air. Due to their distinctive combination of broad, upright plates and tail tipped with spikes, Stegosaurus is one of the most recognizable kinds of dinosaur.",
			PrefabPath = "StegosaurusHP",
			AudioClipsPath = "Dino",
			Strength = 32,
			ArmorRating = 4,
			Dexterity = 11,
			Vitality = 20,
			Astral = 23,
			isCharacter = false,
			isAnimator = true,
			hasTrophyOffsets = true,
			cameraSize = 20.5f,
			offsetPosition = "-1.11;-28.94;220.1",
			BaseAttack = 50,
			mySurvivalBehaviour = MyAiBehaviour.Triceratops,
			myBehaviour = MyAiBehaviour.Triceratops
		};
		stegosaurusHp.Load();
		allMonsters.Add(stegosaurusHp);

		#endregion


		// Rebuilt here so the lookups that read allMonstersAvailable see the entries just added,
		// filtered by their Available flag.
		SetAvailableMonsters();
    }

	#region Collections
	/// <summary>
	/// Clears the available list and refills it with every allCharacters entry whose Available flag
	/// is true, keeping master-list order. Call it after changing Available flags, because the
	/// lookups that read the available list do not check the flag themselves.
	/// </summary>
	public void SetAvailableCharacters()
	{
		// Clearing first keeps an entry from being listed twice when this method runs more than
		// once.
		allCharactersAvailable.Clear();
		foreach (CharacterData character in allCharacters)
		{
			if (character.Available)
			{
				allCharactersAvailable.Add(character);
			}
		}
	}
	/// <summary>
	/// Monster counterpart of SetAvailableCharacters, following the same clear-then-filter steps
	/// over allMonsters.
	/// </summary>
	public void SetAvailableMonsters()
	{
		allMonstersAvailable.Clear();
		foreach (CharacterData monster in allMonsters)
		{
			if (monster.Available)
			{
				allMonstersAvailable.Add(monster);
			}
		}
	}
	/// <summary>
	/// Replaces, by ID, the stored entry in both character lists with the given object, so later
	/// lookups return the passed instance. Nothing is added when an ID is absent: an ID found in
	/// only one list is replaced in that list alone.
	/// </summary>
	public void CopyCharDataFromAvailable(CharacterData charData)
	{
		// FindIndex returns the first match, or -1 when there is none; only the first entry with a
		// duplicated ID would be replaced.
		int index = allCharacters.FindIndex(g => g.ID == charData.ID);
		if (index >= 0)
			allCharacters[index] = charData;
		// The available list is searched separately, because an entry's position there usually
		// differs from its position in allCharacters.
		int availableIndex = allCharactersAvailable.FindIndex(g => g.ID == charData.ID);
		if (availableIndex >= 0)
			allCharactersAvailable[availableIndex] = charData;
	}
	/// <summary>
	/// Same replace-by-ID step as CopyCharDataFromAvailable, applied to allMonsters and
	/// allMonstersAvailable.
	/// </summary>
	public void CopyMonsterDataFromAvailable(CharacterData monsterData)
	{
		int index = allMonsters.FindIndex(g => g.ID == monsterData.ID);
		if (index >= 0)
			allMonsters[index] = monsterData;
		int availableIndex = allMonstersAvailable.FindIndex(g => g.ID == monsterData.ID);
		if (availableIndex >= 0)
			allMonstersAvailable[availableIndex] = monsterData;
	}
	/// <summary>
	/// Searches only available characters; returns null when the ID is missing or the character is
	/// not in the available list.
	/// </summary>
	public CharacterData GetCharDataById(int id)
	{
		return allCharactersAvailable.FirstOrDefault(g => g.ID == id);
	}
    /// <summary>
    /// Searches the master list, so it also finds characters that are not marked available; returns
    /// null when no ID matches.
    /// </summary>
    public CharacterData GetFromAllCharDataById(int id)
    {
		return allCharacters.FirstOrDefault(g => g.ID == id);
	}
	/// <summary>
	/// Searches only available monsters by ID; returns null when none matches.
	/// </summary>
	public CharacterData GetMonsterForID(int id)
	{
		return allMonstersAvailable.FirstOrDefault(g => g.ID == id);
	}
	/// <summary>
	/// Matches on the exact, case-sensitive Name among available monsters; the first match wins,
	/// and the result is null if there is none.
	/// </summary>
	public CharacterData GetMonsterDataByName(string name)
	{
		CharacterData monster = allMonstersAvailable.FirstOrDefault(g => g.Name == name);
		return monster;
	}
	/// <summary>
	/// Exact, case-sensitive name match among available characters; returns null when none matches.
	/// </summary>
	public CharacterData GetCharacterDataByName(string name)
	{
		return allCharactersAvailable.FirstOrDefault(g => g.Name == name);
	}
	/// <summary>
	/// Requires a non-empty available list; on an empty list the indexer throws instead of
	/// returning null.
	/// </summary>
	public CharacterData GetFirstCharacter()
    {
		return allCharactersAvailable[0];
    }
	/// <summary>
	/// Converts an index in the available list into that entry's ID. After SetOnlyPlayer(7),
	/// position 0 gives 14.
	/// </summary>
	public int GetCharacterForPositionInAvailableList(int posInList)
	{
		CharacterData character = null;
		// An index outside 0 to Count-1 throws here, so the -1 below is reached only when the
		// stored entry itself is null.
		character = allCharactersAvailable[posInList];
		if (character != null)
			return character.ID;

		return -1;
	}
	/// <summary>
	/// Appends the entry as given, keeping its ID and Available flag unchanged. The available list
	/// is not rebuilt, so the new entry is missing from available lookups until
	/// SetAvailableCharacters runs.
	/// </summary>
	public void AddCharacter(CharacterData newCharacterData)
	{
		allCharacters.Add(newCharacterData);
	}
	/// <summary>
	/// Assigns the next ID from the current list size, marks the entry unavailable, appends it, and
	/// returns the ID. With the 35 built-in characters the new entry gets ID 35, and the next call
	/// gives 36.
	/// </summary>
	public int AddCharacterAndGetID(CharacterData newCharacterData)
	{
		// The ID is set before Add, because Count grows by one once the entry is appended.
		newCharacterData.ID = allCharacters.Count;
		newCharacterData.Available = false;
		allCharacters.Add(newCharacterData);
		return newCharacterData.ID;
	}
	/// <summary>
	/// Returns the Ability component of a character looked up in allCharacters by ID, caching it on
	/// the CharacterData so the prefab is loaded from Resources only the first time. Returns null
	/// when no character has that ID.
	/// </summary>
	public Ability GetAbility(int charID)
	{
		Ability returnAbility = null;
		CharacterData character = allCharacters.FirstOrDefault(g => g.ID == charID);
		if (character != null)
		{
			// Once Abilities is set, the cached component is returned without touching Resources.
			if (character.Abilities == null)
			{
				// Prefab path is "Characters/InGame/" plus PrefabPath; for the character with ID 2
				// that is "Characters/InGame/Soldier".
				GameObject obj = (GameObject)Resources.Load("Characters/InGame/" + character.PrefabPath, typeof(GameObject));
				// The component found on the loaded prefab asset is stored, and is returned for
				// every later call with this ID.
				character.Abilities = obj.GetComponent<Ability>();
				returnAbility = character.Abilities;
			}
			else
			{
				returnAbility = character.Abilities;
			}
		}
		return returnAbility;
	}
	/// <summary>
	/// Collects available monsters whose isCharacter flag equals the argument and picks one at
	/// random. At least one monster must match: with no matches, Random.Range(0, 0) returns 0 and
	/// indexing the empty list throws.
	/// </summary>
	public CharacterData GetRandomAvailableMonsterForType(bool ischaracter)
	{
		List<CharacterData> availableMonsters = new List<CharacterData>();
		for (int i = 0; i < allMonstersAvailable.Count; i++)
		{
			if (allMonstersAvailable[i].isCharacter == ischaracter)
			{
				availableMonsters.Add(allMonstersAvailable[i]);
			}
		}
		// The integer overload of Random.Range excludes its upper bound, so with 3 matches the
		// index is 0, 1 or 2, and each is equally likely.
		return availableMonsters[Random.Range(0, availableMonsters.Count)];
	}
	/// <summary>
	/// Returns the index in allCharactersAvailable of the character with this ID, or -1 when it is
	/// not available. With all characters available, ID 10 gives 17 and ID 14 gives 7.
	/// </summary>
	public int GetPositionInAvailableForId(int skinId)
	{
		// FirstOrDefault yields null for an unknown ID, and IndexOf(null) then returns -1,
		// provided the list holds no null entry.
		return allCharactersAvailable.IndexOf(allCharactersAvailable.FirstOrDefault(g => g.ID == skinId));
	}
	#endregion
}
