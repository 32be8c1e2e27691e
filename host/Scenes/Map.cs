// A map scene (1-3): the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Map =
        {
        };
    }
}
