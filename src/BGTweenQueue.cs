/*
 * Plays an array of tweens one after another inside a coroutine, waiting the shared delay before
 * each one and the tween's own duration after starting it. PlayQueue starts the run, either from
 * Start when playOnStart is set or when called from outside. The two events are raised for each
 * item only in the non-looping mode, and the Clear methods unsubscribe their listeners.
 */
using UnityEngine;
using System.Collections;

public class BGTweenQueue : MonoBehaviour {
    public delegate void QueueFinished ();
    public delegate void QueueNextItemStarted ();
    public event QueueNextItemStarted onQueueNextItemStarted;
    public event QueueFinished onQueueFinished;
    public float delay;
    public bool playOnStart;
    public bool loopQueue;
    public BGTween[] tweens;
    
    void Start () {
        if (playOnStart == true) {
            PlayQueue();
        }
    }
    
    /// <summary>
    /// With delay 0.5 and two tweens of 1 second in the non-looping pass, the started event fires
    /// at 0 and 1.5, the tweens play at 0.5 and 2.0, and onQueueFinished fires at 1.5 and 3.0, so
    /// it is raised after every item rather than once at the end.
    /// </summary>
    IEnumerator PlayQueueC () {
        if (loopQueue == false) {
            for (int i=0; i<tweens.Length; i++) {
                OnQueueItemStarted();
                yield return new WaitForSeconds(delay);
                tweens[i].Play();
                yield return new WaitForSeconds(tweens[i].timeDuration);
                OnQueueТweenFinished();
            }
        }else {
            // Runs until the coroutine is stopped and raises neither event.
            while (true) {
                for (int i=0; i<tweens.Length; i++) {
                    yield return new WaitForSeconds(delay);
                    tweens[i].Play();
                    yield return new WaitForSeconds(tweens[i].timeDuration);
                }
                // Gives one yield per pass: with an empty tweens array the inner loop never
                // yields, and the while loop would otherwise never hand control back to the frame.
                yield return new WaitForEndOfFrame();
            }
        }
    }
    
    public void PlayQueue () {
        // Coroutines cannot start on an inactive object, so the call is refused with a logged
        // error.
        if (gameObject.activeInHierarchy == false) {
            Debug.LogError ("Cannot play tween. Inactive Object!");
            return;
        }
        // Stopping by the same string name first means a repeated call restarts from the first
        // tween instead of running two passes at once.
        StopCoroutine ("PlayQueueC");
        StartCoroutine ("PlayQueueC");
    }
    
    public void ClearAllTweenStartingEvents () {
        if (onQueueNextItemStarted != null) {
            // Each subscriber in the invocation list is removed in turn, leaving the event empty.
            System.Delegate[] delegates = onQueueNextItemStarted.GetInvocationList();
            if (delegates != null) {
                for (int i=0; i<delegates.Length; i++) {
                    onQueueNextItemStarted -= delegates[i] as QueueNextItemStarted;
                }
            }
        }
    }
    
    public void ClearAllFinishEvents () {
        if (onQueueFinished != null) {
            System.Delegate[] delegates = onQueueFinished.GetInvocationList();
            if (delegates != null) {
                for (int i=0; i<delegates.Length; i++) {
                    onQueueFinished -= delegates[i] as QueueFinished;
                }
            }
        }
    }
    
    void OnQueueТweenFinished () {
        if (onQueueFinished != null) {
            onQueueFinished();
        }
    }
    
    void OnQueueItemStarted () {
        if (onQueueNextItemStarted != null) {
            onQueueNextItemStarted();
        }
    }
}
