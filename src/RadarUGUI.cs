using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 
/// <summary>
/// Mini-map radar. It places pooled icons for tracked transforms and monsters around the player,
/// using world X and Z.
/// </summary>
public class RadarUGUI : MonoBehaviour {



    GameObject pointPrefab;
    Transform objectParent; //This is where our icon pool container is located.
    Transform imageRotator; //Image that goes in background and rotates around. used to rotate our BG image. 
    Transform referencePoint; //We need a reference point, this is our player (center of the BG image). We parent the objectParent to this.
    List<GameObject> pointPool = new List<GameObject>(); //Pool of our icons, so we can reUse them cuz instantiating is slow. 
    List<Transform> allTrackers = new List<Transform>(); //All objects we want to track, we get these values through RefreshAllTrackers Public method.
    Dictionary<Transform, GameObject> pointConnectorDict = new Dictionary<Transform, GameObject>(); //A helper class to grab our icons from pool.

    Dictionary<RadarMonsterHelper, GameObject> pointConnectorDictMonster = new Dictionary<RadarMonsterHelper, GameObject>(); //A helper class to grab our icons from pool.
    /// <summary>
    /// World units that map to one icon width from the centre. With 10 and an icon width of 20, an
    /// object 5 units east sits at x = 20 * 0.5 = 10.
    /// </summary>
    float maxDistance = 10; //The maximum distance for our icons, this is used to normalized our positions.
    private GameManager gman;
 	int myTeam;
 	Color32[] colors = {new Color32(255,   0,   0, 255),
    new Color32(255, 105, 180, 255),
    new Color32(255, 160, 122, 255),
    new Color32(255, 140,   0, 255),
    new Color32(255, 215,   0, 255),
    new Color32(189, 183, 107, 255),
    new Color32(230, 230, 250, 255),
    new Color32(148,   0, 211, 255),
    new Color32(75,   0, 130, 255),
    new Color32(173, 255,  47, 255),
    new Color32(50, 205,  50, 255),
    new Color32(102, 205, 170, 255),
    new Color32(0, 255, 255, 255),
    new Color32(70, 130, 180, 255),
    new Color32(169, 169, 169, 255),
    new Color32(105, 105, 105, 255),
    new Color32(0, 0, 0, 255)
	};
	public static RadarUGUI rInstance;
     
    // Use this for initialization
    void Awake() {
        imageRotator = transform.Find("imgRotator"); //Its important we use the same names. This is in hierarchy search!
        objectParent = transform.Find("imgRotator/dotContainer"); //Its important we use the same names. This is in hierarchy search!
        // The first child of dotContainer is the icon template that the pool copies.
        pointPrefab = objectParent.GetChild(0).gameObject;  //Get our object icon prefab. (remember, as child we enable/disable it while pooling.)
        Helpers.Pool(pointPrefab, objectParent, ref pointPool, 10); //Time to create our pool!

        gman = FindObjectOfType<GameManager>();
        if(gman!=null){
        	// Registering here lets RadarControl toggle this object.
        	gman.myRadar = this;
        	if(Constants.IS_SINGLE_PLAYER){
				this.gameObject.SetActive (false);
			}
        }
        // Set before SetupRadarVisibility, which may deactivate this object. The pool and
        // rInstance are already in place by then.
        rInstance = this;
        SetupRadarVisibility();
    }

	void Update(){
		// Monster icons move only while at least one player tracker exists.
		if (pointConnectorDict.Count > 0) { //We check if we have trackers, that way we dont do useless update calls.
			if(referencePoint != null){ //We check if our reference point is set. (so getting shooter the first time may happen here.)
            	SetAllTrackerPositions();
            	if(Constants.GAMEMODE == ModType.hunter){
            		SetAllMonsterTrackerPositions();
            	}
         	}else{
         		// The player is found lazily, and this frame does no positioning. myTeam is set
         		// here or in RefreshAllTrackers, whichever finds the player first.
         		referencePoint = Helpers.GetShooter().transform;
         		myTeam = referencePoint.GetComponent<HealthAndDamage>().myTeam;
         	}
         
        }
	}

     
    /// <summary>
    /// Replaces the whole tracked set and hides the previous icons. A transform listed twice makes
    /// Dictionary.Add throw.
    /// </summary>
    public void RefreshAllTrackers(List<GameObject> newList){
       
        if(referencePoint == null){
            var shooter = Helpers.GetShooter();
            if(shooter != null){
                referencePoint = shooter.transform;
                myTeam = referencePoint.GetComponent<HealthAndDamage>().myTeam;
            }
        }
        allTrackers = new List<Transform>(); //When refreshing trackers, we reset our container
        for (int i = 0; i < newList.Count; i++)
        {
            allTrackers.Add(newList [i].transform); //and we assign the new objects.
        }
        

        foreach (KeyValuePair<Transform, GameObject> item in pointConnectorDict) { 
            item.Value.SetActive(false); //We remove all the stray pooled objects!
        }
        pointConnectorDict = new Dictionary<Transform, GameObject>();
        
        for (int i = 0; i < allTrackers.Count; ++i) //We set our object names to be same so its easier to organize.
        {
            // The player gets no icon of its own.
            if(allTrackers[i]!=referencePoint){ //We dont get pooled objects for reference points but we now do need to set them!
                GameObject temp = Helpers.GetFromPool(pointPrefab, objectParent, ref pointPool);
                temp.name = allTrackers [i].name;

		        Image uiImage = temp.GetComponent<Image>();
		        // Hide-and-seek colours by red or blue team. Deathmatch uses one colour for
		        // everyone. Other modes colour enemies red and teammates green.
		        if (Constants.GAMEMODE == ModType.HnS) {
		        	if (allTrackers[i].GetComponent<HealthAndDamage>().myTeam == (int)Team.Red)
					{
						uiImage.color = Color.red;
					}
					else if (allTrackers[i].GetComponent<HealthAndDamage>().myTeam == (int)Team.Blue)
					{
						uiImage.color = Color.blue;
					}
			    } else {
			            if (Constants.DEATHMACH){
			                uiImage.color = new Color32(1, 165, 222, 255);
			            } else {
			                // This local shadows the field; this.myTeam is the player's team.
			                int myTeam = allTrackers[i].GetComponent<HealthAndDamage>().myTeam;
			                if (myTeam != this.myTeam) {
			                    uiImage.color = new Color32(222, 1, 1, 255);
			                }else{
			                    uiImage.color = new Color32(1, 222, 87, 255);
			                }
			            }
			        }
                	pointConnectorDict.Add(allTrackers [i], temp); //And finally the dictionary where the object and icon are linked.
            }
        }
    }

     
    /// <summary>
    /// Returns zero for a null transform. World Z becomes radar Y. The result is not clamped: an
    /// object 30 units away with maxDistance 10 lands 3 icon widths out.
    /// </summary>
    Vector2 GetNormalizedPosition(Transform otherTransform) //We normalize our transform position depending on maxdistance.
    {
        Vector2 resultVector = Vector2.zero;
        if (otherTransform == null)
        {
            return resultVector;
        }
        float distX = otherTransform.position.x - referencePoint.position.x;
        float distY = otherTransform.position.z - referencePoint.position.z;
 
        Vector2 normalize = new Vector2(distX / maxDistance, distY / maxDistance);
        resultVector = normalize;
         
        return resultVector;
    }
     
