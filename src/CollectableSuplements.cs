/*
 * Serializable data record for a collectable item: id, name, a chance value, a prefab path, an
 * unlocked flag and two icon paths. Public fields and matching pass-through properties give two
 * ways to read and write the same values, while the icon paths are reachable only through their
 * fields.
 */
using UnityEngine;

[System.Serializable]
public class CollectableSuplements
{
	public int id;
	public string name;
	public float chance;
	public bool unLocked;
	public string prefabPath;
	public string iconPathUnlocked;
	public string iconPathLocked;

	/// <summary>
	/// Parameterless constructor leaves every field at its type's default value.
	/// </summary>
	public CollectableSuplements ()
	{
	}

	public CollectableSuplements (int id, string name, float chance, string prefabPath, bool locked, string iconUnlocked, string iconLocked)
	{
		this.id = id;
		this.name = name;
		this.chance = chance;
		this.prefabPath = prefabPath;
		this.unLocked = locked;
		this.iconPathUnlocked = iconUnlocked;
		this.iconPathLocked = iconLocked;
	}

	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}

	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}

	public float Chance {
		get {
			return this.chance;
		}
		set {
			this.chance = value;
		}
	}

	public string PrefabPath {
		get {
			return this.prefabPath;
		}
		set {
			this.prefabPath = value;
		}
	}

	public bool UnLocked {
		get {
			return this.unLocked;
		}
		set {
			this.unLocked = value;
		}
	}
}
