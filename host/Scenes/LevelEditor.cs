// Scene 4, the level editor: the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] LevelEditor =
        {
        };
    }
}
