// Stand-in for the object-pool plug-in that src/ calls as PoolManager.Pools["name"].Spawn/Despawn
// (global namespace, GameObject in and out, as EnemyGenerator.cs and EnemyHp.cs use it). Pools are
// made on first use by name. Spawn reuses a despawned instance of the same prefab or instantiates
// a new one, places it and activates it; Despawn deactivates an instance and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

/// <summary>The named pools; indexing an unknown name creates that pool.</summary>
public class SpawnPoolsDict
{
    private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string poolName]
    {
        get
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool))
            {
                pool = new SpawnPool(poolName);
                pools[poolName] = pool;
            }
            return pool;
        }
    }
}

/// <summary>One pool of GameObjects.</summary>
public class SpawnPool
{
    public readonly string poolName;

    // Each instance this pool made, with the prefab it was made from.
    private readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
    // Despawned instances waiting for reuse.
    private readonly List<GameObject> despawned = new List<GameObject>();

    public SpawnPool(string poolName)
    {
        this.poolName = poolName;
    }

    /// <summary>
    /// An active instance of prefab at position and rotation: a despawned instance of that prefab
    /// when there is one, otherwise a new clone.
    /// </summary>
    public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        Prune();
        GameObject instance = null;
        for (int i = 0; i < despawned.Count; i++)
        {
            GameObject candidate = despawned[i];
            GameObject source;
            if (prefabOf.TryGetValue(candidate, out source) && ReferenceEquals(source, prefab))
            {
                instance = candidate;
                despawned.RemoveAt(i);
                break;
            }
        }
        if (instance == null)
        {
            instance = Object.Instantiate(prefab, position, rotation) as GameObject;
            prefabOf[instance] = prefab;
        }
        instance.transform.position = position;
        instance.transform.rotation = rotation;
        instance.SetActive(true);
        return instance;
    }

    /// <summary>Deactivates the instance and keeps it for a later Spawn of the same prefab.</summary>
    public void Despawn(GameObject instance)
    {
        if (instance == null)
            return;
        instance.SetActive(false);
        if (!despawned.Exists(go => ReferenceEquals(go, instance)))
            despawned.Add(instance);
    }

    // Forgets instances that have been destroyed (for example by a scene load).
    private void Prune()
    {
        despawned.RemoveAll(go => go == null);
        var dead = new List<GameObject>();
        foreach (GameObject go in prefabOf.Keys)
            if (go == null)
                dead.Add(go);
        foreach (GameObject go in dead)
            prefabOf.Remove(go);
    }
}
