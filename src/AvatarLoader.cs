using UnityEngine;

/// <summary>
/// Avatar loader of the menu's avatar panel. DfManager only declares a field of this type.
/// </summary>
public class AvatarLoader : MonoBehaviour
{
}
