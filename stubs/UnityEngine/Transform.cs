// Stand-in for UnityEngine's Transform (written from its callers, not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Transform, TransformPoint and InverseTransformPoint are internal here, and
    /// there is no TransformDirection, InverseTransformDirection, LookAt, Translate, forward, up or
    /// right, and no sibling-index calls beyond SetAsLastSibling.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>Scales multiplied up the chain (rotation ignored).</summary>
        public Vector3 lossyScale
        {
            // In Unity, lossyScale takes the rotations along the chain into account. Here the
            // scales are multiplied axis by axis, so the results differ when a non-uniformly
            // scaled parent is rotated. For example, a parent scaled (2, 1, 1) with its child
            // turned 90 degrees about z gives (2, 1, 1) here, where Unity gives (1, 2, 1).
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetAsLastSibling()
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Add(this);
            }
        }

        /// <summary>A descendant by a '/' separated path of names (inactive ones too), or null.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current._children)
                {
                    if (child._gameObject._name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent)
            {
                return;
            }
            Vector3 worldPos = Vector3.zero;
            Quaternion worldRot = Quaternion.identity;
            Vector3 worldScale = Vector3.one;
            if (worldPositionStays)
            {
                worldPos = position;
                worldRot = rotation;
                worldScale = lossyScale;
            }
            GameObject go = _gameObject;
            bool wasInScene = go._inScene;
            bool wasActive = go.activeInHierarchy;

            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            else if (wasInScene)
            {
                Engine._roots.Remove(go);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
                if (parent._gameObject._inScene != wasInScene)
                {
                    _SetInScene(this, parent._gameObject._inScene);
                }
            }
            else if (wasInScene && !go._destroyed)
            {
                Engine._roots.Add(go);
            }

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(
                    parentScale.x != 0 ? worldScale.x / parentScale.x : worldScale.x,
                    parentScale.y != 0 ? worldScale.y / parentScale.y : worldScale.y,
                    parentScale.z != 0 ? worldScale.z / parentScale.z : worldScale.z);
            }

            if (go._destroyed)
            {
                return;
            }
            bool isActive = go.activeInHierarchy;
            if (!wasInScene && go._inScene)
            {
                if (isActive)
                {
                    Engine._Activate(go);
                }
            }
            else if (go._inScene && wasActive != isActive)
            {
                if (isActive)
                {
                    Engine._Activate(go);
                }
                else
                {
                    Engine._Deactivate(go);
                }
            }
        }

        private static void _SetInScene(Transform t, bool inScene)
        {
            t._gameObject._inScene = inScene;
            foreach (Transform child in t._children)
            {
                _SetInScene(child, inScene);
            }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        /// <summary>Rotates by Euler angles in local space.</summary>
        public void Rotate(Vector3 eulers)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulers);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(
                _localScale.x != 0 ? p.x / _localScale.x : 0,
                _localScale.y != 0 ? p.y / _localScale.y : 0,
                _localScale.z != 0 ? p.z / _localScale.z : 0);
        }

        internal void _CopyFrom(Transform source)
        {
            _localPosition = source._localPosition;
            _localRotation = source._localRotation;
            _localScale = source._localScale;
        }
    }
}
