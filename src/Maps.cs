/*
 * Serializable list of maps with an id. FindAndReplace finds the first map with a matching ID and
 * copies only the new name and texture path onto it; an unknown ID changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Maps
{
    [SerializeField]
    private int id;
	public List<Map> mapsForGame = new List<Map>();

	public Maps()
	{
    }

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public List<Map> MapsForGame
    {
        get { return mapsForGame; }
        set { mapsForGame = value; }
    }

    public void FindAndReplace(int editedMapID, Map newMapData)
	{
		Map map = mapsForGame.FirstOrDefault (g => g.ID == editedMapID);
		if(map!=null)
		{
			map.Name = newMapData.Name;
			map.TexturePath = newMapData.TexturePath;
		}
	}
}
