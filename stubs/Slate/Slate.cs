// Stand-in for the parts of the Slate cinematic sequencer (Paradox Notion) that src/ uses:
// BezierPath / BezierPoint (curves that characters, the campaign map marker and the scout camera
// follow) and Cutscene (played by CinematicHelper), plus IDirectable and AnimationDataCollection,
// which src/Slate/Interfaces.cs refers to. Own code; the curve math is plain cubic Bezier.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Slate
{
    /// <summary>Something a cutscene directs (referenced by src/Slate/Interfaces.cs).</summary>
    public interface IDirectable
    {
    }

    /// <summary>Keyframed parameters of a directable (referenced by src/Slate/Interfaces.cs).</summary>
    [Serializable]
    public class AnimationDataCollection
    {
    }

    /// <summary>
    /// One control point of a BezierPath: a world-space position and two handles, given as offsets
    /// from the position (handle1 points back toward the previous point, handle2 forward to the
    /// next). With both handles zero the segment is a straight line (eased at its ends).
    /// </summary>
    [Serializable]
    public class BezierPoint
    {
        public Vector3 position;
        public Vector3 handle1;
        public Vector3 handle2;
    }

    /// <summary>A path of cubic Bezier segments through its points, in world space.</summary>
    public class BezierPath : MonoBehaviour
    {
        public List<BezierPoint> points = new List<BezierPoint>();

        /// <summary>
        /// The point at t (clamped to 0..1) on the cubic segment from p1 to p2, whose control points
        /// are p1.position + p1.handle2 and p2.position + p2.handle1.
        /// </summary>
        public static Vector3 GetPoint(BezierPoint p1, BezierPoint p2, float t)
        {
            return Cubic(p1.position, p1.position + p1.handle2, p2.position + p2.handle1, p2.position, t);
        }

        /// <summary>
        /// The point at t (clamped to 0..1) along the whole path: each segment takes an equal share
        /// of t. No points gives this object's position; one point gives that point.
        /// </summary>
        public Vector3 GetPointAt(float t)
        {
            if (points == null || points.Count == 0)
                return transform.position;
            if (points.Count == 1)
                return points[0].position;
            if (t <= 0f)
                return points[0].position;
            if (t >= 1f)
                return points[points.Count - 1].position;
            int segments = points.Count - 1;
            float scaled = t * segments;
            int index = (int)Math.Floor(scaled);
            if (index >= segments)
                index = segments - 1;
            return GetPoint(points[index], points[index + 1], scaled - index);
        }

        private static Vector3 Cubic(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
        {
            if (t < 0f) t = 0f;
            if (t > 1f) t = 1f;
            float u = 1f - t;
            float w0 = u * u * u;
            float w1 = 3f * u * u * t;
            float w2 = 3f * u * t * t;
            float w3 = t * t * t;
            return a * w0 + b * w1 + c * w2 + d * w3;
        }
    }

    /// <summary>
    /// A cutscene. Its tracks and clips are not part of this stand-in, so it has only a length:
    /// Play starts it, it stops after <see cref="length"/> seconds of play (0: on the next Update)
    /// and then raises <see cref="OnStop"/>.
    /// </summary>
    public class Cutscene : MonoBehaviour
    {
        public float length;

        /// <summary>Raised when the cutscene stops (its end or Stop()).</summary>
        public event Action<Cutscene> OnStop;

        private float currentTime;
        private bool playing;

        public void Play()
        {
            currentTime = 0f;
            playing = true;
            Debug.Log("Slate: cutscene " + name + " playing (" + length + " s)");
        }

        public void Stop()
        {
            if (!playing)
                return;
            playing = false;
            Debug.Log("Slate: cutscene " + name + " stopped");
            Action<Cutscene> handler = OnStop;
            if (handler != null)
                handler(this);
        }

        private void Update()
        {
            if (!playing)
                return;
            currentTime += Time.deltaTime;
            if (currentTime >= length)
                Stop();
        }
    }
}
