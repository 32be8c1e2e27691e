/*
 * Runs a radar purchase button. Start reads the "Radar" PlayerPrefs flag to decide whether the
 * button shows and, outside the menu scene, whether the GameManager's radar object shows. Clicking
 * calls BuyRadar, which charges 35 Shop crystals, saves the flag, hides the button and shows the
 * radar, or posts a shortage notice. Notices go through DfManager in the menu scene and
 * GameManager elsewhere, each found lazily with FindObjectOfType.
 */
using UnityEngine;
 using UnityEngine.UI;
 
public class RadarControl : MonoBehaviour {
 
	private RadarUGUI radarM;
	private DfManager dfManager;
	private GameManager gManager;

	// Use this for initialization
	void Start () {
		// The else branch writes the key as 0, so later runs always take this branch.
		if(PlayerPrefs.HasKey("Radar")){
			
			if(Application.loadedLevel != (int)Scenes.Menu){

				if(gManager == null){
					gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
				}
				
				// radarM is only set here, so in the menu scene it stays null and BuyRadar shows
				// no radar.
				radarM = gManager.myRadar;
				if(radarM != null){
				
					if(PlayerPrefs.GetInt("Radar") == 1){
						radarM.gameObject.SetActive(true);
					}else{
						radarM.gameObject.SetActive(false);
					}
				}
				
			}

			Button button = GetComponent<Button>();
	        // Clearing first leaves BuyRadar as the only click handler, including over
	        // Inspector-assigned listeners.
	        button.onClick.RemoveAllListeners();
	        button.onClick.AddListener(() => {
	            BuyRadar();
	             
	     	});
			
			if(PlayerPrefs.GetInt("Radar") == 1){
				this.gameObject.SetActive (false);
			}else{	
				this.gameObject.SetActive (true);
			}	
			// Checked last so single player hides the button whether or not the radar is owned.
			if(Constants.IS_SINGLE_PLAYER){
				this.gameObject.SetActive (false);
			}

		}else{
			PlayerPrefs.SetInt("Radar",0);
			// The key was just set to 0, so this always shows the button.
			if(PlayerPrefs.GetInt("Radar") == 1){
				this.gameObject.SetActive (false);
			}else{	
				this.gameObject.SetActive (true);
			}	

			Button button = GetComponent<Button>();
	        button.onClick.RemoveAllListeners();
	        button.onClick.AddListener(() => {
	            BuyRadar();
	             
	     	});
		}
	
	}

	public void BuyRadar(){
    
		Shop shopsc = FindObjectOfType(typeof(Shop)) as Shop;
		if(shopsc != null){
			// With 34 crystals the player gets the notice and returns with nothing deducted; 35 or
			// more proceeds.
			if(shopsc.Crystals < 35) {
				
				if(Application.loadedLevel == (int)Scenes.Menu){
					if(dfManager == null){
						dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;
					}
					dfManager.GlobalNotification("You don't have enough Block coins. Get some more!",false);
		        }else{
	        		if(gManager == null){
						gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
					}
					gManager.GlobalNotification("You don't have enough Block coins. Get some more!",false);
		        }

		        return;
	      	}

	    	shopsc.Crystals -= 35;
	    	GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Weapons:Buy:Radar");
			PlayerPrefs.SetInt("Radar",1);
			this.gameObject.SetActive (false);
			if(radarM != null){
				radarM.gameObject.SetActive (true);
			}
			if(Application.loadedLevel == (int)Scenes.Menu){			
				if(dfManager == null){
					dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;
				}
				dfManager.GlobalNotification("You have purchased  Radar",true);
		    }else{
    	        if(gManager == null){
					gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
				}
				gManager.GlobalNotification("You have purchased  Radar",true);
		    }

		}

    }
	
}
