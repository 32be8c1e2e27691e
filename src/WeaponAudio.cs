/*
 * Plays firing and reload sounds for an object that holds a weapon. Clips are resolved from
 * Resources paths into a per-instance clip list, and cachedClipName selects which cached clip a
 * shot plays. When this object is the shooter, each shot picks a random path from the selected
 * gun's audio list, and the reload clip is loaded from that gun's reload path. Volume follows
 * CameraAudio.SoundEffects, and nothing plays while CameraAudio is muted.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponAudio : MonoBehaviour {

	private bool isMine = false;
    private bool canIshoot = false;
    private CameraAudio camAudio = null;
    private AudioSource asrc = null;
    public static List<GunClass> allGuns = new List<GunClass>();
    private string cachedClipName = "";
    private AudioClip reloadAudioClip = null;

    /// <summary>
    /// Change Sound on asrc_ 
    /// </summary>
    public string lastWeaponSound = string.Empty;


	/// <summary>
	/// List of Audio Clip
	/// </summary>
	public List<AudioClip> clips = new List<AudioClip>();

    /// <summary>
    /// Weapon REload sound
    /// </summary>
    public string reloadWeaponSound = string.Empty;

	void Awake(){
		
		// Objects without a NetworkView are treated as locally owned.
		if(gameObject.GetComponent<NetworkView>() != null){
			if(gameObject.GetComponent<NetworkView>().isMine){
				isMine = true;
			}else{
				isMine = false;
			}
		}else{
			isMine = true;
		}
        // Without a main camera, camAudio and asrc stay null and canIshoot stays false until
        // StartShooting or PlayReloadSound look them up.
        if (Helpers.GetMainCameraGO() != null)
        {
            camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
            asrc = gameObject.GetComponent<AudioSource>();
            asrc.volume = camAudio.SoundEffects;
            canIshoot = true;
        }
	}

    public void ChangeSound(string weaponSound)
    {
        // An empty path is ignored and leaves lastWeaponSound unchanged.
        if (weaponSound == string.Empty)
        {
            return;
        }
        else
        {
            ChangeWeaponSound(weaponSound);
            lastWeaponSound = weaponSound;
        }
    }

	public void RefreshWeaponSound(){
		 ChangeSound(lastWeaponSound);
	}

    
	public void ChangeWeaponSound(string clipPlay){
        // Nothing is loaded while no CameraAudio is known or the sound-effects volume is zero, so
        // cachedClipName keeps its previous value.
        if(camAudio!=null  && camAudio.SoundEffects != 0)
        {
		bool foundClip = false;
        // Only the last path segment is compared with clip names; for example, "Sounds/Guns/Shot1"
        // matches a cached clip named "Shot1".
        string[] arr = clipPlay.Split('/');
        string tmpName = arr[arr.Length - 1];
        if (this.gameObject== Helpers.GetShooter())
        {
            // When this object is the shooter, the reload clip is loaded again from the selected
            // gun's reload path on every sound change.
            string path = Helpers.GetShooter().GetComponent<CharConnector>().GunSelected.PathToReloadWeaponAudio;
            if (reloadWeaponSound != path)
            {
                reloadWeaponSound = path;
            }

            reloadAudioClip = Resources.Load(reloadWeaponSound) as AudioClip;
        }
		for (int i = 0; i < clips.Count; i ++){
			if(clips[i].name ==  tmpName){
				foundClip = true;
                cachedClipName = clips[i].name;
            }
		}

		// On a miss, the full path is loaded from Resources and the clip is cached. A failed load
		// only logs and leaves cachedClipName as it was.
		if(!foundClip){
            AudioClip clip1 = Resources.Load(clipPlay) as AudioClip;

            if (clip1 != null)
            {
                cachedClipName = clip1.name;
                clips.Add(clip1);
            }
            else
            {
                Debug.Log("Audio clip not found! " + clipPlay);
            }
		}
        }
	}

	public void ReturnFromOptions(){			
		ChangeSound(lastWeaponSound);
	}

	public void StartShooting(){
        if (asrc == null)
        {
            asrc = GetComponent<AudioSource>();
        }

        if (camAudio == null)
        {
            // A child named "Main Camera" is tried first. A scene main camera, when one is found,
            // replaces it and sets the source volume.
            camAudio = transform.FindChild("Main Camera").gameObject.GetComponent<CameraAudio>();
            canIshoot = true;
            if (Helpers.GetMainCameraGO() != null)
            {
                camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();

                asrc.volume = camAudio.SoundEffects;
                canIshoot = true;
            }
        }

        // When the source has no clip, or its clip has one of these listed names, the last weapon
        // sound is resolved again before firing.
        if (asrc.clip == null || asrc.clip.name == "Button 1" || asrc.clip.name == "Kasa" || (asrc.clip.name == "door_opening" || asrc.clip.name == "DoorOpen2"||asrc.clip.name=="BulletCollect"||asrc.clip.name=="CoinCollect"))
        {
            ChangeSound(lastWeaponSound);
        }

        if (canIshoot)
        {
            if (this.gameObject == Helpers.GetShooter())
            {
                string[] str = Helpers.GetShooter().GetComponent<CharConnector>().GunSelected.PathToWeaponAudio;
                // The integer Range excludes its maximum, so with three paths k is 0, 1 or 2. The
                // sound is re-resolved only when the picked path differs from the last one.
                int k = UnityEngine.Random.Range(0, str.Length);
                string tmpSound = str[k];
                if (lastWeaponSound != tmpSound)
                {
                    lastWeaponSound = tmpSound;
                    ChangeSound(lastWeaponSound);
                }
            }

            if (!asrc.enabled)
            {
                asrc.enabled = true;
            }

            // When muted, the method returns after enabling the source but before the volume is
            // applied or anything plays.
            if (camAudio.Mute) { return; }
            asrc.volume = camAudio.SoundEffects;
            // Plays the clip whose name was cached by the last successful ChangeWeaponSound. A
            // name with no matching cached clip plays nothing.
            AudioClip tmpClip = GetClipFromName(cachedClipName);
            if (tmpClip != null)
            {
                 asrc.PlayOneShot(tmpClip, asrc.volume);
            }
        }
	}

    public void StopShooting()
    {
        asrc.Stop();
    }

    /// <summary>
    /// Linear search by clip name; the first match wins, and null is returned when there is none.
    /// </summary>
    private AudioClip GetClipFromName(string clipName)
    {
        for (int i = 0; i < clips.Count; i++)
        {
            if (clips[i].name == clipName)
            {
                return clips[i];
            }
        }
        return null;
    }

    public void PlayReloadSound()
    {
        if (asrc == null)
        {
            asrc = GetComponent<AudioSource>();
        }

        if (camAudio == null)
        {
            camAudio = transform.FindChild("Main Camera").gameObject.GetComponent<CameraAudio>();
            asrc.volume = camAudio.SoundEffects;

            if (Helpers.GetMainCameraGO() != null)
            {
                camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();

                asrc.volume = camAudio.SoundEffects;
            }
        }

        if (camAudio.Mute) { return; }

        asrc.volume = camAudio.SoundEffects;

        // reloadAudioClip is set only in ChangeWeaponSound when this object is the shooter, so on
        // any other object nothing plays here.
        if (reloadAudioClip != null)
            asrc.PlayOneShot(reloadAudioClip);
    }

}
