using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Shared state and small tools used all over the game: the loaded data assets, the local player
/// and its camera, object pools, BinaryFormatter save strings, time strings and colours.
/// </summary>
public static class Helpers
{
    #region Shared data and objects
    /// <summary>
    /// The game's data asset. The first scene script that finds it unset loads it with
    /// Resources.Load("dataContainer") and stores it here, so every scene shares one instance.
    /// </summary>
    public static DataContainer DataCont { get; set; }

    /// <summary>
    /// The characters asset (Resources "charactersData"), set the same way as DataCont.
    /// </summary>
    public static Characters CharactersData { get; set; }

    /// <summary>
    /// NetworkView id (as text) of the local player's shooter, set when the shooter is created.
    /// </summary>
    public static string NetViewID = string.Empty;

    private static GameObject shooter;
    private static GameObject mainCameraGO;
    private static Camera mainCamera;

    /// <summary>The local player's shooter (or the level-editor builder).</summary>
    public static GameObject GetShooter()
    {
        return shooter;
    }

    public static void SetShooter(GameObject newShooter)
    {
        shooter = newShooter;
    }

    /// <summary>The GameObject of the camera the local player looks through.</summary>
    public static GameObject GetMainCameraGO()
    {
        return mainCameraGO;
    }

    public static void SetMainCameraGO(GameObject cameraGO)
    {
        mainCameraGO = cameraGO;
    }

    public static Camera GetMainCamera()
    {
        return mainCamera;
    }

    public static void SetMainCamera(Camera camera)
    {
        mainCamera = camera;
    }
    #endregion

    #region Pools
    /// <summary>
    /// Adds count inactive instances of prefab under parent to the pool, creating the list if it is
    /// null. A null parent leaves the instances at the scene root.
    /// </summary>
    public static void Pool(GameObject prefab, Transform parent, ref List<GameObject> pool, int count)
    {
        if (pool == null)
        {
            pool = new List<GameObject>();
        }
        if (prefab == null)
        {
            Debug.LogError("Helpers.Pool: the prefab is null, nothing pooled.");
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject go = CreatePooled(prefab, parent);
            go.SetActive(false);
            pool.Add(go);
        }
    }

