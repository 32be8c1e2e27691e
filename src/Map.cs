/*
 * Serializable record for one playable map: price, name, description, texture and audio paths,
 * four achievement icon paths, a secret-spot count, and size and environment enums. The
 * constructor fills every field from its arguments except unlocked, which it always sets to true.
 * Each property reads and writes its backing field directly, so setting either the field or the
 * property changes the same value. The fields stay public so Unity's serializer stores them.
 */
using UnityEngine;

[System.Serializable]
public class Map
{
	public int id;
	public int price;
	public bool unlocked;
    public string mapName;
	public string texturePath;
	public int secretSpots;
	public string mapDescription;
    public string pathToIconPlayAchivment;
    public string pathToIconRevealedAchivment;
    public string pathToIconSecretAchivment;
    public string pathToIconWinAchivment;
    public mapSize size;
    public mapEnvironment environment;
    public string audioPath;

    /// <summary>
    /// Parameter order differs from field order: the four icon paths come before tsecretSpots and
    /// taudioPath, and mapDescription is last. Callers must match this order positionally.
    /// </summary>
    public Map(int mapID, int mapPrice, string nameOfMap, string mapTexture, string tpathToIconPlayAchivment,
        string tpathToIconRevealedAchivment, string tpathToIconSecretAchivment, string tpathToIconWinAchivment, int tsecretSpots, string taudioPath,
        mapSize mapSize, mapEnvironment mapEnvironment, string mapDescription)
	{
		id = mapID;
		price = mapPrice;
		mapName = nameOfMap;
		texturePath = mapTexture;
        pathToIconPlayAchivment = tpathToIconPlayAchivment;
        pathToIconRevealedAchivment = tpathToIconRevealedAchivment;
        pathToIconSecretAchivment = tpathToIconSecretAchivment;
        pathToIconWinAchivment = tpathToIconWinAchivment;
		secretSpots = tsecretSpots;
        audioPath = taudioPath;
        size = mapSize;
        environment = mapEnvironment;
		// Unlocked has no constructor parameter, so any lock state must be set afterwards through
		// Unlocked.
		unlocked = true;
		// this. is required because the parameter has the same name as the field.
		this.mapDescription = mapDescription;
    }

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public int Price
    {
        get { return price; }
        set { price = value; }
    }

    public bool Unlocked
    {
        get { return unlocked; }
        set { unlocked = value; }
    }

    /// <summary>
    /// Name is backed by mapName and PathToAudio by audioPath; mapDescription has no property.
    /// </summary>
    public string Name
    {
        get { return mapName; }
        set { mapName = value; }
    }

    public string TexturePath
    {
        get { return texturePath; }
        set { texturePath = value; }
    }

    public int SecretSpots
    {
        get { return secretSpots; }
        set { secretSpots = value; }
    }

    public string PathToIconPlayAchivment
    {
        get { return pathToIconPlayAchivment; }
        set { pathToIconPlayAchivment = value; }
    }
    public string PathToIconRevealedAchivment
    {
        get { return pathToIconRevealedAchivment; }
        set { pathToIconRevealedAchivment = value; }
    }
    public string PathToIconSecretAchivment
    {
        get { return pathToIconSecretAchivment; }
        set { pathToIconSecretAchivment = value; }
    }
    public string PathToIconWinAchivment
    {
        get { return pathToIconWinAchivment; }
        set { pathToIconWinAchivment = value; }
    }
    public string PathToAudio
    {
        get { return audioPath; }
        set { audioPath = value; }
    }
    public mapSize Size
    {
        get { return size; }
        set { size = value; }
    }
    public mapEnvironment Environment
    {
        get { return environment; }
        set { environment = value; }
    }
}
