// Stand-in for UnityEngine.Transform and RectTransform (Unity engine replacement): hierarchy and real
// position/rotation/scale through the parents. A lookup of a missing child makes a blank placeholder there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyLocal(Transform other)
        {
            localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
            if (this is RectTransform r && other is RectTransform o)
            {
                r.anchorMin = o.anchorMin; r.anchorMax = o.anchorMax; r.sizeDelta = o.sizeDelta; r.pivot = o.pivot;
            }
        }

        internal void CopyFrom(Transform other)
        {
            localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
            parentRef = other.parentRef;
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (var c in children) c.parentRef = this;
        }

        // ---- hierarchy ----
        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
        [Obsolete] public int GetChildCount() { return children.Count; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scl = lossyScale;
            bool wasActive = gameObjectRef.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = parentRef != null ? parentRef.lossyScale : Vector3.one;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            }
            bool isActive = gameObjectRef.activeInHierarchy;
            if (wasActive != isActive) Engine.ActiveChanged(gameObjectRef, isActive);
        }

        internal void SetParentRaw(Transform p)
        {
            if (parentRef != null) parentRef.children.Remove(this);
            else Engine.Unregister(gameObjectRef);
            parentRef = p;
            if (p != null)
            {
                p.children.Add(this);
                if (!p.gameObjectRef.isAsset) gameObjectRef.isAsset = false;
            }
            else if (!gameObjectRef.isAsset) Engine.Register(gameObjectRef);
        }

        public Transform GetChild(int index)
        {
            if (index < 0) throw new UnityException("Transform child out of bounds");
            // Unity throws for any index past the end; this stub throws only for objects that are
            // not placeholders, and for a placeholder it adds blank children named Child plus
            // their index until the index exists, so GetChild(2) on a placeholder with no children
            // adds Child0, Child1 and Child2.
            if (index >= children.Count)
            {
                if (!gameObjectRef.isPlaceholder) throw new UnityException("Transform child out of bounds");
                while (children.Count <= index)
                    GameObject.CreatePlaceholder("Child" + children.Count, this);
            }
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity also reorders root objects within
            // their scene.
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(Math.Max(0, Math.Min(index, parentRef.children.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        internal Transform FindRaw(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.parentRef; if (t == null) return null; continue; }
                Transform next = null;
                foreach (var c in t.children) if (!c.destroyed && c.gameObjectRef.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>Finds a child by name or path; a miss makes a blank placeholder there (missing scene content).</summary>
        public Transform Find(string n)
        {
            Transform found = FindRaw(n);
            if (found != null) return found;
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.FindRaw(part);
                t = next ?? GameObject.CreatePlaceholder(part, t).transform;
            }
            return t;
        }
        [Obsolete] public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        // ---- local values ----
        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        // ---- world values ----
        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.TransformPoint(localPos); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentRef == null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = position + rotation * Vector3.Scale(lossyScale, p);
            return r;
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        // ---- movement ----
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public enum DrivenTransformProperties { AnchoredPositionX = 2, AnchoredPositionY = 4, AnchoredPosition = 6, Anchors = 3840, SizeDeltaX = 4096, SizeDeltaY = 8192, SizeDelta = 12288 }

    public struct DrivenRectTransformTracker
    {
        /// <summary>
        /// Both methods do nothing in this stub; in Unity the tracker records which RectTransform
        /// properties a component drives.
        /// </summary>
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
        public void Clear() { }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Here anchoredPosition is just the x and y of localPosition, while Unity measures it
            // from the anchors' reference point in the parent's rect, so the two can differ.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>The size of the rectangle: sizeDelta plus the anchors' span of the parent's rect.</summary>
        public Rect rect
        {
            get
            {
                Vector2 span = Vector2.zero;
                if (parentRef is RectTransform p)
                {
                    Rect pr = p.rect;
                    span = new Vector2((anchorMax.x - anchorMin.x) * pr.width, (anchorMax.y - anchorMin.y) * pr.height);
                }
                Vector2 size = sizeDelta + span;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
