/*
 * Tracks player health and mirrors it onto a 0 to 100 slider found by the name Health. Damage
 * arrives through GetDamaged, GetDamagedEnvirement and a repeating lava coroutine. GetDamaged and
 * GetDamagedEnvirement ignore hits once health is zero or GameManager reports death. They toggle
 * the full-HP button's tween around the 50 mark and call IamDead at zero. Touching both WallLeft
 * and WallRight triggers at once deals 100 damage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    [HideInInspector]
    public GameManager gManager;
    public  Slider progressBar;
    private  int avatarSkin;
    
    private  SkinnedMeshRenderer avatarLook;

    public bool takEnvDamage;
    public Transform enemy;
    public bool left;
    public bool right;
    private bool startedLavaCorutine;

    public int health = 100;

    public Slider ProgressBar
    {
        get
        {
            return this.progressBar;
        }
        set
        {
            this.progressBar = value;
        }
    }

    public int Health
    {
        get
        {
            return this.health;
        }
        set
        {
            // Every write, including the -= in the damage methods, pushes the new value to the
            // slider if one is set.
            this.health = value;

            if (this.progressBar != null)
            {
                this.ProgressBar.value = health;
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        avatarSkin = PlayerPrefs.GetInt("AvatarSkin");
    }
    void Start()
    {
        gManager = (GameManager)FindObjectOfType(typeof(GameManager));
        // The slider is looked up by name in the scene, overwriting any Inspector assignment.
        progressBar = GameObject.Find("Health").GetComponent<Slider>();
        ProgressBar.maxValue = 100;
        ProgressBar.minValue = 0;
        Health = 100;
    }

    // Update is called once per frame
    void Update()
    {
        // Both flags set means the player is inside both wall triggers at once; 100 damage from
        // full health is lethal.
        if (left && right)
        {
            GetDamagedEnvirement(100);
        }
    }

    private void GetDamaged(object[] tempStorage)
    {
        if (Health > 0 && !gManager.iAmDead)
        {

            // tempStorage[0] holds the damage and tempStorage[1] a value passed to
            // ShowHitedEffect; both are unboxed as int.
            var recievedDamage = (int)tempStorage[0];
            Health -= recievedDamage;

            // Below 50 the full-HP button's tween plays; at 50 or above it stops and the image is
            // reset to opaque white.
            if (Health < 50)
            {
                gManager.btnFullHP.GetComponent<BGTween>().Play();

            }
            else
            {
                gManager.btnFullHP.GetComponent<BGTween>().Stop();
                gManager.btnFullHP.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

            gManager.ShowHitedEffect((int)tempStorage[1]);

            if (Health <= 0)
            {
                // Stops any running lava coroutine before reporting death.
                StopDmgByLava();
                gManager.IamDead();
            }
        }



    }

    public void GetDamagedEnvirement(int damage)
    {
        if (Health > 0 && !gManager.iAmDead)
        {
            Health -= damage;

            if (Health < 50)
            {
                gManager.btnFullHP.GetComponent<BGTween>().Play();
            }
            else
            {
                gManager.btnFullHP.GetComponent<BGTween>().Stop();
                gManager.btnFullHP.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

            if (Health <= 0)
            {
                gManager.IamDead();
            }
        }
    }

    public void DmGByLava()
    {
        // The flag keeps a second call from starting another LavaDmg while one runs; starting by
        // string lets StopCoroutine stop it by the same name.
        if (!startedLavaCorutine)
        {
            Debug.Log("Startovao sam corutinu");
            StartCoroutine("LavaDmg");
            startedLavaCorutine = true;
        }
    }

    public void StopDmgByLava()
    {
        if (startedLavaCorutine)
        {
            Debug.Log("Zaustavio sam corutinu");
            StopCoroutine("LavaDmg");
            startedLavaCorutine = false;
        }
    }

    /// <summary>
    /// Deals 5 damage at once, then 5 more every second until stopped; from 100 health death comes
    /// on the 20th hit, about 19 seconds in.
    /// </summary>
    private IEnumerator LavaDmg()
    {
        GetDamagedEnvirement(5);
        while (true)
        {
            yield return new WaitForSeconds(1f);
            GetDamagedEnvirement(5);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = true;
        }
        if (other.tag == "WallRight")
        {
            right = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = false;
        }
        if (other.tag == "WallRight")
        {
            right = false;
        }
    }
}
