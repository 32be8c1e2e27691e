/*
 * Holds the cantSpawn flag read by SuplementsGeneratorChild. SpawnSupplement and DespawnSuplement
 * have empty bodies, and CantRespawnFlag clears cantSpawn 180 seconds after it is started.
 */
using UnityEngine;
using System.Collections;

public class SuplementsGenerator : MonoBehaviour {

    GameManager gManager;
    GameObject gObject;

    public bool cantSpawn;
    public bool bullet = true;

	// Use this for initialization
	void Start () {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }
	
    public void SpawnSupplement() {
    }

    
    public void DespawnSuplement() {
    }

    IEnumerator CantRespawnFlag() {
        yield return new WaitForSeconds(180.0f);
        cantSpawn = false;
    } 
}
