/*
 * Keeps two AudioSources on this object, one for looped background music and one for effects, and
 * saves the music, effect, global volume and mute settings in PlayerPrefs. Awake must run first:
 * it gets the effect source, adds the music source, then restores or seeds each setting through
 * the property setters, which need both sources to exist. Each source's volume is its own level
 * times GlobalVolume. Effects play through Play and PlayEffect, which cache loaded clips in clips
 * and pick the Resources folder by game mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraAudioMainMenuLE : MonoBehaviour
{
    /// <summary>
    /// Added at runtime by Awake, Mute or PlayBackgroundMusicMain when missing; it plays the
    /// looping music.
    /// </summary>
    AudioSource backgroundSource;
    /// <summary>
    /// The AudioSource already on this GameObject, used for clicks and effects.
    /// </summary>
    AudioSource effectSource;


    float musicInBackground;
    float soundEffects;
    float globalVolume = 1f;
    bool mute = false;

    /// <summary>
    /// Clip cache searched by name in PlayEffect. Awake appends the click clip, and outside the
    /// level editor three more clips from the lightsaberSounds folder.
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>();

    public float SoundEffects
    {
        get { return soundEffects; }
        set {
            // A zero level is stored and saved, but the source volume is left unchanged. Play and
            // PlayEffect skip playback while the level is zero, so nothing is heard.
            if (value != 0)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Promenio Effects");
                soundEffects = value;
                // Example: effects 0.5 with global 0.8 gives a source volume of 0.4.
                effectSource.volume = soundEffects * GlobalVolume;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);

            }
            else
            {
                soundEffects = 0;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);
            }


        }
    }
    public float MusicInBackground
    {
        get { return musicInBackground; }
        set
        {
            musicInBackground = value;
            backgroundSource.volume = musicInBackground * GlobalVolume;
            PlayerPrefs.SetFloat("MusicInBackground", musicInBackground);


        }
    }

    public float GlobalVolume
    {
        get { return globalVolume; }
        set
        {
            // Rescales both sources from their stored levels. The stored music and effect levels
            // stay unchanged.
            globalVolume = value;
            backgroundSource.volume = musicInBackground * GlobalVolume;
            effectSource.volume = soundEffects * GlobalVolume;
            PlayerPrefs.SetFloat("GlobalVolume", globalVolume);
        }
    }

    public bool Mute
    {
        get { return mute; }
        set
        {
            // Sources are fetched or added here so that Mute still works if it is set before Awake
            // has run.
            if (effectSource == null)
            {
                effectSource = GetComponent<AudioSource>();
            }
            if (backgroundSource == null)
                backgroundSource = gameObject.AddComponent<AudioSource>();

            mute = value;
            backgroundSource.mute = mute;
            effectSource.mute = mute;

            if (mute)
            {
                PlayerPrefs.SetInt("MuteSound", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MuteSound", 0);
            }
        }
    }
    public void Play()
    {
        if (effectSource == null)
        {
            return;
        }

        // clips[0] is whichever entry comes first. It is Awake's click clip only when the list
        // starts empty.
        if (SoundEffects != 0)
        {
            effectSource.clip = clips[0];
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.Play();
        }
    }
    public void PlayEffect(string clipPlay)
    {
        if (SoundEffects != 0)
        {


            // Null entries are skipped, so a name whose load failed is looked up in Resources
            // again on the next call.
            AudioClip clip = clips.Find(ac => ac != null && ac.name == clipPlay);
            if (clip == null)
            {
                if (Constants.GAMEMODE != ModType.levelEditor)
                    clip = (AudioClip)Resources.Load("Audio/muzika/" + clipPlay);
                else
                    clip = (AudioClip)Resources.Load("Audio/LevelEditor/" + clipPlay);
                clips.Add(clip);

            }
            effectSource.Stop();
            effectSource.clip = clip;
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.PlayOneShot(clip);
        }
    }

    private void Awake()
    {
        effectSource = GetComponent<AudioSource>();
        // The music source must exist before the MusicInBackground setter below writes its volume.
        if (backgroundSource == null)
            backgroundSource = gameObject.AddComponent<AudioSource>();



        // Each missing key is seeded with a default and saved: music 0.5, effects 0.5, global 1,
        // unmuted.
        if (PlayerPrefs.HasKey("MusicInBackground"))
        {
            MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
        }
        else
        {
            MusicInBackground = .5f;
            PlayerPrefs.SetFloat("MusicInBackground", MusicInBackground);
        }


        if (PlayerPrefs.HasKey("SoundEffects"))
        {
            // A saved nonzero value goes through the setter, which also sends the analytics design
            // event on every launch.
            SoundEffects = PlayerPrefs.GetFloat("SoundEffects");
        }
        else
        {
            SoundEffects = 0.5f;
            PlayerPrefs.SetFloat("SoundEffects", SoundEffects);
        }
        if (PlayerPrefs.HasKey("GlobalVolume"))
        {

            GlobalVolume = PlayerPrefs.GetFloat("GlobalVolume");

        }
        else
        {
            GlobalVolume = 1;
            PlayerPrefs.SetFloat("GlobalVolume", GlobalVolume);
        }

        if (PlayerPrefs.HasKey("MuteSound"))
        {


            int number = PlayerPrefs.GetInt("MuteSound");
            if (number == 1)
            {
                Mute = true;
            }
            else
            {
                Mute = false;
            }
        }
        else
        {
            Mute = false;
            PlayerPrefs.SetInt("MuteSound", 0);
        }
        AudioClip myClipClick;
        // Outside the level editor the click and three pop-up and confirm clips are preloaded. The
        // editor loads only its own click.
        if (Constants.GAMEMODE != ModType.levelEditor)
        {
            myClipClick = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
            clips.Add(myClipClick);
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.clip = myClipClick;
            AudioClip clip = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/popUp_screen2");
            clips.Add(clip);
            AudioClip clipReverse = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/popUp_screen_reverse");
            clips.Add(clipReverse);
            AudioClip confirmClip = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/confirm_button");
            clips.Add(confirmClip);
        }
        else
        {
            myClipClick = (AudioClip)Resources.Load("Audio/LevelEditor/click", typeof(AudioClip));
            clips.Add(myClipClick);
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.clip = myClipClick;

        }



    }

    public void PlayBackgroundMusicMain()
    {
        if (backgroundSource == null)
            backgroundSource = gameObject.AddComponent<AudioSource>();
        AudioClip myClip;
        // Hunter mode and the other non-editor modes both use the main-menu path. Only the level
        // editor uses its own music track.
        if (Constants.GAMEMODE != ModType.hunter && Constants.GAMEMODE != ModType.levelEditor)
            myClip = (AudioClip)Resources.Load(Helpers.DataCont.mainMenuAudioPath, typeof(AudioClip));
        else
        {
            if (Constants.GAMEMODE == ModType.levelEditor)
                myClip = (AudioClip)Resources.Load("Audio/LevelEditor/editor_music_1", typeof(AudioClip));
            else
                myClip = (AudioClip)Resources.Load(Helpers.DataCont.mainMenuAudioPath, typeof(AudioClip));


        }

        backgroundSource.volume = musicInBackground * GlobalVolume;
        backgroundSource.clip = myClip;
        backgroundSource.Play();
        // Loop is set after Play has started. The playing source picks it up and repeats the clip
        // when it reaches the end.
        backgroundSource.loop = true;


    }
}
