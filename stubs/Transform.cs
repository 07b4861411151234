// Stand-in for the engine's Transform and RectTransform: a parent/child hierarchy with real
// position and rotation maths.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        internal void CopyFrom(Transform old)
        {
            localPosition = old.localPosition; localRotation = old.localRotation;
            parentT = old.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
            children = old.children;
            foreach (Transform c in children) c.parentT = this;
        }

        public Vector3 position
        {
            // Scale is not modelled in this stub: position, TransformPoint and
            // InverseTransformPoint use only parent offsets and rotations, while Unity's also
            // apply localScale down the hierarchy.
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
            set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = go.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go, was);
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }
        /// <summary>
        /// Enumerates a snapshot of the children, so reparenting inside a foreach skips nothing
        /// here; Unity's enumerator walks the live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        // The old overload: turns about a world axis through the object's own position.
        public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }

        public override string Describe() { return "position " + position + ", rotation " + eulerAngles; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public Vector2 offsetMin
        {
            // This stub has no anchors: offsetMin and offsetMax are measured from localPosition,
            // while Unity measures them from the anchors through anchoredPosition.
            get { return new Vector2(localPosition.x - pivot.x * sizeDelta.x, localPosition.y - pivot.y * sizeDelta.y); }
            set { SetEdges(value, offsetMax); }
        }
        public Vector2 offsetMax
        {
            get { return new Vector2(localPosition.x + (1 - pivot.x) * sizeDelta.x, localPosition.y + (1 - pivot.y) * sizeDelta.y); }
            set { SetEdges(offsetMin, value); }
        }
        void SetEdges(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            localPosition = new Vector3(min.x + pivot.x * sizeDelta.x, min.y + pivot.y * sizeDelta.y, localPosition.z);
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public override string Describe() { return base.Describe() + ", size " + sizeDelta; }
    }
}
