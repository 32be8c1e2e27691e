/*
 * Plays an animation clip with a sound on a target Animation when objects tagged Player or
 * MovableObject pass through this trigger. In Enter and EnterAndExit modes, a list of occupants
 * makes the entry clip play only for the first arrival. In EnterAndExit mode, the exit clip plays
 * when the last occupant leaves. Start prepares an AudioSource on the animated object, and
 * PlayDoorSound takes its volume from the main camera's CameraAudio. Start must run before any
 * trigger callback, because the list and tag set are created there.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class TriggerAnimation : MonoBehaviour
{
    public enum TriggerType
    {
        Enter,
        Exit,
        Stay,
        EnterAndExit
    }

    CameraAudio _camAudio;
    AudioSource _audioSource;
    public Animation animComponent;
    public AnimationClip clip;
    public AnimationClip clipExit;
    List<string> transformTags;

    List<GameObject> playersInsideCollider;

    public TriggerType eventType = TriggerType.Enter;

    public bool networkSync = true;

    void Start()
    {
        playersInsideCollider = new List<GameObject>();
        // The sound plays from the animated object, and an AudioSource is added there if none
        // exists.
        _audioSource = animComponent.GetComponent<AudioSource>();

        if (_audioSource == null)
        {
            _audioSource = animComponent.gameObject.AddComponent<AudioSource>();
        }

        _audioSource.clip = Resources.Load<AudioClip>("Audio/LightsaberAudio/Ambient/door_open");

        // Moving this object to the Ignore Raycast layer keeps raycasts from hitting the trigger
        // volume.
        gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        transformTags = new List<string>();
        transformTags.Add("Player");
        transformTags.Add("MovableObject");
    }

    bool CheckIfTagIsValid(string _tag)
    {
        if (transformTags.Contains(_tag))
        {
            return true;
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (eventType == TriggerType.Enter && CheckIfTagIsValid(other.transform.tag))
        {
            // The same object is counted only once, even if its enter event fires again.
            if (!playersInsideCollider.Contains(other.gameObject))
            {
                // For example, two players: the first arrival plays clip and the second is only
                // added. The first to leave leaves one occupant and nothing plays. The second to
                // leave empties the list, and clipExit plays in EnterAndExit mode.
                if (playersInsideCollider.Count == 0)
                {
                    PlayAnimation(clip);
                }

                playersInsideCollider.Add(other.gameObject);
            }
        }
        else if (eventType == TriggerType.EnterAndExit && CheckIfTagIsValid(other.transform.tag))
        {
            if (!playersInsideCollider.Contains(other.gameObject))
            {
                if (playersInsideCollider.Count == 0)
                {
                    PlayAnimation(clip);
                }

                playersInsideCollider.Add(other.gameObject);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (eventType == TriggerType.Stay && CheckIfTagIsValid(other.transform.tag))
        {
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Removal runs for every mode. The list only fills in Enter and EnterAndExit modes, so in
        // Exit mode the count is always zero and every valid exit plays clip.
        if (playersInsideCollider.Contains(other.gameObject))
        {
            playersInsideCollider.Remove(other.gameObject);
        }

        if (playersInsideCollider.Count == 0)
        {
            if (eventType == TriggerType.Exit && CheckIfTagIsValid(other.transform.tag))
            {
                if (playersInsideCollider.Count == 0)
                {
                    PlayAnimation(clip);
                }
            }
            else if (eventType == TriggerType.EnterAndExit && CheckIfTagIsValid(other.transform.tag))
            {
                if (playersInsideCollider.Count == 0)
                {
                    PlayAnimation(clipExit);
                }
            }
        }
    }

    private void PlayAnimation(AnimationClip anim)
    {
        // Requires animComponent and clip to be set. The sound starts before the animation.
        if (animComponent != null && clip != null)
        {
            PlayDoorSound();
            animComponent.clip = anim;
            animComponent.Play();
        }
        else
        {
            Debug.LogError("Component or clip is null!");
        }
    }

    void PlayDoorSound()
    {
        // Without a main camera the sound is skipped, but the animation still plays.
        if (Helpers.GetMainCameraGO() == null)
        {
            return;
        }

        if (!_camAudio)
        {
            _camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
        }

        // The volume follows the SoundEffects value on the main camera's CameraAudio, read again
        // on each play.
        _audioSource.volume = _camAudio.SoundEffects;
        _audioSource.Play();
    }
}
