/*
 * Plays main-menu music and UI effects. Awake reads the saved music, effects, global and mute
 * settings from PlayerPrefs (defaults 0.5, 0.5, 1 and unmuted) through the properties, which apply
 * them to two sources and save them back, and then loads the button and popup clips into clips.
 * The effects source is the object's own AudioSource, and the music source is added at runtime.
 * PlayBackgroundMusicMain must be called to pick and start the menu track, and PlayEffect loads
 * unknown names from Resources when they are first requested.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Klasa za zvuk od main menu-a
/// </summary>
public class CameraAudioMainMenu : MonoBehaviour
{
    /// <summary>
    /// Created with AddComponent by Awake, Mute or PlayBackgroundMusicMain, whichever needs it
    /// first.
    /// </summary>
    AudioSource backgroundSource; //AudioSource za pozadinsku muziku
    /// <summary>
    /// Taken with GetComponent in Awake or Mute; Play returns early while it is null.
    /// </summary>
    AudioSource effectSource; //AudioSource za efekte

    float musicInBackground; //glasnoca za pozadinsku muziku
    float soundEffects; //glasnoca za efekte
    float globalVolume = 1;
    bool mute;  //mute 

    /// <summary>
    /// Clips are looked up by name; Play() always uses index 0.
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>(); //dohvatanje clipsa po imenu

    /// <summary>
    /// Jacina efekta
    /// </summary>
    public float SoundEffects
    {
        get
        {
            return soundEffects;
        }
        set
        {
            // Zero is stored and saved, but the source's volume is left as it was; Play and
            // PlayEffect check for 0 and skip instead.
            if (value != 0)
            {
                soundEffects = value;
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

    /// <summary>
    /// Jacina pozadinske muzike
    /// </summary>
    public float MusicInBackground
    {
        get
        {
            return musicInBackground;
        }
        set
        {
            musicInBackground = value;
            // backgroundSource must exist before this runs; Awake creates it before the first
            // assignment.
            backgroundSource.volume = musicInBackground * GlobalVolume;
            PlayerPrefs.SetFloat("MusicInBackground", musicInBackground);
        }
    }

    /// <summary>
    /// Puna glasnoca
    /// </summary>
    public float GlobalVolume
    {
        get
        {
            return globalVolume;
        }
        set
        {
            // Reapplies both products: with music 0.5 and global 0.8 the music source plays at
            // 0.4.
            globalVolume = value;

            backgroundSource.volume = musicInBackground * GlobalVolume;
            effectSource.volume = soundEffects * GlobalVolume;
            PlayerPrefs.SetFloat("GlobalVolume", globalVolume);
        }
    }

    /// <summary>
    ///Muteanje zvuka za pozadinsku muziku i efekte
    /// </summary>
    public bool Mute
    {
        get
        {
            return mute;
        }
        set
        {
            // Either source is created when missing, so this setter works even if called before
            // Awake has set them up.
            if (effectSource == null)
            {
                effectSource = GetComponent<AudioSource>();
            }
            if (backgroundSource == null)
            {
                backgroundSource = gameObject.AddComponent<AudioSource>();
            }

            mute = value;

            backgroundSource.mute = mute;
            effectSource.mute = mute;

            // Stored as an int, 1 for muted and 0 otherwise, because PlayerPrefs has no bool type.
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

    /// <summary>
    /// Play Effect na instaliran clip
    /// </summary>
    public void Play()
    {

        if (effectSource == null)
        {
            return;
        }

        // A zero effects volume skips the click entirely.
        if (SoundEffects != 0)
        {

            effectSource.clip = clips[0];
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.Play();
        }
    }

    /// <summary>
    /// Play Effect na data clip
    /// </summary>
    /// <param name="clipPlay">ime clipa</param>
    public void PlayEffect(string clipPlay)
    {
        if (SoundEffects != 0)
        {
            AudioClip male = clips.Find(delegate (AudioClip ac)
            {
                // Null entries are skipped, because a failed load below still adds null to the
                // list.
                return ac != null && ac.name == clipPlay;
            });

            if (male == null)
            {
                male = (AudioClip)Resources.Load("Audio/muzika/lightsaberSounds/" + clipPlay);
                clips.Add(male);
            }

            // Stop cuts any clip started by Play(); PlayOneShot then plays the new one at the
            // volume set just above.
            effectSource.Stop();
            effectSource.clip = male;
            effectSource.volume = soundEffects * GlobalVolume;

            effectSource.PlayOneShot(male);
        }
    }

    /// <summary>
    /// Metoda koju hendla cijeli audio
    /// </summary>
    void Awake()
    {

        // Both sources must exist before the property assignments below, because the setters write
        // to them without null checks.
        effectSource = GetComponent<AudioSource>();
        if (backgroundSource == null)
        {
            backgroundSource = gameObject.AddComponent<AudioSource>();
        }

        //ažuriranje vrijednosti za jačinu muzike i efekata iz kešsa
        //ako nema u kešsu prvi put setuje na osnovnu vrijednost 0.5 (srednji nivo)
        if (PlayerPrefs.HasKey("MusicInBackground"))
        {
            // Music and effects are multiplied by globalVolume, still 1 at this point; the
            // GlobalVolume setter below reapplies both once the saved global value is loaded.
            MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
        }
        else
        {
            MusicInBackground = 0.5f;
            PlayerPrefs.SetFloat("MusicInBackground", MusicInBackground);
        }

        if (PlayerPrefs.HasKey("SoundEffects"))
        {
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
            // Any stored value other than 1 means unmuted.
            int mute = PlayerPrefs.GetInt("MuteSound");

            if (mute == 1)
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

        // Added after any clips already in the list; with an empty list it becomes clips[0], the
        // clip Play() uses.
        AudioClip c = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
        clips.Add(c);

        // Applies the effects volume again, which covers the zero case where the SoundEffects
        // setter leaves the source volume unchanged.
        effectSource.volume = soundEffects * GlobalVolume;
        effectSource.clip = c;

        AudioClip p = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/popUp_screen2");
        clips.Add(p);

        AudioClip r = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/popUp_screen_reverse");
        clips.Add(r);

        AudioClip co = Resources.Load<AudioClip>("Audio/muzika/lightsaberSounds/confirm_button");
        clips.Add(co);
    }

    /// <summary>
    /// Pustanje muzike u pozadini
    /// </summary>
    public void PlayBackgroundMusicMain()
    {
        if (backgroundSource == null)
        {
            backgroundSource = gameObject.AddComponent<AudioSource>();
        }

        AudioClip background;
        // Drops the last four characters of the stored path, since Resources.Load paths have no
        // file extension: "theme.ogg" becomes "theme". A path shorter than four characters makes
        // Remove throw.
        string s = Helpers.DataCont.mainMenuAudioPath.Remove(Helpers.DataCont.mainMenuAudioPath.Length - 4, 4);
        // Hunter and every other non-editor mode load from the same Main Music path; only the
        // level editor uses its own track.
        if (Constants.GAMEMODE != ModType.hunter && Constants.GAMEMODE != ModType.levelEditor)
        {
            background = (AudioClip)Resources.Load("Audio/Main Music/" + s, typeof(AudioClip));
        }
        else if (Constants.GAMEMODE == ModType.levelEditor)
        {
            background = (AudioClip)Resources.Load("Audio/LevelEditor/editor_music_1", typeof(AudioClip));
        }
        else
        {
            background = (AudioClip)Resources.Load("Audio/Main Music/" + s, typeof(AudioClip));
        }

        backgroundSource.volume = musicInBackground * GlobalVolume;
        backgroundSource.clip = background;
        // A failed load leaves the clip null, so Play starts nothing; loop is set after Play and
        // still applies to the playing source.
        backgroundSource.Play();
        backgroundSource.loop = true;
    }
}
