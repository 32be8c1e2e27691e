// Scene 5, the kart race: the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] Cars =
        {
            // The track: a loop of route points 60 m apart (the last one is the start and finish line), on a flat ground,
            // with the start grid behind the line; the cars drive toward each point in turn.
            new Root("Track/Point1", null, typeof(Point)) { Position = new Vector3(0, 0, 60), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point2", null, typeof(Point)) { Position = new Vector3(0, 0, 120), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point3", null, typeof(Point)) { Position = new Vector3(60, 0, 120), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point4", null, typeof(Point)) { Position = new Vector3(120, 0, 120), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point5", null, typeof(Point)) { Position = new Vector3(120, 0, 60), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point6", null, typeof(Point)) { Position = new Vector3(120, 0, 0), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point7", null, typeof(Point)) { Position = new Vector3(60, 0, 0), Set = "initialDriveingState=Accelerate" },
            new Root("Track/Point8", null, typeof(Point)) { Position = new Vector3(0, 0, 0), Set = "initialDriveingState=Accelerate" },
            new Root("Track", null, typeof(PointsController)),
            new Root("Ground", null, typeof(BoxCollider)) { Position = new Vector3(60, -0.5f, 60), Set = "size=200 1 200" },
            new Root("StartPositions", "StartPosition"),
            new Root("StartPositions/Grid1", null) { Position = new Vector3(0, 0, -8) },
            new Root("StartPositions/Grid2", null) { Position = new Vector3(-4, 0, -14) },
            new Root("StartPositions/Grid3", null) { Position = new Vector3(4, 0, -14) },
            new Root("StartPositions/Grid4", null) { Position = new Vector3(0, 0, -20) },
            new Root("CarsCanvas/pnlMain/CarsContainer/CarsContainerChild/Cars", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
            new Root("CarsCanvas", null, typeof(CarsAudioManager), typeof(MapCars), typeof(Generator), typeof(CarsGameManager)),
        };
    }
}
