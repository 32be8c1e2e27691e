/*
 * Caches the parent's EnemyGenerator and the scene's GameManager on Start; its trigger-enter
 * handler does nothing.
 */
using UnityEngine;

public class EnemyGeneratorChild : MonoBehaviour {
    public EnemyGenerator enemyGen;
    private GameManager gManager;
	
	void Start() {
        enemyGen = transform.parent.GetComponent<EnemyGenerator>();
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }
    
	void OnTriggerEnter( Collider other ) {
	}
}
