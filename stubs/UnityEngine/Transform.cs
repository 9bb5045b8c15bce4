// Stand-in for UnityEngine.Transform: the hierarchy with local and world position, rotation and
// scale, Translate, Rotate, RotateAround and Find.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        internal override Component CloneFor(GameObject owner)
        {
            Transform t = (Transform)base.CloneFor(owner);
            t.parentT = null;
            t.children = new List<Transform>();
            return t;
        }

        internal void SetParentRaw(Transform parent)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = parent;
            if (parent != null) parent.children.Add(this);
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }


        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            SetParentRaw(parent);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ParentChanged(go, wasActive);
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // Scales multiply axis by axis and ignore rotation here, while Unity derives
            // lossyScale from the world matrix, so rotated parents give other values.
            get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(localScl, point);
            return parentT == null ? local : parentT.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentT == null ? point : parentT.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>Finds a child by name or by a path of names; inactive children too.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/')) {
                Transform next = null;
                foreach (Transform child in current.children) {
                    if (child.name == part && !child.destroyed) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }
}
