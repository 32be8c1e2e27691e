/*
 * A hazard trigger. When the locally owned player enters, a coroutine damages them every loopTime
 * seconds until they leave or their health reaches 0. Enemies die on entry and take lava damage in
 * each physics step they stay. HealthAndDamage.takEnvDamage is set when damage starts and checked
 * on entry so a second loop does not start; each tick and the exit clear it.
 */
using UnityEngine;
using System.Collections;


public class EnviromentalDamage : MonoBehaviour
{
    #region KillName
    public enum KillName
    {
        Ghost ,
        Fire,
        Fence,
        Geyser,
        Gas,
        Cactus ,
        Electricity ,
        Icicle ,
        Toxic,
        Lava,
        Fart,
        Earth,
        Water,
        Laser,
        Ventilator
    }
    
    /// <summary>
    /// Checks The string if it Exist in KillName.
    /// </summary>
    /// <returns><c>true</c>, if it Exist, <c>false</c> otherwise.</returns>
    /// <param name="test">Test Sting.</param>
    public static bool contains(string test)
    {
        // Matches enum member names exactly and case-sensitively, so "Lava" gives true and "lava"
        // gives false.
        if (System.Enum.IsDefined(typeof(KillName), test))
            return true;
        else
            return false;
    }
    #endregion
    public float loopTime;
    public int damageDealt;
    private readonly string _value;
    
    public GameObject PlayerOwner;
    [HideInInspector]
    public bool isSetByPlayer;

    private GameManager gManager;
    private GameObject player;
    public KillName killName;
    private bool canGetDamage;
    void Start()
    {
        gManager = (GameManager)FindObjectOfType(typeof(GameManager));
    }
    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so both look up the GameManager, and
        // OnEnable repeats the lookup on each re-enable.
        gManager = (GameManager)FindObjectOfType(typeof(GameManager));
    }
    void OnTriggerEnter(Collider other)
    {
            if (other.tag == "Player")
            {
                CharConnector charConnector = other.GetComponent<CharConnector>();

                if (charConnector.isMine)
                {
                    player = other.gameObject;
                    HealthAndDamage hD = charConnector.hDamage;
                    if (hD.takEnvDamage)
                    {
                        return;
                    }
                    else
                    {
                        StartTakingDamage();
                    }
                }
                
            }
            else if (other.tag == "Enemy")
            {
                other.GetComponent<EnemyHp>().DeathByLava();
            }

    }
    void OnTriggerStay(Collider other)
    {
    
        if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyHp>().DmGByLava();
        }

    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (player != null && other.gameObject == player)
            {
                player.GetComponent<HealthAndDamage>().takEnvDamage = false;
                StopTakingDamage();
            }
        }

    }
    private void DealDamage(int damage)
    {

        if (player != null)
        {
            if (player == Helpers.GetShooter())
            {
                gManager.cAudio.PlayReciveHit();
            }
            player.GetComponent<HealthAndDamage>().takEnvDamage = false;
            // Damage is skipped and the loop stopped when health is already 0 or the player is
            // this hazard's PlayerOwner; the owner name sent is empty when none is set.
            if (player.GetComponent<HealthAndDamage>().Health > 0 && PlayerOwner != player)
            {

                player.GetComponent<HealthAndDamage>().GetDamagedEnviroment(damage, killName.ToString(), PlayerOwner != null ? PlayerOwner.transform.name : string.Empty);
            }
            else
            {
                StopTakingDamage();
            }

            
        }

    }
    //prazni za bolji zvuk
    private void RepeatDamage()
    {
        canGetDamage = true;
    }

  IEnumerator DealDamageX()
    {      
       while (true)
        {       
            DealDamage(damageDealt);
            // The first hit lands at once: with loopTime 0.5 and damageDealt 10, a player inside
            // for 1.2 s takes 10 at 0, 0.5 and 1.0 s, 30 in all.
            yield return new WaitForSeconds(loopTime);
        }
    }
    void StartTakingDamage()
    {
        player.GetComponent<HealthAndDamage>().takEnvDamage = true;
        StartCoroutine("DealDamageX");
    }
    void StopTakingDamage()
    {
        // Stopping by the same string name used to start it is what halts the loop; clearing
        // player makes a later tick or exit do nothing.
        StopCoroutine("DealDamageX");
        player = null;
    }

}
