/*
 * Runs survival mode. It builds a hidden pool of AI characters and a boss under a MonstersPool
 * object. It counts deaths to advance waves, and after the last wave it activates the boss at a
 * spawn point named bossPosition. Start collects the spawn points from the children of a scene
 * object called SurvivalPositions. Before NextWave can advance waves, the wave counts must be set
 * through the constructor or the SpawnBotsPool overload that takes them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SurvivalController : MonoBehaviour {

    GameObject bossPrefab;
    GameObject poolGO;
    GameManager gMan;

    public List<Transform> waveSpawnPosition;
    List<GameObject> monstersPool;

    bool boss;

    int currentWave;
    int maxWaveCount;
    int numOfMonstersPerMap;
    int numOfMonstersPerWave;
    public int monstersDied;

    int countedSpawnedPerMap;
    int counterPerVaweUntilNow;

    /// <summary>
    /// The SpawnBotsPool overload that takes counts sets the same three fields.
    /// </summary>
    public SurvivalController(int maxWaveCount,int numOfMonstersPerMap, int numOfMonstersPerWave)
    {
        this.maxWaveCount = maxWaveCount;
        this.numOfMonstersPerMap = numOfMonstersPerMap;
        this.numOfMonstersPerWave = numOfMonstersPerWave;
    }

    // Use this for initialization
    void Start ()
    {
        // Start replaces the list, so any spawn positions assigned in the Inspector are discarded
        // in favor of the SurvivalPositions children.
        waveSpawnPosition = new List<Transform>();
        monstersPool = new List<GameObject>();

        GameObject allPossibleSpawns = GameObject.Find("SurvivalPositions");

        for(int i = 0; i< allPossibleSpawns.transform.GetChildCount(); i++)
        {
            waveSpawnPosition.Add(allPossibleSpawns.transform.GetChild(i).transform);
        }
    }

    void Update()
    {

    }

    public void SpawnMonsterAndBossPool(CharacterData monster, CharacterData boss, GameManager gManager)
    {
        // gMan is taken from the argument only if it is still unset. The boss setup below uses the
        // argument directly.
        if (gMan == null)
            gMan = gManager;

        if(poolGO == null)
        {
            poolGO = new GameObject();
            poolGO.name = "MonstersPool";
        }

        // With numOfMonstersPerMap at zero, no monsters are built but the boss still is.
        for (int cnt = 0; cnt < numOfMonstersPerMap; cnt++)
        {
            GameObject prefab = (GameObject)Resources.Load("Characters/InGame/" + monster.PrefabPath,
            typeof(GameObject));

            prefab = Instantiate(prefab);
            prefab.transform.SetParent(poolGO.transform);

            CharConnector charConnection = prefab.GetComponent<CharConnector>();
            charConnection.isAI = true;
            // Each clone is set up as AI on team 0 with skin 0, registered through
            // RefreshPlayersSinglePlayer, then deactivated until a wave uses it.
            charConnection.AwakeFromAbove(gMan, monster, true);
            HealthAndDamage hpScript = prefab.GetComponent<HealthAndDamage>();
            hpScript.SetTeam(0);
            string temp = string.Empty;

            int skinID = 0;
            hpScript.skinID = skinID;

            charConnection.gManager.RefreshPlayersSinglePlayer();

            prefab.SetActive(false);

            if (monstersPool == null)
            {
                monstersPool = new List<GameObject>();
            }
            monstersPool.Add(prefab);

        }

        GameObject prefabBoss = (GameObject)Resources.Load("Characters/InGame/" + boss.PrefabPath,
            typeof(GameObject));

        // The boss isn't parented under MonstersPool. It is kept in bossPrefab for SpawnBoss and
        // also added to monstersPool.
        prefabBoss = Instantiate(prefabBoss);
        CharConnector CharConnectionBoss = prefabBoss.GetComponent<CharConnector>();
        CharConnectionBoss.isAI = true;
        CharConnectionBoss.AwakeFromAbove(gManager, boss, true);
        HealthAndDamage hpScriptBoss = prefabBoss.GetComponent<HealthAndDamage>();
        hpScriptBoss.SetTeam(0);
        string tempBoss = string.Empty;
        CharConnectionBoss.gManager.RefreshPlayersSinglePlayer();

        prefabBoss.SetActive(false);
        this.bossPrefab = prefabBoss;
        monstersPool.Add(prefabBoss);
    }

    public void SpawnBotsPool(GameManager gManager, int maxWaveCount, int numOfMonstersPerMap, int numOfMonstersPerWave)
    {
        this.gMan = gManager;
        this.maxWaveCount = maxWaveCount;
        this.numOfMonstersPerMap = numOfMonstersPerMap;
        this.numOfMonstersPerWave = numOfMonstersPerWave;

        SpawnBotsPool();
    }

    public void SpawnBotsPool()
    {
        if (poolGO == null)
        {
            poolGO = new GameObject();
            poolGO.name = "MonstersPool";
        }

        for (int cnt = 0; cnt < numOfMonstersPerMap; cnt++)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so indices 0
            // to Count-2 can be picked. With 5 characters, index 4 is never chosen.
            CharacterData monster = Helpers.CharactersData.allCharactersAvailable[UnityEngine.Random.Range(0 ,Helpers.CharactersData.allCharactersAvailable.Count-1)];

            // Loads PrefabPath as given, without the Characters/InGame/ prefix used for the
            // monster and boss pool.
            GameObject prefab = (GameObject)Resources.Load(monster.PrefabPath,
            typeof(GameObject));

            prefab = Instantiate(prefab);
            prefab.transform.SetParent(poolGO.transform);

            CharConnector charConnection = prefab.GetComponent<CharConnector>();
            charConnection.isAI = true;
            charConnection.AwakeFromAbove(gMan, monster, true);
            HealthAndDamage hpScript = prefab.GetComponent<HealthAndDamage>();
            hpScript.SetTeam(0);
            string temp = string.Empty;

            int skinID = 0;
            hpScript.skinID = skinID;

            charConnection.gManager.RefreshPlayersSinglePlayer();

            prefab.SetActive(false);

            if (monstersPool == null)
            {
                monstersPool = new List<GameObject>();
            }

            monstersPool.Add(prefab);
        }
    }

    /// <summary>
    /// Called once per monster death. When deaths reach numOfMonstersPerWave, the counter resets
    /// and either the next wave or the boss follows. For example, with 5 per wave and 3 waves, the
    /// first 15 deaths advance waves 0 to 2, and the next 5 activate the boss.
    /// </summary>
    public void NextWave()
    {
        monstersDied++;

        if(numOfMonstersPerWave == monstersDied)
        {
            monstersDied = 0;

            if (currentWave < maxWaveCount)
            {
                SpawnNextWave(currentWave);
            }
            else
            {
                SpawnBoss();
            }

            // Increments after the spawn decision, so SpawnNextWave gets the wave index from
            // before the increment.
            currentWave++;
        }


    }

    void SpawnNextWave(int wave)
    {
        Debug.LogError("Spawn NEXT WAVE!!!");
 
    }

    void SpawnBoss()
    {
        // Nothing happens if SpawnMonsterAndBossPool never ran, because bossPrefab is still null.
        if (bossPrefab != null)
        {
            bossPrefab.SetActive(true);
            // Activates the boss and moves it to the SurvivalPositions child named bossPosition.
            bossPrefab.transform.position = waveSpawnPosition.FirstOrDefault(n => n.name == "bossPosition").position;
        }
    }
}