    /// <summary>
    /// Returns the first inactive object of the pool, activated. When all are in use a new instance
    /// of prefab is made under parent and added to the pool. Destroyed entries are dropped.
    /// </summary>
    public static GameObject GetFromPool(GameObject prefab, Transform parent, ref List<GameObject> pool)
    {
        if (pool == null)
        {
            pool = new List<GameObject>();
        }
        pool.RemoveAll(item => item == null);

        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeSelf)
            {
                pool[i].SetActive(true);
                return pool[i];
            }
        }

        if (prefab == null)
        {
            Debug.LogError("Helpers.GetFromPool: no free object and the prefab is null.");
            return null;
        }
        GameObject go = CreatePooled(prefab, parent);
        go.SetActive(true);
        pool.Add(go);
        return go;
    }

    /// <summary>
    /// Deactivates every object of the pool so that GetFromPool hands them out again from the first.
    /// </summary>
    public static void ClearPool(List<GameObject> pool)
    {
        if (pool == null)
        {
            return;
        }
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] != null)
            {
                pool[i].SetActive(false);
            }
        }
    }

    private static GameObject CreatePooled(GameObject prefab, Transform parent)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }
    #endregion

    #region Objects
    /// <summary>
    /// Destroys every child of parent: at once when immediate is true, otherwise at the end of the
    /// frame (Object.Destroy).
    /// </summary>
    public static void DestroyAllChildrenFromTransform(Transform parent, bool immediate)
    {
        if (parent == null)
        {
            return;
        }
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < parent.childCount; i++)
        {
            children.Add(parent.GetChild(i).gameObject);
        }
        foreach (GameObject child in children)
        {
            if (immediate)
            {
                UnityEngine.Object.DestroyImmediate(child);
            }
            else
            {
                UnityEngine.Object.Destroy(child);
            }
        }
    }

    /// <summary>
    /// Sets the active state of a transform's game object (panels held as transforms).
    /// </summary>
    public static void SetActive(this Transform transform, bool active)
    {
        transform.gameObject.SetActive(active);
    }

    /// <summary>
    /// Sets the active state of every given object; null entries are skipped.
    /// </summary>
    public static void SetActive(bool active, params GameObject[] objects)
    {
        if (objects == null)
        {
            return;
        }
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Random integer from min (inclusive) to max (exclusive), as UnityEngine.Random.Range(int, int).
    /// </summary>
    public static int RandomNumber(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// Colour from "RRGGBB" or "RRGGBBAA" (an optional leading '#' is ignored); alpha defaults to
    /// opaque. Text that is not hexadecimal gives white.
    /// </summary>
    public static Color GetColorFromHex(string hex)
    {
        if (string.IsNullOrEmpty(hex))
        {
            return Color.white;
        }
        hex = hex.Trim().TrimStart('#');
        if (hex.Length != 6 && hex.Length != 8)
        {
            Debug.LogError("Helpers.GetColorFromHex: not a colour: " + hex);
            return Color.white;
        }
        byte[] parts = new byte[4] { 0, 0, 0, 255 };
        for (int i = 0; i < hex.Length / 2; i++)
        {
            if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out parts[i]))
            {
                Debug.LogError("Helpers.GetColorFromHex: not a colour: " + hex);
                return Color.white;
            }
        }
        return new Color(parts[0] / 255f, parts[1] / 255f, parts[2] / 255f, parts[3] / 255f);
    }
    #endregion

    #region Grenades
    // The grenade stock (loaded plus reserve) is kept per grenade kind in PlayerPrefs, so it
    // survives switching weapons and matches. Without a stored value the stock of the player's gun
    // of that name is used (0 when the player has none).
    private const string FragGrenadeKey = "FragGrenade";
    private const string SmokeGrenadeKey = "SmokeGrenade";
    private const string FlashbangKey = "Flashbang";

    public static int GetFragGrenade()
    {
        return GetGrenades(FragGrenadeKey, "Frag_Grenade");
    }

    public static void SetFragGrenade(int count)
    {
        PlayerPrefs.SetInt(FragGrenadeKey, count);
    }

    public static int GetSmokeGrenade()
    {
        return GetGrenades(SmokeGrenadeKey, "SmokeGrenade");
    }

    public static void SetSmokeGrenade(int count)
    {
        PlayerPrefs.SetInt(SmokeGrenadeKey, count);
    }

    public static int GetFlashbang()
    {
        return GetGrenades(FlashbangKey, "Flashbang");
    }

    public static void SetFlashbang(int count)
    {
        PlayerPrefs.SetInt(FlashbangKey, count);
    }

    private static int GetGrenades(string key, string gunName)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        if (GunDefinition.allMyGuns != null)
        {
            foreach (GunClass gun in GunDefinition.allMyGuns)
            {
                if (gun != null && gun.Name == gunName)
                {
                    return gun.BulletsInClip + gun.BulletsMaxDefault;
                }
            }
        }
        return 0;
    }
    #endregion

    #region Save strings (BinaryFormatter)
    /// <summary>
    /// BinaryFormatter output of data as a Base64 string, the form the game keeps in PlayerPrefs and
    /// in Resources text assets.
    /// </summary>
    public static string SerializeBinaryDataToString<T>(T data)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, data);
            return Convert.ToBase64String(stream.ToArray());
        }
    }

    /// <summary>
    /// Reverse of SerializeBinaryDataToString. Null or empty text gives default(T). Text that comes
    /// from a server is read with a binder that admits only the types it may hold.
    /// </summary>
    public static T DeserializeBinaryDataFromString<T>(string data, SerializationBinder binder = null)
    {
        if (string.IsNullOrEmpty(data) || data.Trim().Length == 0)
        {
            return default(T);
        }
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = binder;
        using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data.Trim())))
        {
            return (T)formatter.Deserialize(stream);
        }
    }

    /// <summary>
    /// Stores SerializeBinaryDataToString(data) in PlayerPrefs under key.
    /// </summary>
    public static void SerializeBinaryDataToPrefs<T>(T data, string key)
    {
        PlayerPrefs.SetString(key, SerializeBinaryDataToString(data));
    }
    #endregion

    #region Time
    /// <summary>
    /// Parses a time string: the server's time (the text inside its &lt;string&gt; answer) or a
    /// DateTime.ToString() this game stored earlier. Empty or unreadable text gives the device time,
    /// as the game does when it cannot reach the time server.
    /// </summary>
    public static DateTime GetTimeFromString(string time)
    {
        DateTime result;
        if (DateTime.TryParse(time, out result))
        {
            return result;
        }
        if (!string.IsNullOrEmpty(time))
        {
            Debug.LogError("Helpers.GetTimeFromString: cannot read the time \"" + time + "\"; using the device time.");
        }
        return DateTime.Now;
    }
    #endregion
}
