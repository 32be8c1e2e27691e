// Stand-in for UnityEngine.Camera (Unity engine replacement): holds its settings; nothing is rendered.
// ScreenPointToRay is real perspective math from Screen.width/height (or the target texture's size), the camera's
// viewport rect, its transform and fieldOfView.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public RenderTexture targetTexture;
        [SerializeField] internal float nearClipPlane = 0.3f;

        /// <summary>The first enabled camera tagged "MainCamera" among the live objects, or null.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>Takes the other camera's settings, its transform's position and rotation, and its layer, as Unity does.</summary>
        public void CopyFrom(Camera other)
        {
            if (!other) return;
            fieldOfView = other.fieldOfView;
            orthographicSize = other.orthographicSize;
            rect = other.rect;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            nearClipPlane = other.nearClipPlane;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        Rect PixelRect
        {
            get
            {
                float w = targetTexture ? targetTexture.width : Screen.width;
                float h = targetTexture ? targetTexture.height : Screen.height;
                float x0 = Mathf.Clamp01(rect.xMin), y0 = Mathf.Clamp01(rect.yMin);
                float x1 = Mathf.Clamp01(rect.xMax), y1 = Mathf.Clamp01(rect.yMax);
                return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
            }
        }

        /// <summary>A ray from the near plane through a screen point (pixels, origin bottom-left), in world space.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect px = PixelRect;
            float vx = px.width > 0f ? (position.x - px.x) / px.width : 0.5f;
            float vy = px.height > 0f ? (position.y - px.y) / px.height : 0.5f;
            float aspect = px.height > 0f ? px.width / px.height : 1f;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((vx * 2f - 1f) * tan * aspect, (vy * 2f - 1f) * tan, 1f);
            Quaternion rot = transform.rotation;
            Vector3 dir = (rot * local).normalized;
            Vector3 origin = transform.position + rot * (local * nearClipPlane);
            return new Ray(origin, dir);
        }

        /// <summary>Where a world point appears on the screen in pixels; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect px = PixelRect;
            float aspect = px.height > 0f ? px.width / px.height : 1f;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z == 0f ? 1e-6f : local.z;
            return new Vector3(px.x + (local.x / (z * tan * aspect) + 1f) * 0.5f * px.width, px.y + (local.y / (z * tan) + 1f) * 0.5f * px.height, local.z);
        }
    }
}
