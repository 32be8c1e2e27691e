/*
 * Trigger on a child object that asks the parent SuplementsGenerator to despawn and then spawn
 * when a Player-tagged collider enters.
 */
using UnityEngine;

public class SuplementsGeneratorChild : MonoBehaviour {

    public SuplementsGenerator suplementsGen;
    GameManager gManager;

	// Use this for initialization
	void Start () {
        suplementsGen = transform.parent.GetComponent<SuplementsGenerator>();
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	void OnTriggerEnter (Collider other) {
        // Passes only while the generator's cantSpawn is false.
        if (other.tag == "Player" && !suplementsGen.cantSpawn == true) {
            suplementsGen.DespawnSuplement();
            suplementsGen.SpawnSupplement();
        }
    }
}
