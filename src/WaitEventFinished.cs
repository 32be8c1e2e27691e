/*
 * A parameterless serializable UnityEvent, so its listeners can be set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class WaitEventFinished : UnityEvent
{ }
