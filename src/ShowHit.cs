/*
 * Attaches a hit indicator to GameManager. Start caches the BGTween and Image components and
 * subscribes onShowHit to the manager's HitEvent, logging an error when no GameManager exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShowHit : MonoBehaviour
{
    private BGTween myTween;
    private Image img;
    public int side = -1;

    // Use this for initialization
    void Start()
    {
        var gManager = FindObjectOfType<GameManager>();
        myTween = GetComponent<BGTween>();
        img = GetComponent<Image>();
        if (gManager != null)
        {

            gManager.HitEvent += onShowHit;


        }
        else
        {
            Debug.LogError("GameManager is null");
        }
    }

    public void onShowHit(int sideName)
    {
    }



}
