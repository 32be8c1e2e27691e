// Scene 6, the lightsaber-mode menu: the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] LightsaberMenu =
        {
        };
    }
}
