/*
 * Pairs an enumerator with a name and a running flag; the flag changes only when a caller sets it,
 * never from the enumerator's own progress.
 */
using System.Collections;


public class CoroutineItemInfo
{
    private bool running;
    public bool isRunning
    {
        get { return running; }
        set
        {
            running = value;
        }
    }

    private IEnumerator instance;
    private string name;

    public CoroutineItemInfo(string name, IEnumerator inst)
    {
        isRunning = false;
        instance = inst;
        this.name = name;
    }

    public IEnumerator GetCoroutine()
    {
        return instance;
    }

    /// <summary>
    /// Swaps the enumerator but leaves the running flag as it was.
    /// </summary>
    public void SetCoroutine(IEnumerator inst)
    {
        instance = inst;
    }
}
