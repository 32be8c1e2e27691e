/*
 * When disabled, returns each assigned BGTween to its start position and skips empty slots.
 */
using UnityEngine;

public class TmpGuiHardcodedController : MonoBehaviour
{

    public BGTween[] turnOfTweens;

    private void OnDisable()
    {
        for (int i = 0; i < turnOfTweens.Length; i++)
        {
            if (turnOfTweens[i] != null)
            {
                turnOfTweens[i].MoveToVector3ValueStart();
            }
        }
    }
}
