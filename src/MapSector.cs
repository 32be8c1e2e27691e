using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each map needs to be divided into smaller "cells". These cells are called sectors,
/// and each sector needs to calculate it's own cost (both polygogn and memory budgets are calculated).
/// </summary>
[System.Serializable]
public class MapSector
{
    // This is the most used list in the entire level editor.
    // It contains all objects that are placed in this sector at any given time.
    private List<PlaceableObjectHelper> allObjectsInSector;

    public float minX, minZ, maxX, maxZ;

    // Runtime only

    // Grid position of this sector.
    private KeyValuePair<int, int> gridPos;

    // Triangles budget
    private int totalTriangles;
    private int trianglesLimit = 7000;
          
    public MapSector()
    {
        allObjectsInSector = new List<PlaceableObjectHelper>();
    }

    public MapSector(Vector2 minRange, Vector2 maxRange, int gX, int gY)
    {
        allObjectsInSector = new List<PlaceableObjectHelper>();

        minX = minRange.x;
        minZ = minRange.y;
        maxX = maxRange.x;
        maxZ = maxRange.y;

        gridPos = new KeyValuePair<int, int>(gX,gY);
    }

    public void AddToSector(PlaceableObjectHelper poh)
    {
        allObjectsInSector.Add(poh);
        totalTriangles += poh.trisCount;

        Debug.Log("Adding " + poh.objName + ". Total tris count: " + totalTriangles);

        // Share of the budget already used, e.g. 1750 of 7000 triangles is 25%, leaving 75%; past
        // the limit the value goes negative.
        float triPercent = ((float)totalTriangles / (float)trianglesLimit) * 100f;
        float result = 100f - triPercent;

        GameLevelEditor.StartNotification(Mathf.Floor(result) + "% triangles left on this sector.", true);
        GameLevelEditor.CallPlaySoundEffect("object_place");
    }

    /// <summary>
    /// Objects restored from a save are listed without touching the triangle total, notification or
    /// sound, so the total starts at zero after loading.
    /// </summary>
    public void AddFromLoad(PlaceableObjectHelper poh)
    {
        allObjectsInSector.Add(poh);
    }

    public void RemoveFromSector(PlaceableObjectHelper poh)
    {
        // Subtracts even when the object was not in the list, so the total can drift or go below
        // zero.
        totalTriangles -= poh.trisCount;
        Debug.Log("Removing " + poh.objName + ". Total tris count: " + totalTriangles);
        allObjectsInSector.Remove(poh);      
    }

    /// <summary>
    /// Used to determine if currently active prefab will fit in this sector.
    /// </summary>
    /// <param name="triangles"></param>
    /// <returns></returns>
    public bool HaveEnoughTriangles(int triangles)
    {
        // A prefab that lands exactly on the limit still fits.
        return totalTriangles + triangles <= trianglesLimit;
    }

    public bool ContainsPosition(Vector3 pos)
    {
        // Lower bounds are exclusive and upper bounds inclusive, so a point on a shared edge
        // belongs to only one of the two neighbouring sectors.
        if (pos.x <= maxX && pos.x > minX
                    &&
            pos.z <= maxZ && pos.z > minZ)
        {
            return true;
        }
        else
            return false;
    }

    public void ClearSectorReferences()
    {
        // Drops the object list but keeps the triangle total.
        allObjectsInSector = new List<PlaceableObjectHelper>();
    }
  
    public KeyValuePair<int,int> GetGridPos()
    {
        return gridPos;
    }
}
