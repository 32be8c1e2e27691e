using UnityEngine;

// This structure is used to serialize pictures.
[System.Serializable]
public class PictureSerializer
{
    public int width;
    public int height;
    /// <summary>
    /// Raw pixel bytes are stored alongside width and height.
    /// </summary>
    public byte[] allPixels;

    public PictureSerializer(int width, int height, byte[] allPixels)
    {
        this.width = width;
        this.height = height;
        this.allPixels = allPixels;
    }
}
