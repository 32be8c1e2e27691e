using UnityEngine;

/// <summary>
/// Chat window of the network core ("ServerCore"). HealthAndDamage gives it the local player's name,
/// under which its messages appear.
/// </summary>
public class CommunicationWindow : MonoBehaviour
{
    /// <summary>The local player's name.</summary>
    public string playerName;
}
