/*
 * Tracks which collectable IDs of one group are still missing, and reports whether a member is no
 * longer missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UniqueGroupTracker
{
	public int groupID;
	public List<int> totalCollectables;
	public List<int> missingToCollect;

	public void Collect(int id)
	{
		int m_index = -1;
		for (int i = 0; i < missingToCollect.Count; i++)
		{
			if (missingToCollect[i] == id)
			{
				m_index = i;
				break;
			}
		}

		if (m_index != -1)
		{
			// Only the first match is removed; an unknown ID changes nothing.
			missingToCollect.RemoveAt(m_index);
		}
	}

	public bool CheckIfCollected(int id)
	{
		// With total {1,2,3} and missing {2}: id 1 gives true, id 2 gives false, and id 5 gives
		// false with an error log.
		bool found = false;
		for (int i = 0; i < totalCollectables.Count; i++)
		{
			if (totalCollectables[i] == id)
			{
				found = true;

				bool check = false;
				for (int j = 0; j < missingToCollect.Count; j++)
				{
					if (missingToCollect[j] == id)
					{
						check = true;
						return false;
				}

				}

				if (!check)
				{
					Debug.Log("Item already collected!");
					return true;
				}
				break;
			}
		}

		if (!found)
		{
			Debug.LogError("Item doesn't exist in the current group, Recheck your logic!!!");
		}
		return false;
	}
}
