// Stand-in for the Unity engine: Transform. Local position, Euler angles and scale are stored;
// world values come from the parent chain. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos, localEuler, localScl = Vector3.one;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                localScl = value == null ? s : new Vector3(s.x / value.lossyScale.x, s.y / value.lossyScale.y, s.z / value.lossyScale.z);
            }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = Quaternion.Normalize(value); } }
        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        public Quaternion rotation
        {
            get { return parentT == null ? Quaternion.Euler(localEuler) : parentT.rotation * Quaternion.Euler(localEuler); }
            set { localEulerAngles = (parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value).eulerAngles; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos); }
            set
            {
                if (parentT == null) localPos = value;
                else
                {
                    Vector3 l = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                    localPos = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
                }
            }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>Adds the degrees to the local Euler angles.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles = localEuler + new Vector3(xAngle, yAngle, zAngle); }
        /// <summary>
        /// Both Rotate overloads add the angles to the local Euler angles, unlike Unity, which
        /// turns the object by Quaternion.Euler of the angles about its own axes, so results differ
        /// when more than one axis turns or the object is already tilted.
        /// </summary>
        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
    }
}
