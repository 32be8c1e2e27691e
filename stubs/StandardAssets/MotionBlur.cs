// Stand-in for Unity Standard Assets' ImageEffects.MotionBlur camera effect: a component that is
// switched on and off (enabled); nothing is rendered here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour
    {
    }
}
