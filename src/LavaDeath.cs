/*
 * Lava volume with two switchable behaviours. With holeLava on, a player who enters is killed once
 * through GameManager and an enemy dies at once. With lava on, players and enemies take damage in
 * every physics step they stay, stopped on exit. isPlaying is shared state that LavaAudioTrigger
 * flips as players cross it.
 */
using UnityEngine;

public class LavaDeath : MonoBehaviour {
    public bool lava = false;
    public bool isPlaying = false;
    public bool holeLava = true;
 

    GameManager gManager;
    void Start()
    {
        gManager = (GameManager)FindObjectOfType(typeof(GameManager));
    }
  
   void OnTriggerEnter(Collider other)
    {
        if (holeLava)
        {
            if (other.tag == "Player")
            {
                print("start");
                gManager.cAudio.PlayReciveHit();
                if (!gManager.iAmDead)
                    gManager.IamDead();
            }
            if (other.tag == "Enemy")
            {
                other.GetComponent<EnemyHp>().DeathByLava();
            }
        }
    }
   void OnTriggerStay(Collider other)
   {
       if (lava)
       {
           if (other.tag == "Player")
           {
               // Single player uses the health script's own lava damage; in multiplayer only the
               // local shooter is hit, 1 point per physics step, under this object's name.
               if (Constants.IS_SINGLE_PLAYER)
               {
                
                   other.GetComponent<HealthAndDamage>().DmGByLava();
                   gManager.cAudio.PlayReciveHit();       
               }
               else if (other.gameObject == Helpers.GetShooter())
               {
                   gManager.cAudio.PlayReciveHit();           
                   other.GetComponent<HealthAndDamage>().GetDamagedEnviroment(1, transform.gameObject.name,string.Empty);
               
               }
               
           }
           if (other.tag == "Enemy")
           {
               other.GetComponent<EnemyHp>().DmGByLava();
           }
       }     
     
    }

   void OnTriggerExit(Collider other)
   {
       if (lava)
       {
           // Only single player needs stopping here; multiplayer damage is applied per step and
           // ends when OnTriggerStay stops firing.
           if (other.tag == "Player" && Constants.IS_SINGLE_PLAYER)
           {
               other.GetComponent<HealthAndDamage>().StopDmgByLava();
           }
           if (other.tag == "Enemy")
           {
               other.GetComponent<EnemyHp>().StopDmgByLava();
           }
       }    
      
   }
}
