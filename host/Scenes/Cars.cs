// Scene 5, the kart race: the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Cars =
        {
        };
    }
}
