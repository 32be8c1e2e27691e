// A map scene (1-3): the scripts src/ finds there.
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Map =
        {
            // The HUD's radar (it deactivates itself in single player) stands where the HUD holds it, not on GameManager.
            new Root("DF2Canvas_Game/pnlHud/Radar", null, typeof(RadarUGUI)),
            // Where players and bots appear (GameManager.GetSpawnPositions finds every SpawnPosition).
            new Root("SpawnPos/red/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Red" },
            new Root("SpawnPos/blue/0", null, typeof(SpawnPosition)) { Set = "TeamColor=Blue" },
            // Single-player bots take their names from the scene's EnemyGenerator (HealthAndDamage.Initialize).
            new Root("EnemyGenerator", null, typeof(EnemyGenerator)),
            new Root("GameManager", null, typeof(NetworkView), typeof(GameManager)),
        };
    }
}
