/*
 * Attaches a rain effect, named by rainName, ten units above a Player-tagged collider while it is
 * inside this box trigger, and removes it on exit. An optional window rain object is hidden on
 * entry and shown again on exit.
 */
using UnityEngine;


[RequireComponent (typeof (BoxCollider))] 
[System.Serializable]
public class RainOnTrigger : MonoBehaviour {
	
	public GameObject rainPrefab;
    public bool isWindowRain;
    public GameObject windowRain;
	string rainName;
	// Use this for initialization
	void Start () {
		rainName = "kisa";

   }
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider coll)
	{
        if(coll.tag=="Player")
        {
			// Looking up the name among the player's direct children stops a second rain instance
			// from being attached.
			if(coll.transform.FindChild(rainName)==null)
			{
				GameObject newRain=((GameObject)Instantiate(rainPrefab,Vector3.zero, Quaternion.identity));
				newRain.gameObject.name=rainName;
				newRain.transform.parent=coll.transform;
				newRain.transform.localPosition = Vector3.zero;
				newRain.transform.localPosition+= new Vector3(0,10,0);
			}
			if(isWindowRain)
            {
				windowRain.SetActive(false);
			}                
        }
	}
	/// <summary>
	/// Re-creates the rain while the player stays inside. This covers a case such as leaving an
	/// overlapping trigger whose exit destroyed the child with the same name.
	/// </summary>
	void OnTriggerStay(Collider coll)
	{
		if(coll.tag=="Player"&&coll.transform.FindChild(rainName)==null)
		{
			GameObject newRain=((GameObject)Instantiate(rainPrefab,Vector3.zero, Quaternion.identity));
			newRain.gameObject.name=rainName;
			if(coll.transform.FindChild(rainName)==null)
			{

				newRain.transform.parent=coll.transform;

				newRain.transform.localPosition = Vector3.zero;
				newRain.transform.localPosition+= new Vector3(0,10,0);
			}
			else
			{
				DestroyImmediate(newRain);
			}
		}
	}
	void OnTriggerExit(Collider coll)
	{
		if(coll.tag=="Player"&&coll.transform.FindChild(rainName)!=null)
		{
			Destroy(coll.transform.FindChild(rainName).gameObject);
		}
        // Runs on the exit of any collider, not only the player's.
        if (isWindowRain)
        {
            windowRain.SetActive(true);
        }
    }
}
