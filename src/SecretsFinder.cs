/*
 * Marks a hidden spot: when the player enters its trigger, it reports one unit of secret progress
 * with its ID for the current map, then disables itself.
 */
using UnityEngine;
public class SecretsFinder : MonoBehaviour {

	public int ID;
	public string Name;
	GameManager gManager;
	CameraAudio cAudio;
	
	void Start()
	{
		gManager = FindObjectOfType (typeof(GameManager)) as GameManager;
		cAudio = FindObjectOfType (typeof(CameraAudio)) as CameraAudio;
		CheckSecretSpots ();
	}


	void OnTriggerEnter(Collider other) {
		if (other.tag=="Player")
		{
			// Scene index 1 reads map 0, scene 2 reads map 1.
			Map map = Helpers.DataCont.allMapsForGame.MapsForGame[Application.loadedLevel-1];
			Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Secret, map.id, 1, this.ID);

			gameObject.SetActive(false);
		}
	}

	void CheckSecretSpots()
	{
	}

}
