/*
 * Tracks the health of a pooled monster and recycles the monster when it dies. Damage from hits,
 * lava or being caught between both wall triggers goes through GetDamaged. The Health setter
 * updates the progress bar and calls Die once health reaches zero. Die stops the agent and plays
 * the death animation. MonsterDieing then hides the mesh, returns the bar to its pool and counts
 * the kill in GameManager. It also resets every flag and health to 100, despawns the monster into
 * the Monsters pool and asks EnemyGenerator to spawn again. EnemyAI.destroyed is the shared flag
 * that keeps death from running twice.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using UnityEngine.UI;
using Pathfinding.RVO;
using Pathfinding.Examples;
using System.Linq;
using System;

public class EnemyHp : MonoBehaviour
{
    GameManager gManager;

    EnemyAI enemyAI;
    EnemyGenerator eGen;

    [HideInInspector]
    public int skinID;
    public int health = 100;
    public bool lavaDeath;

    Slider progressBar;
    public Slider ProgressBar
    {
        set
        {
           progressBar = value;
        }
        get
        {
           return progressBar;
        }
    }

    bool startedLavaCorutine;

    public bool left = false;
    public bool right = false;

    void Start()
    {
        if (gManager == null)
        {
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        }
        this.enemyAI = this.gameObject.GetComponent<EnemyAI>();

        this.eGen = FindObjectOfType(typeof(EnemyGenerator)) as EnemyGenerator;
    }

    void Update()
    {
        // Touching both the WallLeft and WallRight triggers deals 120 every frame. That is more
        // than the 100 starting health, so a monster at full health dies in one frame.
        if (left && right)
            GetDamaged(120);
    }

    public int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;

            if(progressBar != null)
            {
                progressBar.value = health;

            }
            
            if (health <= 0)
            {
                // destroyed is set by Die and DeathByLava, so later damage at zero or below
                // doesn't start a second death.
                if (!enemyAI.destroyed)
                {
                    Die();
                }
            }
        }
    }

    public void GetDamaged(int damage)
    {
        // Damage is ignored when no EnemyAI component was found, because the death path needs it.
        if (this.enemyAI == null)
            return;

        // The setter runs first, updating the bar and possibly Die. ApplyDamage is called even on
        // the killing hit.
        Health -= damage;
        this.enemyAI.ApplyDamage();
    }

    public void DeathByLava()
    {
        if (this.enemyAI == null)
            return;

        // Lava death sets destroyed itself instead of going through Die, so the agent isn't
        // stopped and the chase coroutine isn't stopped here.
        this.enemyAI.destroyed = true;
        lavaDeath = true;
        StartCoroutine(DoDieingAnimation("Death"));
    }

    void Die()
    {
        
        if (!enemyAI.destroyed)
        {
            enemyAI.destroyed = true;
            enemyAI.agent.Stop(true);
            
            enemyAI.StopCoroutine("Chaseing");
            
            StartCoroutine(DoDieingAnimation("Death"));
        }

       
    }

   


    IEnumerator DoDieingAnimation(string animationName)
    {
        // For a lava death the Death clip isn't played, but the coroutine below still waits for
        // the clip's full length.
        if(!lavaDeath)
            GetComponent<Animation>().Play(animationName);
        
        yield return new WaitForSeconds(GetComponent<Animation>()[animationName].length);

        // Started by name, which lets a StopCoroutine call with the same name target it.
        StartCoroutine("MonsterDieing");
    }

    IEnumerator MonsterDieing()
    {
        TurnOffRenderer();

        GetComponent<Animation>()["Death"].speed = -1.0f;
        GetComponent<Animation>()["Death"].time = 0.0f;

        DeActivateProgresBar();
        // The kill is recorded in three GameManager counters before the object is recycled.
        gManager.TempMonsterKills += 1;
        gManager.UpdateTreasureChestInfoMonsterKills();
        gManager.IncreaseWeaponKills();

        yield return new WaitForSeconds(.1f);

        enemyAI.ResetMe();

        // Clears lava damage, the wall flags and lavaDeath, and restores Health to 100 before
        // despawning, so the pooled monster returns in a fresh state. Setting 100 goes through the
        // setter but doesn't trigger Die.
        StopDmgByLava();
        left = false;
        right = false;
        lavaDeath = false;
        Health = 100;

        PoolManager.Pools["Monsters"].Despawn(this.gameObject);

        // Each death leads to one Spawning call on EnemyGenerator.
        eGen.Spawning();
    }

    public void TurnOffRenderer()
    {
        this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
    }

    public void TurnOnRenderer()
    {
        if (!gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled)
        {
            this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
        }
    }

    public void SetProgressBar()
    {
    }

    public void DeActivateProgresBar()
    {
        if (this.progressBar != null)
        {
            PoolManager.Pools["ProgressBars"].Despawn(progressBar.transform.gameObject);
        }
    }

    /// <summary>
    /// Checks the GameObject name in a fixed order, case-sensitively, and the first match wins. A
    /// name containing both zombie and DarkMan returns DarkMan. No match returns an empty string.
    /// </summary>
    public string NameOfTheMob()
    {
        string name = String.Empty;

        if(this.gameObject.name.Contains ("Pauk"))
        {
            name = "Pauk";
        }
        else if (this.gameObject.name.Contains("DarkMan")) 
        {
            name = "DarkMan";
        }
        else if (this.gameObject.name.Contains("yeti"))
        {
            name = "yeti";
        }
        else if (this.gameObject.name.Contains("zombie"))
        {
            name = "zombie";            
        }
        else if (this.gameObject.name.Contains("enemy"))
        {
            name = "enemy";
        }
        else
        {
            Debug.Log("Nema monstera sa takvim imenom");
        }

        return name;

    }

    IEnumerator Despawn()
    {
        // Waits 250 seconds, then returns the bar and the monster to their pools.
        yield return new WaitForSeconds(250f);
        DeActivateProgresBar();
        PoolManager.Pools["Monsters"].Despawn(this.gameObject); 

        StopCoroutine("Despawn");
    }

    public void DmGByLava()
    {
        // The flag keeps a second lava coroutine from starting while one runs. StopDmgByLava
        // clears it.
        if (startedLavaCorutine == false)
        {
            Debug.Log("Startovao sam corutinu");

            StartCoroutine("LavaDmg");
            startedLavaCorutine = true;
        }
    }

    public void StopDmgByLava()
    {
        if (startedLavaCorutine == true)
        {
            Debug.Log("Zaustavio sam corutinu");

            StopCoroutine("LavaDmg");
            startedLavaCorutine = false;
        }
    }

    IEnumerator LavaDmg()
    {
        // Deals 5 at once and 5 more each second. From 100 health that makes 20 hits, so death
        // comes at about 19 seconds.
        GetDamaged(5);

        while (true)
        {
            yield return new WaitForSeconds(1f);
            GetDamaged(5);
        }
    }

    /// <summary>
    /// left and right only record contact with the two wall tags. Update applies the damage when
    /// both are set.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = true;
        }
        if(other.tag == "WallRight")
        {
            right = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = false;
        }
        if (other.tag == "WallRight")
        {
            right = false;
        }
    }
}
