using System;
using UnityEngine;

/// <summary>
/// Serializable so skin lists can be saved with the rest of the game data.
/// </summary>
[System.Serializable]
public class OneSkin
{
	public int id;
	public int price;
	/// <summary>
	/// Unlocking by level and by price are both held here; unlocked records the current state.
	/// </summary>
	public int availableAt; //level at which is skin unlocked
	public string path; //prefab of the skin
	public string pathToIcon;
	public bool unlocked;

	public OneSkin(int tId, int tPrice, int tAvailableAt, string tPath, string tIcon, bool unlocked)
	{
		id = tId;
		price = tPrice;
		availableAt = tAvailableAt;
		path = tPath;
		pathToIcon = tIcon;
		this.unlocked = unlocked;
	}
}
