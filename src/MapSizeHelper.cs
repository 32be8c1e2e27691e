using UnityEngine;

/// <summary>
/// Each game map needs divisions in grid-like structure.
/// This structure of grid is created by MapSizeHelper class.
/// </summary>
public class MapSizeHelper
{
    public readonly float cellSizeX, cellSizeZ;
    public readonly string sizeName;
    public readonly Vector2 size;
    public readonly int rows, columns;

    public MapSizeHelper(string sizeName, Vector2 size, int rows, int columns)
    {
        this.sizeName = sizeName;
        this.size = size;
        this.rows = rows;
        this.columns = columns;
        // Width is split by rows and depth by columns, e.g. a 100 x 60 map with 4 rows and 3
        // columns gives cells of 25 x 20.
        cellSizeX = size.x / (float)rows;
        cellSizeZ = size.y / (float)columns;
    }
}
