/*
 * Physics object that can be picked up, held and thrown. SetupParenting, SetupParentingSingle and
 * SetupFire only pass this object's ID to the MovableObjectsController, while SetParent and Fire
 * change the object's state. While held, Update eases it toward its parent. When it is released
 * and moving, it damages the shooter it touches and plays a random hit clip on collision.
 */
using UnityEngine;
using UnityEngine.UI;
public class MovableObject : MonoBehaviour
{
    /// <summary>
    /// Reported as the damage source when no owner view ID has been recorded.
    /// </summary>
    public string objectName = "container";
    private GameManager manager;
    private MovableObjectsController movableObjectController;
    private Rigidbody rBody;
    private BoxCollider boxCollider;
    private MeshRenderer childMeshRenderer;
    private ParticleSystem inhaleParticles;

    public string OwnersViewId = string.Empty;
    public GameObject parentObj;
    public bool PickedUp { get; set; }
    public Vector3 Position = new Vector3();
    public Quaternion Rotation = new Quaternion();
    public bool IsActive = true;
    public int ID;
    private AudioSource audio;
    private CameraAudio camAudio;
    private AudioClip[] audioClips;
    /// <summary>
    /// Damage passed to JustHited on each qualifying trigger hit.
    /// </summary>
    private int hitDamage = 30;

    
    void Start ()
    {
        manager = FindObjectOfType<GameManager>();
        movableObjectController = FindObjectOfType<MovableObjectsController>();
        // The first child must carry a MeshRenderer; it is shown while the object is held and
        // hidden after Fire.
        childMeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
        inhaleParticles = GetComponentInChildren<ParticleSystem>();
        inhaleParticles.Stop();
        boxCollider = GetComponent<BoxCollider>();
        rBody = GetComponent<Rigidbody>();
        // Clips are loaded once here; PlayAudioSound picks among them.
        audioClips = Resources.LoadAll<AudioClip>("Audio/LightsaberAudio/Effects/MovableObjectsHit");
    }
    
	void Update ()
    {
		if(PickedUp)
        {
            // At 60 fps the factor is 5 × 0.0167 ≈ 0.083, so each frame closes about 8% of the
            // remaining distance to the parent.
            transform.position = Vector3.Lerp(transform.position, transform.parent.position, 5 * Time.deltaTime);
        }	
	}

    private bool init;
    public void SetupParenting(string ownersNetworkViewID)
    {
        movableObjectController.CallSetParent(ID, ownersNetworkViewID);
    }
    
    public void SetupParentingSingle(string ownersName)
    {
        movableObjectController.SetParentOfMovableObjectSinglePlayer(ID, ownersName);
    }

    public void SetupFire()
    {
        movableObjectController.CallFire(ID);
    }

    public void SetParent(GameObject parent, string ownersNetworkViewID)
    {
        PickedUp = true;
        // The collider is off and gravity and velocities are cleared so that only the lerp in
        // Update moves the held object.
        boxCollider.enabled = false;
        OwnersViewId = ownersNetworkViewID;
        childMeshRenderer.enabled = true;
        inhaleParticles.Play();
        rBody.useGravity = false;
        rBody.velocity = Vector3.zero;
        rBody.angularVelocity = Vector3.zero;
        parentObj = parent;
        transform.SetParent(parent.transform);
        transform.rotation = parent.transform.rotation;
    }

    public void Fire(Vector3 dir)
    {
        childMeshRenderer.enabled = false;
        inhaleParticles.Stop();
        // The impulse is dir × 40, so a unit direction changes velocity by 40 divided by the
        // body's mass.
        rBody.AddForce(dir * 40, ForceMode.Impulse);
        // OwnersViewId is kept, so later hits still credit the last holder.
        transform.parent = null;
        parentObj = null;
        rBody.useGravity = true;
        boxCollider.enabled = true;
        PickedUp = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a released object moving faster than 0.5 can deal damage.
        if(!PickedUp)
        {
            if(rBody.velocity.magnitude > 0.5f)
            {
                if (other.tag == "Player" && other.gameObject == Helpers.GetShooter())
                {
                    if(!string.IsNullOrEmpty(OwnersViewId))
                        other.GetComponent<HealthAndDamage>().JustHited(hitDamage, manager.GetHited(this.transform, other.transform), OwnersViewId);
                    else
                        other.GetComponent<HealthAndDamage>().JustHited(hitDamage, manager.GetHited(this.transform, other.transform), objectName);

                }
                else if(other.tag == "TemeColider" && other.transform.parent.gameObject == Helpers.GetShooter())
                {
                    if (!string.IsNullOrEmpty(OwnersViewId))
                        other.transform.parent.GetComponent<HealthAndDamage>().JustHited(hitDamage, manager.GetHited(this.transform, other.transform), OwnersViewId);
                    else
                        other.transform.parent.GetComponent<HealthAndDamage>().JustHited(hitDamage, manager.GetHited(this.transform, other.transform), objectName);
                }
            }
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Skips collisions that arrive before Start has assigned the body.
        if (!rBody) return;

        // Sound needs speed above 2, a higher bar than the 0.5 used for damage.
        if (rBody.velocity.magnitude > 2 && !PickedUp)
        {
            PlayAudioSound();
        }
    }

    private void PlayAudioSound()
    {
        // The AudioSource is created on the first sound. Without a main camera the sound is
        // skipped and setup is tried again on the next hit.
        if (audio == null)
        {
            if (Helpers.GetMainCameraGO() == null)
            {
                return;
            }
            camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
            audio = gameObject.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            audio.loop = false;
            audio.maxDistance = 100;
            audio.spatialBlend = 1;
        }
        // Volume is read again before each play, so changes to SoundEffects take effect.
        audio.volume = camAudio.SoundEffects;

        // The integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1 or
        // 2.
        audio.clip = audioClips[Random.Range(0, audioClips.Length)];
        audio.Play();
    }
}
