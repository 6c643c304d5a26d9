// Stand-in for Unity's Transform (UnityEngine): local/world position, rotation, scale, parent, Translate, Rotate, children.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = Quaternion.Normalize(value); }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>
        /// Scales are multiplied axis by axis here, ignoring the parents' rotation. Unity's
        /// lossyScale is taken from the world matrix, so the two differ under a rotated, unevenly
        /// scaled parent.
        /// </summary>
        public Vector3 lossyScale
        {
            get => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null)
                    t = t.parentT;
                return t;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRot) * (v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // Setting the parent keeps the world position, rotation and (roughly) scale.
        public Transform parent
        {
            get => parentT;
            set
            {
                if (value == parentT)
                    return;
                for (Transform t = value; t != null; t = t.parentT)
                    if (t == this)
                        return;
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                bool wasActive = owner.activeInHierarchy;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                if (wasActive != owner.activeInHierarchy)
                    Engine.ActivationChanged(owner, !wasActive);
            }
        }

        // A direct child by name, or a path "a/b" of names; inactive children included.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.owner != null && !c.owner.destroyed && c.owner.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }


        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                localRotation = localRot * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) =>
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
    }
}
