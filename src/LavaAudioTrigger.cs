using UnityEngine;

public class LavaAudioTrigger : MonoBehaviour {

    LavaDeath lavaDeath;
    // Use this for initialization
	void Start () {
        lavaDeath = transform.parent.GetComponent<LavaDeath>();
	}
    /// <summary>
    /// OnTriggerEnter is called when the Collider other enters the trigger.
    /// </summary>
    /// <param name="hit">The other Collider involved in this collision.</param>
    void OnTriggerEnter(Collider hit)
    {
        // Each player entry toggles the parent's AudioSource, so a second entry stops the sound;
        // LavaDeath.isPlaying holds the shared state.
        if (hit.tag == "Player")
        {
            if (lavaDeath.isPlaying == true)
            {
                transform.parent.GetComponent<AudioSource>().Stop();
                lavaDeath.isPlaying = false;
            }
            else
            {
                transform.parent.GetComponent<AudioSource>().Play();
                lavaDeath.isPlaying = true;
            }
        }
    }
}
