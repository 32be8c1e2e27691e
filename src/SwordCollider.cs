/*
 * Applies melee damage when this trigger touches another player. SetMe must run first to store the
 * owner, the manager and the weapon data and to load the impact sounds. OnTriggerEnter then uses
 * them whenever canTrigger is set.
 */
using UnityEngine;

public class SwordCollider : MonoBehaviour
{

    GameObject owner;

    GunClass myGunData;
    GameManager manager;

    public bool canTrigger;

    AudioClip[] allClipsForHit;

    public void SetMe(GameObject me, GameManager man, GunClass gClass)
    {
        owner = me;
        manager = man;
        myGunData = gClass;

        LoadAudioClips();
    }

    void OnTriggerEnter(Collider other)
    {
        // Hits count only while canTrigger is true, and that flag is set from outside this class.
        if (canTrigger == false)
            return;

        if (other.tag == "Player")
        {
            if (owner != null)
            {
                // The owner's own collider is ignored.
                if (other.gameObject != owner)
                {
                    HealthAndDamage hp = other.GetComponent<HealthAndDamage>();
                    hp.myAttacker = owner.name;

                    // The target gets the weapon's Damage, the hit value from manager.GetHited,
                    // and the owner's NetworkView ID as a string.
                    hp.JustHited(myGunData.Damage, manager.GetHited(transform, other.transform), owner.GetComponent<NetworkView>().viewID.ToString());
                    manager.cAudio.PlayEffectClip(GetRandomClip());
                }
            }
            else
            {
                // When no owner is set, the box collider is switched off, so later touches raise
                // no trigger events.
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    AudioClip GetRandomClip()
    {
        // With int arguments, Random.Range excludes the upper bound, so r is 0 to 4 for the five
        // clips.
        int r = Random.Range(0, allClipsForHit.Length);
        return allClipsForHit[r];
    }


    void LoadAudioClips()
    {
        allClipsForHit = new AudioClip[5];

        allClipsForHit[0] = (AudioClip)Resources.Load("Audio/LightsaberAudio/LS_Sounds_Weapon/sword_impact1", typeof(AudioClip));
        allClipsForHit[1] = (AudioClip)Resources.Load("Audio/LightsaberAudio/LS_Sounds_Weapon/sword_impact2", typeof(AudioClip));
        allClipsForHit[2] = (AudioClip)Resources.Load("Audio/LightsaberAudio/LS_Sounds_Weapon/sword_impact3", typeof(AudioClip));
        allClipsForHit[3] = (AudioClip)Resources.Load("Audio/LightsaberAudio/LS_Sounds_Weapon/sword_impact4", typeof(AudioClip));
        allClipsForHit[4] = (AudioClip)Resources.Load("Audio/LightsaberAudio/LS_Sounds_Weapon/sword_impact5", typeof(AudioClip));

    }

}
