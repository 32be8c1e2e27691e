/*
 * Stores a clip name and finds the GameManager each time it is enabled.
 */
using UnityEngine;

public class PlayEffect : MonoBehaviour
{
    public string nameAudio;

    GameManager gManager;

    void OnEnable()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }
}
