/*
 * Measures, each frame, the distance from this object to the seeker transform supplied by
 * GameManager, gated on the "MaybeTheyAreBlind" achievement. Start disables the component when
 * that achievement is complete and the player is not the seeker. Update refreshes distance only
 * while the timer runs, the game is unfinished, the achievement is incomplete and the player is
 * not the seeker.
 */
using UnityEngine;

public class MeasureDistance : MonoBehaviour {

    GameManager gManager;
    public float distance;
    public Transform spot;

	// Use this for initialization
	void Start ()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        spot = gManager.GetSeekerPos();
        if (Achivements.singleton.FindByName("MaybeTheyAreBlind").Completed && !gManager.IsSeeker)
        {
            enabled = false;
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        if (gManager.timerRunning && !gManager.IsGameFinished && !Achivements.singleton.FindByName("MaybeTheyAreBlind").Completed && !gManager.IsSeeker)
        {
            distance = Vector3.Distance(spot.position, transform.position);
            if (gManager.Timer > 30.0f && distance < 20.0f && !Achivements.singleton.FindByName("MaybeTheyAreBlind").Completed)
            {
            }
        }
    }
}
