using UnityEngine;

public class Laser : MonoBehaviour
{


    GameManager gManager;
    int hitDamage = 10;
    // Use this for initialization
    void Start()
    {
        gManager = (GameManager)FindObjectOfType(typeof(GameManager));
    }
    /// <summary>
    /// OnTriggerStay is called once per frame for every Collider other
    /// that is touching the trigger.
    /// </summary>
    /// <param name="other">The other Collider involved in this collision.</param>
    void OnTriggerStay(Collider other)
    {
        // Damages only the local shooter, once per physics step while touching; at a 0.02 s fixed
        // step that is 500 per second. The object's name is passed as the kill name.
        if (other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            gManager.cAudio.PlayReciveHit();
            other.GetComponent<HealthAndDamage>().GetDamagedEnviroment(hitDamage, transform.gameObject.name,string.Empty);
        }
    }
}
