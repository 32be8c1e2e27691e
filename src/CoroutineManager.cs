/*
 * Keeps a registry of named coroutines on this component and runs them through Unity's
 * StartCoroutine and StopCoroutine. Callers register an enumerator under a name, then start, stop,
 * swap or remove it by that name. Unknown names are logged and otherwise ignored, apart from
 * silent returns in the remove, change and finish methods. The running flag is bookkeeping only:
 * starting sets it, stopping clears it, and SetToFinished clears it for callers that know the
 * enumerator ended, since nothing here detects completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    private Dictionary<string, CoroutineItemInfo> coroutines;

    public static CoroutineManager singleton;

    private void Awake()
    {
        if (singleton != null && singleton != this)
        {
            Debug.LogError("CoroutineManager instance already exists! Destroying duplicate");
            Destroy(gameObject);
        }
        else
        {
            singleton = this;
        }
        // This runs even for a duplicate, because Destroy only takes effect later in the frame.
        RegisterAllCoroutines();
    }

    private void RegisterAllCoroutines()
    {
        coroutines = new Dictionary<string, CoroutineItemInfo>();
    }

    public void AddCoroutine(string name, IEnumerator exec, bool startNow = false)
    {
        if (!coroutines.ContainsKey(name))
        {
            CoroutineItemInfo newInfo = new CoroutineItemInfo(name, exec);
            coroutines.Add(name, newInfo);

            if (startNow)
            {
                StartCoroutineX(name);
            }
        }
        else
        {
            Debug.LogError(name + " already exists in coroutine manager!");
        }
    }

    public void RemoveCoroutine(string name)
    {
        if (coroutines.ContainsKey(name))
        {
            if (coroutines[name].isRunning)
            {
                StopCoroutine(coroutines[name].GetCoroutine());
                coroutines[name].isRunning = false;
            }

            coroutines.Remove(name);
        }
    }

    public void ChangeCoroutine(string name, IEnumerator cor)
    {
        if (coroutines.ContainsKey(name))
        {
            // Stopping first keeps the old enumerator from running on after its entry points at a
            // new one.
            StopCoroutineX(name);
            coroutines[name].SetCoroutine(cor);
        }
    }

    public void StartCoroutineX(string name, bool stopPrevious = true)
    {
        if (coroutines.ContainsKey(name))
        {
            if (stopPrevious && coroutines[name].isRunning)
            {
                StopCoroutine(coroutines[name].GetCoroutine());
                coroutines[name].isRunning = false;
            }

            // Restarting passes the same enumerator object, so a coroutine that was stopped
            // resumes from where it left off rather than from its beginning.
            StartCoroutine(coroutines[name].GetCoroutine());
            coroutines[name].isRunning = true;
        }
        else
            Debug.LogError("Coroutine {" + name + "} doesn't exist");
    }

    public void StopCoroutineX(string name)
    {
        if (coroutines.ContainsKey(name))
        {
            StopCoroutine(coroutines[name].GetCoroutine());
            coroutines[name].isRunning = false;
        }
        else
            Debug.LogError("Coroutine {" + name + "} doesn't exist");   
    }

    public bool IsRunning(string name)
    {
        if (coroutines.ContainsKey(name))
        {
            return coroutines[name].isRunning;
        }
        else
        {
            Debug.LogError("Coroutine {" + name + "} doesn't exist");
            return false;
        }
    }

    public void SetToFinished(string name)
    {
        if (coroutines.ContainsKey(name))
        {
            coroutines[name].isRunning = false;
        }
    }
}
