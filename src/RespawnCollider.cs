/*
 * When the local shooter's Player-tagged collider enters this trigger, the GameManager sends it
 * back to its starting position. Single player and multiplayer follow the same path.
 */
using UnityEngine;

public class RespawnCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.gameObject == Helpers.GetShooter())
        {
            Debug.Log("usao u death collider");

            if (!Constants.IS_SINGLE_PLAYER)
            {
				GameManager gm = FindObjectOfType<GameManager> ();
				gm.MovePlayerToStartingPos ();
            }
            else
            {
                GameManager gm = FindObjectOfType<GameManager>();
                gm.MovePlayerToStartingPos();
            }
        }
    }
}
