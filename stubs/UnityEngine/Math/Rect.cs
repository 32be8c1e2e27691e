// Stand-in for UnityEngine's Rect (Unity engine replacement; real math).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Axis-aligned 2D rectangle given by its minimum corner (x, y) and its width and height.</summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x; m_YMin = y; m_Width = width; m_Height = height;
        }

        public float x { get { return m_XMin; } set { m_XMin = value; } }
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        /// <summary>
        /// JsonIgnore on size and the four edge properties leaves Newtonsoft to write only x, y,
        /// width and height. Unity's Rect carries no such attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set { m_Width = value.x; m_Height = value.y; }
        }

        /// <summary>Setting it keeps xMax where it was.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public float xMin
        {
            get { return m_XMin; }
            set { float oldMax = xMax; m_XMin = value; m_Width = oldMax - m_XMin; }
        }
        [Newtonsoft.Json.JsonIgnore]
        public float yMin
        {
            get { return m_YMin; }
            set { float oldMax = yMax; m_YMin = value; m_Height = oldMax - m_YMin; }
        }
        [Newtonsoft.Json.JsonIgnore]
        public float xMax
        {
            get { return m_Width + m_XMin; }
            set { m_Width = value - m_XMin; }
        }
        [Newtonsoft.Json.JsonIgnore]
        public float yMax
        {
            get { return m_Height + m_YMin; }
            set { m_Height = value - m_YMin; }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public bool Equals(Rect other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
        }
        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
