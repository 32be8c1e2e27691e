// Stand-in for Unity's NavMesh queries (Unity engine replacement; no baked nav mesh): the mesh is the ground (y = 0)
// everywhere, and every path is the straight line from start to end, complete.
using System;

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] cornerList = new Vector3[0];

        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public Vector3[] corners { get { return (Vector3[])cornerList.Clone(); } }

        internal void SetStraight(Vector3 from, Vector3 to)
        {
            cornerList = new[] { from, to };
            status = NavMeshPathStatus.PathComplete;
        }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // Unity's built-in areas; a project may add its own from index 3. This project defines none.
        static readonly string[] areaNames = { "Walkable", "Not Walkable", "Jump" };

        /// <summary>The index of a named area, or -1 when no area has that name (as Unity).</summary>
        public static int GetAreaFromName(string areaName)
        {
            return Array.IndexOf(areaNames, areaName);
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (path == null) throw new ArgumentNullException("path");
            path.SetStraight(sourcePosition, targetPosition);
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // The nearest point of the mesh: the ground under (or above) the point.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), normal = Vector3.up, distance = Mathf.Abs(sourcePosition.y), mask = 1, hit = true };
            return true;
        }
    }
}
