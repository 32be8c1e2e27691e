/*
 * Drives the player camera's audio: background music, footsteps per ground type, UI and hit
 * effects, lava, ambient and 3D sources, and a duck that fades other sources while a bullet-hit
 * clip plays. Volumes come from three channels (music, effects and global), each saved to
 * PlayerPrefs; most sources get the channel value times GlobalVolume, reapplied whenever a setter
 * runs. Awake decides whether this camera belongs to the local player, creates missing sources and
 * gathers 3D sounds. Start wires ambient sounds only for the main camera. StartSound then loads
 * the saved volumes and footstep clips, and unknown effect names are loaded from Resources and
 * cached in clips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Klasa za obradu zvukova iz igre i pustanje muzike u pozadini
/// </summary>
public class CameraAudio : MonoBehaviour
{
    
    GameManager gManager; //referenca na GameManager klasu

    public AudioSource effectSource; //AudioSource za izvore zvukova
    AudioSource LavaSFVillage; //AudioSource ugradjen na zvuk lave
    AudioSource receiveHitSource; //Izvor zvuka za pogodak igraca

    AudioClip background; //zvuk koji se pusta u igri u pozadini
    AudioClip walkingAudioBeton,
        walkingAudioMetal,
        walkingAudioPesak,
        walkingAudioSneg,
        walkingAudioTrava,
        walkingAudioDaske,
        walkingAudioVoda,
        walkingAudioZemlja; //Zvukovi koraka za svaku vrstu podloge

    /// <summary>
    /// Loaded only in ls mode and null otherwise, which makes DefaultSound log an error and skip
    /// its random pick.
    /// </summary>
    AudioClip[] walkingSounds;

    public AudioSource audioSourceWalking; //izvor zvuka za korake
    public AudioSource backgroundAudioSource; //audio source na kom se pusta muzika
    public AudioSource announcerAudioSource; //audio source za najavivac
    public AudioSource duckedSource; // audio source na kom se pusta zvuk pogotka dok su ostali zvukovi stisani
    List<AudioSource> allWeaponSources; //Lista audio sourcova igraca koji se stisavaju dok se pusta zvuk pogotka
    /// <summary>
    /// Filled in Awake; GetRandomRifleAudio indexes into it, so an empty array makes that call
    /// throw.
    /// </summary>
    AudioClip[] bulletHits;
    AudioClip finalBlow;

    Vector3 oldPosition = Vector3.zero; //prethodna pozicija igraca

    /// <summary>
    /// Channel values as last set through the properties, saved under the PlayerPrefs keys of the
    /// same names.
    /// </summary>
    float musicInBackground;
    float soundEffects;
    float globalVolume = 1;
    bool mute;

    bool inMove, lastIsMoving; //da li se igrac krece i da li se kretao pri zadnjem pozivu

    /// <summary>
    /// PlayEffect() plays clips[0], so the list must not be empty when it is called.
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>(); //clips koji mogu da se uzmu preko imena

	bool isMine;

    /// <summary>
    /// Filled in Start only on the main camera; stays null elsewhere, which the volume setters
    /// check for.
    /// </summary>
    AmbientSound[] _ambientSounds;
    /// <summary>
    /// TriDeSounds holds the AudioSources of these helpers at matching indexes, with null where a
    /// helper has none.
    /// </summary>
    AmbienceSoundHelper[] _3Dsounds;
    private AudioSource[] TriDeSounds;

    private void Awake()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        // In multiplayer only the camera whose NetworkView reports isMine keeps its Camera,
        // AudioListener and music; every other player's camera neither renders nor hears.
        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (GetComponent<NetworkView>() == null || !GetComponent<NetworkView>().isMine) //ako nije lokalni igrac, iskljuci kameru i zvuk
            {
                isMine = false;

                gameObject.GetComponent<Camera>().enabled = false;
                gameObject.GetComponent<AudioListener>().enabled = false;
                backgroundAudioSource.enabled = false;
            }
            else
            {
                isMine = true;
                // Only the local camera gets a hit source; elsewhere receiveHitSource stays null
                // and the setters skip it.
                receiveHitSource = gameObject.AddComponent<AudioSource>();
            }
        }
        else
        {
            isMine = true;
            receiveHitSource = gameObject.AddComponent<AudioSource>();
        }

        // Added only when not assigned in the Inspector; DuckPlayClip and the duck coroutines use
        // duckedSource without checking it.
        if (announcerAudioSource == null)
        {
            announcerAudioSource = gameObject.AddComponent<AudioSource>();
        }

        if (duckedSource == null)
        {
            duckedSource = gameObject.AddComponent<AudioSource>();
        }

        // Optional lava source found by object name; it stays null when the object or its
        // AudioSource is missing.
        GameObject l = GameObject.Find("Lava");
        if (l != null && l.GetComponent<AudioSource>() != null)
        {
            LavaSFVillage = l.GetComponent<AudioSource>();
        }

        LoadBulletHitClips();

        finalBlow = Resources.Load<AudioClip>("Audio/LightsaberAudio/Effects/kill_enemy");

        // Populate3DSounds must follow this line, because it sizes TriDeSounds from _3Dsounds.
        _3Dsounds = FindObjectsOfType<AmbienceSoundHelper>();
        Populate3DSounds();
    }
    void Start()
    {
        // On any other camera _ambientSounds stays null, so the setters leave ambient sources
        // alone.
        if (gameObject == Helpers.GetMainCameraGO())
        {
            SetupAmbientSounds();
        }
    }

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
            if (value != 0)
            {
                soundEffects = value;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);
            }
            else
            {
                soundEffects = 0;
                PlayerPrefs.SetFloat("SoundEffects", soundEffects);
            }

            // The 3D sources receive the raw value without the GlobalVolume factor, and
            // ChangeSoundToAllAudioSources does nothing in build index 0.
            ChangeSoundToAllAudioSources(value);

            if (audioSourceWalking != null)
            {
                // At 0 the volume is zeroed first, so the check below takes the else branch and
                // keeps it at 0.
                if (soundEffects == 0)
                {
                    audioSourceWalking.volume = 0;
                }

                // The footstep source is set 0.2 below the product when its current volume is
                // above 0.2. With effects 0.8 and global 1, a source at 0.5 becomes 0.6, while a
                // source at 0.1 becomes 0.8.
                if (audioSourceWalking.volume > 0.2f)
                {
                    audioSourceWalking.volume = (soundEffects * GlobalVolume) - 0.2f;
                }
                else
                {
                    audioSourceWalking.volume = (soundEffects * GlobalVolume);
                }
            }

            if (LavaSFVillage != null)
            {
                LavaSFVillage.volume = (soundEffects * GlobalVolume);
            }

            if (receiveHitSource != null)
            {
                receiveHitSource.volume = (soundEffects * GlobalVolume);
            }

            if (_ambientSounds != null && _ambientSounds.Length > 0)
            {
                for (int i = 0; i < _ambientSounds.Length; i++)
                {
                    _ambientSounds[i].AudioSource.volume = soundEffects * GlobalVolume;
                }
            }
        }
    }

    /// <summary>
    /// Glasnoca pozadinske muzike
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

            // The 3D sources also take the music value here, so whichever of the music and effects
            // setters ran last decides their volume.
            ChangeSoundToAllAudioSources(musicInBackground);

            // backgroundAudioSource is not null-checked, so it must be assigned before any of
            // these setters runs.
            backgroundAudioSource.volume = musicInBackground * GlobalVolume;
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
            globalVolume = value;

            // Re-applies the product to the music and effect sources so a global change never
            // needs the per-channel setters.
            backgroundAudioSource.volume = musicInBackground * GlobalVolume;
            effectSource.volume = soundEffects * GlobalVolume;
            if (audioSourceWalking != null) audioSourceWalking.volume = soundEffects * GlobalVolume;
            if (LavaSFVillage != null) LavaSFVillage.volume = soundEffects * GlobalVolume;
            if (receiveHitSource != null) receiveHitSource.volume = soundEffects * GlobalVolume;
            // Unlike the SoundEffects setter, this gives the footstep source the full product with
            // no 0.2 reduction, and it leaves the 3D sources untouched.
            if (_ambientSounds != null)
            {
                for (int i = 0; i < _ambientSounds.Length; i++)
                {
                    _ambientSounds[i].AudioSource.volume = soundEffects * GlobalVolume;
                }
            }
            PlayerPrefs.SetFloat("GlobalVolume", globalVolume);
        }
    }

    /// <summary>
    /// Mute zvuka za pozadinsku muziku i za efekte
    /// </summary>
    public bool Mute
    {
        get
        {
            return mute;
        }
        set
        {
            // The flag is stored first because MuteListener reads the Mute property instead of
            // taking the value as a parameter.
            mute = value;

            MuteListener(backgroundAudioSource);
            MuteListener(effectSource);
            MuteListener(audioSourceWalking);
            MuteListener(LavaSFVillage);
            MuteListener(receiveHitSource);
            // The _3Dsounds check guards the call; Set3DSoundMute itself walks TriDeSounds and
            // skips null entries.
            if (_3Dsounds != null && _3Dsounds.Length > 0)
            {
                Set3DSoundMute(mute);
            }
        }
    }


    void SetupAmbientSounds()
    {
        _ambientSounds = FindObjectsOfType<AmbientSound>();
        if (_ambientSounds.Length > 0)
        {
            for (int i = 0; i < _ambientSounds.Length; i++)
            {
                // Init receives the effects product current at Start; later changes reach these
                // sources through the SoundEffects and GlobalVolume setters.
                _ambientSounds[i].Init(soundEffects * GlobalVolume);
            }
        }
    }


    /// <summary>
    /// Pomocna metoda za muteanje audio sourca
    /// </summary>
    /// <param name="aSource">audiosource koji je potrebno muteati</param>
    void MuteListener(AudioSource aSource)
    {
        if (aSource != null)
        {
            aSource.mute = Mute;
        }
    }

    /// <summary>
    /// Metoda koja hendluje cijeli sound
    /// </summary>
    /// <param name="isAi">da li je igrac u pitanju bot</param>
    public void StartSound(bool isAi)
    {
        //ažuriranje vrijednosti za jačinu muzike i efekata iz kešsa
        //ako nema u kešsu prvi put setuje na osnovnu vrijednost 0.5 (srednji nivo)

        if (PlayerPrefs.HasKey("MusicInBackground"))
        {
            // Order matters here. Music and effects are first multiplied by the current
            // globalVolume (1 by default), and then the GlobalVolume setter reapplies both
            // products with the saved global value.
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


        // Overrides any 0.2 reduction the SoundEffects setter applied, so footsteps start at the
        // full product.
        if (audioSourceWalking != null)
        {
            audioSourceWalking.volume = soundEffects * GlobalVolume;
        }


        // For an AI player this camera's AudioListener is destroyed, leaving listening to other
        // cameras.
        if (isAi)
        {
            AudioListener listener = this.gameObject.GetComponent<AudioListener>();
            Destroy(listener);
        }

        // Footstep clips are loaded last, after the walking volume has been set.
        SetWalkingSounds();
    }

    /// <summary>
    /// Dohvatanje zvukova koraka
    /// HINT: "Resources" folder 
    /// </summary>
    void SetWalkingSounds()
    {
        if (Constants.GAMEMODE == ModType.ls)
        {
            walkingSounds = Resources.LoadAll<AudioClip>("Audio/CharacterSounds/Footsteps");
        }

        walkingAudioBeton = (AudioClip)Resources.Load("Audio/muzika/Beton 1", typeof(AudioClip));
        walkingAudioMetal = (AudioClip)Resources.Load("Audio/muzika/Metal 1", typeof(AudioClip));
        walkingAudioPesak = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
        walkingAudioSneg = (AudioClip)Resources.Load("Audio/muzika/Sneg 1", typeof(AudioClip));
        walkingAudioTrava = (AudioClip)Resources.Load("Audio/muzika/Trava 1", typeof(AudioClip));
        walkingAudioDaske = (AudioClip)Resources.Load("Audio/muzika/Daske 1", typeof(AudioClip));
        walkingAudioVoda = (AudioClip)Resources.Load("Audio/muzika/Voda 1", typeof(AudioClip));
        walkingAudioZemlja = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));

        // With a DefaultSoundEffect in the scene, DefaultSound picks a random ls footstep clip, or
        // logs an error outside ls mode; without one, ls mode still gets a random clip. ChangeWalk
        // can later swap in a ground-specific clip.
        DefaultSoundEffect dSEffect = FindObjectOfType<DefaultSoundEffect>();

        if (dSEffect != null)
        {
            DefaultSound(dSEffect);
        }
        else if (walkingSounds != null)
        {
            audioSourceWalking.clip = walkingSounds[Random.Range(0, walkingSounds.Length)];
        }
    }


    /// <summary>
    /// metoda koja hendla dobavljanje muzike i pustanje u igri
    /// </summary>
    public void SetBackgroundMusic()
    {
        string n = string.Empty;

        background = (AudioClip)Resources.Load(n, typeof(AudioClip));

        if (background == null)
        {
            // In level editor mode no clip is assigned; the Play call below plays whatever clip
            // the source already holds, if any.
            if (Constants.GAMEMODE == ModType.levelEditor)
            {
                background = null;
            }
            else if (Constants.GAMEMODE == ModType.ls)
            {
                background = (AudioClip)Resources.Load("Audio/muzika/light_saber_music_ingame", typeof(AudioClip));
                if (background != null)
                {
                    backgroundAudioSource.clip = background;

                    // InvokeRepeating calls Play at once and then every clip length plus 10 s, so
                    // a 120 s clip restarts every 130 s.
                    InvokeRepeating("InvokePlayBackgroundMusicLightsaber", 0, backgroundAudioSource.clip.length + 10);
                }

            }
            else
            {
                // Other modes take the map's audio path from the maps list at loaded level minus
                // one; a failed load leaves the source's clip unchanged.
                background = (AudioClip)Resources.Load(Helpers.DataCont.allMapsForGame.MapsForGame[Application.loadedLevel - 1].PathToAudio, typeof(AudioClip));

                if (background != null)
                {
                    backgroundAudioSource.clip = background;
                }
            }

        }

        // Loop and Play run for every mode, including the level editor.
        backgroundAudioSource.loop = true;
        backgroundAudioSource.Play();

    }



    void InvokePlayBackgroundMusicLightsaber()
    {
        backgroundAudioSource.Play();
    }

    /// <summary>
    /// Pomocna metoda za pustanje i zaustavljanje koraka
    /// </summary>
    /// <param name="moving">da li je igrac u pokretu</param>
    public void WalkOrStop(bool moving)
    {
        // inMove means a CallWalkSound is scheduled or was cancelled without being cleared;
        // lastIsMoving holds the previous call's argument.
        if (moving)
        {
            // The first moving call after a step or a reset records the position and schedules a
            // footstep 0.3 s later.
            if (!inMove)
            {
                inMove = true;

                oldPosition = transform.position;

                Invoke("CallWalkSound", 0.3f);
            }
            else if (!lastIsMoving)
            {
                // Reached after a stop that cancelled a pending step but left inMove true. This
                // call only clears the flag, and the next moving call schedules the step.
                inMove = false;
            }

            lastIsMoving = true;
        }
        else
        {
            if (audioSourceWalking.isPlaying)
            {
                audioSourceWalking.Stop();
            }

            if (inMove)
            {
                // Cancels the pending step but leaves inMove set; the branch above clears it on
                // the next move.
                CancelInvoke("CallWalkSound");
            }

            lastIsMoving = false;
        }
    }

    /// <summary>
    /// Pomocna metoda za pustanje koraka
    /// </summary>
    void CallWalkSound()
    {
        // Clearing inMove lets the next WalkOrStop(true) schedule another step, so steps repeat
        // about every 0.3 s while moving calls keep arriving.
        inMove = false;

        // Plays only when the player moved more than 0.8 units and fell less than 0.8. From
        // (0,5,0) to (1,4.5,0) the drop is 0.5 and the distance about 1.12, so the step plays.
        if (oldPosition.y - transform.position.y < 0.8f && Vector3.Distance(transform.position, oldPosition) > 0.8f)
        {
            audioSourceWalking.Play();
        }

        // The new position becomes the base for the next step's check.
        oldPosition = transform.position;
    }
    /// <summary>
    /// Pomocna metoda za promjenu koraka za razlicite podloge
    /// </summary>
    /// <param name="ground">povrsina na kojoj se igrac nalazi</param>
    public void ChangeWalk(string ground)
    {
        // Unknown ground names leave the current clip as it is; a new clip is heard from the next
        // Play.
        switch (ground)
        {
            case "beton":
                {
                    audioSourceWalking.clip = walkingAudioBeton;

                    break;
                }

            case "metal":
                {
                    audioSourceWalking.clip = walkingAudioMetal;

                    break;
                }

            case "pesak":
                {
                    audioSourceWalking.clip = walkingAudioPesak;

                    break;
                }

            case "sneg":
                {
                    audioSourceWalking.clip = walkingAudioSneg;

                    break;
                }

            case "trava":
                {
                    audioSourceWalking.clip = walkingAudioTrava;

                    break;
                }

            case "drvo":
                {
                    audioSourceWalking.clip = walkingAudioDaske;

                    break;
                }
            case "voda":
                {
                    audioSourceWalking.clip = walkingAudioVoda;

                    break;
                }
            case "zemlja":
                {
                    audioSourceWalking.clip = walkingAudioZemlja;

                    break;
                }

            default:
                break;
        }
    }

    /// <summary>
    /// Pustanje klika
    /// </summary>
    public void PlayEffect()
    {

        // Reads the property, so a zero effects volume skips the click entirely.
        if (SoundEffects != 0)
        {

            effectSource.clip = clips[0];
            effectSource.volume = soundEffects * GlobalVolume;
            effectSource.Play();
        }
    }

    /// <summary>
    /// Pustanje konkretnog clipa
    /// </summary>
    /// <param name="clipPlay">ime clipa</param>
    public void PlayEffect(string clipPlay)
    {
        // The name "Click" goes to the clips[0] overload instead of a name lookup.
        if (clipPlay == "Click")
        {
            PlayEffect();
        }
        else
        {
            if (SoundEffects != 0)
            {
                AudioClip male = clips.Find(delegate (AudioClip ac)
                {
                    return ac.name == clipPlay;
                });

                // A missed name is loaded from Resources and cached; a failed load is not cached.
                if (male == null)
                {
                    male = (AudioClip)Resources.Load("Audio/muzika/" + clipPlay);
                    if (male != null) clips.Add(male);
                }

                // PlayOneShot lets effects overlap without cutting one another and uses the volume
                // set just above.
                effectSource.clip = male;
                effectSource.volume = SoundEffects * globalVolume;

                effectSource.PlayOneShot(male);
            }
        }
    }

    /// <summary>
    /// Pustanje konkretnog clipa
    /// </summary>
    /// <param name="clip">referenca na clip</param>
    public void PlayEffectClip(AudioClip clip)
    {
        // Null clips are ignored; unlike PlayEffect, a zero effects volume does not skip the call,
        // and the clip plays at volume 0.
        if (clip == null)
        {
            return;
        }

        effectSource.clip = clip;
        effectSource.volume = soundEffects * GlobalVolume;

        effectSource.PlayOneShot(clip);
    }

    public void PlayAnnouncer(string clipPlay)
    {
    }

    /// <summary>
    /// Pustanje pogodjen zvuka
    /// </summary>
    public void PlayReciveHit()
    {
        if (SoundEffects != 0)
        {
            string hitClipName;

            // Random.Range with int bounds excludes 3, so rand is 0, 1 or 2 and the default case
            // is not reached.
            int rand = Random.Range(0, 3);

            switch (rand)
            {
                case 0:
                    hitClipName = "Bol 2";
                    break;
                case 1:
                    hitClipName = "Bol 1";
                    break;
                case 2:
                    hitClipName = "Bol 3";
                    break;
                default:
                    hitClipName = "Bol 2";
                    break;
            }

            AudioClip bolClip = clips.Find(delegate (AudioClip ac)
            {
                return ac.name == hitClipName;
            });

            if (bolClip == null)
            {
                bolClip = (AudioClip)Resources.Load("Audio/muzika/" + hitClipName);
                if (bolClip != null) clips.Add(bolClip);
            }

            // receiveHitSource exists only on the local camera, as set up in Awake.
            receiveHitSource.clip = bolClip;
            receiveHitSource.volume = soundEffects * GlobalVolume;

            receiveHitSource.PlayOneShot(bolClip);
        }
    }

    /// <summary>
    /// oslobadja resurse od zvuka u pozadini i stopira ga
    /// </summary>
    public void UnLoadMusicInBackground()
    {
        backgroundAudioSource.Stop();

        // UnloadAsset frees the clip's data, and background is then cleared so a later call does
        // not unload it again.
        if (background != null)
        {
            Resources.UnloadAsset(background);
        }

        background = null;
    }


    void DefaultSound(DefaultSoundEffect dsEffect)
    {
        if (walkingSounds == null)
        {
            Debug.LogError("Walking sounds is null! Footstep sounds dont exist!");
            return;
        }

        // The int overload excludes the upper bound, so any index from 0 to Length-1 can be
        // picked; an empty array makes this throw.
        audioSourceWalking.clip = walkingSounds[Random.Range(0, walkingSounds.Length)];
    }

    void LoadBulletHitClips()
    {
        if (Constants.GAMEMODE == ModType.ls)
        {
            bulletHits = Resources.LoadAll<AudioClip>("Audio/LightsaberAudio/bullet_hit");
        }
        else
        {
            bulletHits = Resources.LoadAll<AudioClip>("Audio/LightsaberAudio/bullet_hit");
        }
    }

    AudioClip GetRandomRifleAudio()
    {
        // Same exclusive upper bound as DefaultSound: with 4 clips, i is 0 to 3.
        int i = Random.Range(0, bulletHits.Length);
        return bulletHits[i];
    }

    public void GetRandomRifleHit()
    {
        DuckPlayClip(GetRandomRifleAudio());
    }

    public void PlayFinalBlowShot()
    {
        // Goes through PlayEffectClip, so a kill_enemy clip that failed to load plays nothing.
        PlayEffectClip(finalBlow);
        Debug.LogError("Final blow played!");
    }


    void DuckPlayClip(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }
        // The hit clip plays at the full effects product while the other sources fade to 30% of
        // it.
        duckedSource.clip = clip;
        duckedSource.volume = soundEffects * GlobalVolume;

        // The list is rebuilt on each call from every player's first AudioSource; a player object
        // with no AudioSource makes the [0] index throw.
        allWeaponSources = new List<AudioSource>();

        foreach (KeyValuePair<string, GameObject> g in gManager.allPlayers)
        {
            AudioSource ss = g.Value.GetComponents<AudioSource>()[0];
            allWeaponSources.Add(ss);
        }

        // Stopping both named coroutines first restarts the duck when hits arrive close together,
        // so the fade-down starts again from the full product.
        StopCoroutine("CDuckVolumeDown");
        StopCoroutine("CDuckVolumeUp");
        StartCoroutine("CDuckVolumeDown");
    }
    IEnumerator CDuckVolumeDown()
    {
        // With effects 0.5 and global 1, the sources go from 0.5 to 0.15 over 0.2 s, lerped by
        // timer/time each frame.
        float newVolume = soundEffects * GlobalVolume * 0.3f; //sa ovu vrijednost treba setovati

        float initVolume = soundEffects * GlobalVolume;

        float timer = 0;
        float time = 0.2f;
        while (timer < time)
        {
            for (int i = 0; i < allWeaponSources.Count; i++)
            {
                allWeaponSources[i].volume = Mathf.Lerp(initVolume, newVolume, timer / time);
            }

            effectSource.volume = Mathf.Lerp(initVolume, newVolume, timer / time);
            audioSourceWalking.volume = Mathf.Lerp(initVolume, newVolume, timer / time);

            timer += Time.deltaTime;

            yield return null;
        }

        // The loop exits before timer/time reaches 1, so the target is set once here.
        for (int i = 0; i < allWeaponSources.Count; i++)
        {
            allWeaponSources[i].volume = newVolume;
        }
        effectSource.volume = newVolume;
        audioSourceWalking.volume = newVolume;
        // The hit plays only after the fade-down ends; CDuckVolumeUp then waits the clip's length
        // before restoring.
        duckedSource.PlayOneShot(duckedSource.clip);
        StartCoroutine("CDuckVolumeUp");
    }
    IEnumerator CDuckVolumeUp()
    {
        // Waiting the clip length lets the restore begin as the hit ends.
        yield return new WaitForSeconds(duckedSource.clip.length);
        //sa ovu vrijednost treba setovati

        float newVolume = soundEffects * GlobalVolume;

        float initVolume = soundEffects * GlobalVolume * 0.3f;

        float timer = 0;
        float time = 0.2f;
        while (timer < time)
        {
            for (int i = 0; i < allWeaponSources.Count; i++)
            {
                allWeaponSources[i].volume = Mathf.Lerp(initVolume, newVolume, timer / time);
            }

            effectSource.volume = Mathf.Lerp(initVolume, newVolume, timer / time);
            audioSourceWalking.volume = Mathf.Lerp(initVolume, newVolume, timer / time);

            timer += Time.deltaTime;
            // The timer advances twice per frame, so this ramp takes about 0.1 s of real time,
            // half the fade-down.
            timer += Time.deltaTime;

            yield return null;
        }

        // Ends at the full effects product, so the footstep source loses any 0.2 reduction from
        // the SoundEffects setter.
        for (int i = 0; i < allWeaponSources.Count; i++)
        {
            allWeaponSources[i].volume = newVolume;
        }
        effectSource.volume = newVolume;
        audioSourceWalking.volume = newVolume;
    }

    void Set3DSoundMute(bool mute)
    {
        if (TriDeSounds != null && TriDeSounds.Length > 0)
        {
            for (int i = 0; i < TriDeSounds.Length; i++)
            {
                // Entries are null where a helper had no AudioSource.
                if (TriDeSounds[i] != null) TriDeSounds[i].mute = mute;
            }
        }
    }

    void Populate3DSounds()
    {
        // Fills only once: a non-empty TriDeSounds is kept, so helpers found later are not added.
        if (TriDeSounds == null || TriDeSounds.Length == 0)
        {
            TriDeSounds = new AudioSource[_3Dsounds.Length];

            for (int i = 0; i < _3Dsounds.Length; i++)
            {
                AudioSource source = _3Dsounds[i].GetComponent<AudioSource>();
                if (source != null)
                {
                    TriDeSounds[i] = source;
                }
            }
        }
    }

    void ChangeSoundToAllAudioSources(float volume)
    {

        // Skipped in build index 0; elsewhere each 3D source gets the value as given, without
        // GlobalVolume.
        if (Application.loadedLevel != 0)
        {
            if (TriDeSounds != null && TriDeSounds.Length > 0)
            {
                for (int i = 0; i < TriDeSounds.Length; i++)
                {
                    if (TriDeSounds[i] != null) TriDeSounds[i].volume = volume;
                }
            }
        }
    }
}
