/*
 * Unity component that stores a world id, a TextMeshPro label and a DfManager reference, and
 * defines no methods.
 */
using Newtonsoft.Json;
using UnityEngine;
using TMPro;

public class LeaderboardPreview  : MonoBehaviour
{
    private DfManager dfManager;
    
    /// <summary>
    /// Public, so Unity serializes it and can set it in the Inspector.
    /// </summary>
    public long worldId;
    
    public TextMeshProUGUI labela;

    
    
}
