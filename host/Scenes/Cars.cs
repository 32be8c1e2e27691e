// Scene 5, the kart race: the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Cars =
        {
            new Root("Track/Point1", null, typeof(Point)),
            new Root("Track/Point2", null, typeof(Point)),
            new Root("Track/Point3", null, typeof(Point)),
            new Root("Track/Point4", null, typeof(Point)),
            new Root("Track", null, typeof(PointsController)),
            new Root("StartPositions", "StartPosition"),
            new Root("StartPositions/Grid1", null),
            new Root("StartPositions/Grid2", null),
            new Root("StartPositions/Grid3", null),
            new Root("StartPositions/Grid4", null),
            new Root("CarsCanvas/pnlMain/CarsContainer/CarsContainerChild/Cars", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            new Root("CarsCanvas", null, typeof(CarsAudioManager), typeof(MapCars), typeof(Generator), typeof(CarsGameManager)),
        };
    }
}
