/*
 * Declares StoreKitEventListener, an empty MonoBehaviour that imports the Store namespace.
 */
using UnityEngine;
using Store;

public class StoreKitEventListener : MonoBehaviour
{
   
}