    void SetAllTrackerPositions() //Set position for icons.
    {
        foreach (KeyValuePair<Transform, GameObject> item in pointConnectorDict) {
            if (item.Key != referencePoint) { //dont waste resources on your player!

                Vector2 normal = GetNormalizedPosition(item.Key);

				RectTransform rect = item.Value.GetComponent<RectTransform>();
                float sizeRef = rect.rect.width;
                
                //We choose to normalize because this is a more versitile way.
                //Radar can have any size or it can be changed and this wont be affected.
                rect.anchoredPosition = sizeRef * normal;
            }
        }
        // this is used to rotate our icons.
		objectParent.localEulerAngles = new Vector3(0, 0, referencePoint.transform.eulerAngles.y - imageRotator.transform.eulerAngles.z);
    }
    /// <summary>
    /// Relies on referencePoint being set. Update checks that before calling here.
    /// </summary>
    void SetAllMonsterTrackerPositions(){
    	foreach( KeyValuePair<RadarMonsterHelper, GameObject> item in pointConnectorDictMonster ) {
                Vector2 normal = GetNormalizedPosition(item.Key.monsterTransform);
                RectTransform rect = item.Value.GetComponent<RectTransform>();
                float sizeRef = rect.rect.width;

                //We choose to normalize because this is a more versitile way.
                //Radar can have any size or it can be changed and this wont be affected.
                rect.anchoredPosition = sizeRef * normal;
        }
    }

    /// <summary>
    /// A new helper is built on every call, so duplicates are found by viewID, not by dictionary
    /// key. A second add with the same viewID is ignored.
    /// </summary>
    public void AddMonster(Transform monster, string viewID){
    	RadarMonsterHelper radarMonster = new RadarMonsterHelper();
    	radarMonster.monsterTransform = monster;
    	radarMonster.viewID = viewID;

    	bool alreadyExist = false;
    	foreach( KeyValuePair<RadarMonsterHelper, GameObject> item in pointConnectorDictMonster){
    		if(item.Key.viewID == radarMonster.viewID){
    			alreadyExist = true; 
    			break;
    		}
    	}

    	if(!alreadyExist){
    		GameObject monsterIcon = Helpers.GetFromPool(pointPrefab, objectParent, ref pointPool);
            Image uiImage = monsterIcon.GetComponent<Image>();
            uiImage.color = Color.red;
                
            pointConnectorDictMonster.Add(radarMonster, monsterIcon);
    	}

    	
    }

    /// <summary>
    /// An unknown viewID does nothing.
    /// </summary>
    public void RemoveMonster(string viewID){
    	RadarMonsterHelper monsterRemove = null;
    	foreach( KeyValuePair<RadarMonsterHelper, GameObject> item in pointConnectorDictMonster){
    		if(item.Key.viewID == viewID){
    			monsterRemove = item.Key;
    			break;
    		}
    	}
    	if(monsterRemove != null){
    		pointConnectorDictMonster[monsterRemove].SetActive(false);
    		pointConnectorDictMonster.Remove(monsterRemove);
    	}

    }

    /// <summary>
    /// With no saved key, writes 0 and hides. Single player always hides the radar.
    /// </summary>
    void SetupRadarVisibility(){
    	if(PlayerPrefs.HasKey("Radar")){
			if(PlayerPrefs.GetInt("Radar") == 1){
				this.gameObject.SetActive (true);
			}else{	
				this.gameObject.SetActive (false);
			}	
			if(Constants.IS_SINGLE_PLAYER){
				this.gameObject.SetActive (false);
			}
		}else{
			PlayerPrefs.SetInt("Radar",0);
			this.gameObject.SetActive (false);
		}
    }

}

public class RadarMonsterHelper{
	public Transform monsterTransform;
    public string viewID;
}
