/*
 * Binds a slider to GameManager.CameraAudio.SoundEffects. Start seeds it from CameraAudio, else
 * from the "SoundEffects" preference or 0.5, and writes slider changes back only once playerAlive
 * is set, in Start or when shooterCreated fires ShooterAlive.
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.UI;
 
public class SoundEffectsControl : MonoBehaviour
{
     
    private bool playerAlive;
	private GameManager gManager;
	private Slider _progressBar;
  
    public void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if(gManager!=null){
			
			gManager.shooterCreated += ShooterAlive;

			_progressBar = GetComponent<Slider>();
        	// Added before the value is seeded, so seeding fires ChangeValueSlider; with
        	// playerAlive already set it writes the same value back.
        	_progressBar.onValueChanged.AddListener((float value) => this.ChangeValueSlider());
	        if(gManager.CameraAudio == null){
	        	if(PlayerPrefs.HasKey("SoundEffects")){
					_progressBar.value = PlayerPrefs.GetFloat("SoundEffects");
				}else{
					_progressBar.value = 0.5f;
				}
	        }else{
	        	playerAlive = true;
	        	_progressBar.value = gManager.CameraAudio.SoundEffects;
	    	}
        }
    }

	private void OnDisabled(){
		if(gManager == null){
			gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		}
		gManager.shooterCreated -= ShooterAlive;
	}

	public void ResetValue(){
		_progressBar.value = 0.5f;
        gManager.CameraAudio.SoundEffects = _progressBar.value;
	}

    private void ShooterAlive(){
    	playerAlive = true;
    	_progressBar.value = gManager.CameraAudio.SoundEffects;
    }

    private void ChangeValueSlider(){

    	if(playerAlive){
			gManager.CameraAudio.SoundEffects = _progressBar.value;
    	}
    	
    }

    void OnDisable()
	{

	}
}
