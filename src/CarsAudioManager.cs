/*
 * Owns two AudioSource components on its GameObject, one looping the background music and one
 * shared by all one-shot effects, and loads its clips from Resources under CarsMod/Audio. Awake
 * adds the sources and then calls LoadMusic, which fetches the clips, restores both volumes from
 * PlayerPrefs (0.5 when a key is absent) and starts the music. The MusicVolume and EffectsVolume
 * setters push the value to their source and save it, so a settings control only needs to assign
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarsAudioManager : MonoBehaviour
{
    AudioClip backgroundMusic;
    AudioSource backgroundAudioSource;
    AudioSource effectsAudioSource;

    /// <summary>
    /// Filled by Resources.LoadAll in LoadMusic, so its length depends on the clips in the
    /// EngineSounds folder, not on the Inspector.
    /// </summary>
    [HideInInspector] public AudioClip[] engineClips;
    [HideInInspector] public AudioClip skidClip;
    [HideInInspector] public AudioClip startEngine;
    [HideInInspector] public AudioClip speedBoostClip;
    [HideInInspector] public AudioClip buttonClick;
    [HideInInspector] public AudioClip countDownClip;
    [HideInInspector] public AudioClip pickupClip;
    [HideInInspector] public AudioClip teslaClip;
    [HideInInspector] public AudioClip oilClip;
    [HideInInspector] public AudioClip freezeClip;
    [HideInInspector] public AudioClip freezeingClip;
    [HideInInspector] public AudioClip missileClip;
    [HideInInspector] public AudioClip explosionClip;
    [HideInInspector] public AudioClip shieldClip;
    [HideInInspector] public AudioClip[] impactClips;

    float musicVolume;
    float effectsVolume;   
    static Dictionary<string, int> tf;

    public float MusicVolume
    {
        get
        {
            return musicVolume;
        }
        // Writes straight to backgroundAudioSource, so it can only be set after Awake has created
        // the source; the value is saved under the same key LoadMusic reads back.
        set
        {
            musicVolume = value;
            backgroundAudioSource.volume =  musicVolume;
            PlayerPrefs.SetFloat("MusicInBackground", musicVolume);
        }
    }

    public float EffectsVolume
    {
        get
        {
            return effectsVolume;
        }
        set
        {
            effectsVolume = value;
            effectsAudioSource.volume =  effectsVolume;
            PlayerPrefs.SetFloat("SoundEffects", effectsVolume);
        }
    }



    public void Awake()
    {
        // Both sources must exist before LoadMusic runs, because the volume setters and
        // UnLoadMusicInBackground write to them.
        if (backgroundAudioSource == null)
            backgroundAudioSource = gameObject.AddComponent<AudioSource>();
        backgroundAudioSource.playOnAwake = false;

        if (effectsAudioSource == null)
            effectsAudioSource = gameObject.AddComponent<AudioSource>();
        effectsAudioSource.playOnAwake = false;

        LoadMusic();
    }
  
    public void LoadMusic()
    {
        // Stopping and releasing the current track first lets LoadMusic be called again to restart
        // the music without keeping the old clip loaded.
        UnLoadMusicInBackground();
        backgroundMusic = Resources.Load("CarsMod/Audio/Music/cars_music") as AudioClip;

        skidClip = Resources.Load("CarsMod/Audio/Sounds/skidClip") as AudioClip;
        startEngine = Resources.Load("CarsMod/Audio/Sounds/start") as AudioClip;
        buttonClick = Resources.Load("CarsMod/Audio/Sounds/click") as AudioClip;
        countDownClip = Resources.Load("CarsMod/Audio/Sounds/CountDown") as AudioClip;
        speedBoostClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/speedBoost") as AudioClip;
        teslaClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/teslaClip") as AudioClip;
        oilClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/oilClip") as AudioClip;
        freezeClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/freezeClip") as AudioClip;
        freezeingClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/freezeingClip") as AudioClip;
        explosionClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/explosionClip") as AudioClip;
        missileClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/missileClip") as AudioClip;
        shieldClip = Resources.Load("CarsMod/Audio/Sounds/Boosters/shieldClip") as AudioClip;
        engineClips = Resources.LoadAll<AudioClip>("CarsMod/Audio/EngineSounds");     
        impactClips = Resources.LoadAll<AudioClip>("CarsMod/Audio/Sounds/Impacts");
        

        // A stored value wins; otherwise the default 0.5 is applied and saved, so the next load
        // finds the key.
        if (PlayerPrefs.HasKey("MusicInBackground"))
            MusicVolume = PlayerPrefs.GetFloat("MusicInBackground");
        else
        {
            MusicVolume = .5f;
            PlayerPrefs.SetFloat("MusicInBackground", MusicVolume);
        }

        if (PlayerPrefs.HasKey("SoundEffects"))
            EffectsVolume = PlayerPrefs.GetFloat("SoundEffects");
        else
        {
            EffectsVolume = .5f;
            PlayerPrefs.SetFloat("SoundEffects", EffectsVolume);
        }

        backgroundAudioSource.volume = musicVolume;
        backgroundAudioSource.clip = backgroundMusic;
        backgroundAudioSource.Play();
        backgroundAudioSource.loop = true;
    }


    /// <summary>
    /// Picks a clip by name and plays it on the single effects source, so a new effect cuts off one
    /// still playing. Nothing plays while effects volume is 0. A name not in the switch leaves the
    /// previously assigned clip in place and plays that again.
    /// </summary>
    public void PlayEffect(string clipName)
    {
        if(EffectsVolume != 0)
        {
            switch (clipName)
            {
                case "startEngine":
                    effectsAudioSource.clip = startEngine;
                    break;
                case "buttonClick":
                    effectsAudioSource.clip = buttonClick;
                    break;
                case "countDownClip":
                    effectsAudioSource.clip = countDownClip;
                    break;
                case "pickupClip":
                    effectsAudioSource.clip = pickupClip;
                    break;
                default:
                    break;
            }

            effectsAudioSource.volume = effectsVolume;
            effectsAudioSource.Play();
        }
    }

    /// <summary>
    /// Leaves backgroundMusic null until LoadMusic loads the clip again.
    /// </summary>
    public void UnLoadMusicInBackground()
    {
        backgroundAudioSource.Stop();
        Resources.UnloadAsset(backgroundMusic);
        backgroundMusic = null;
    }
}
