// Stand-in for UnityEngine's Renderer and LineRenderer (written from their callers, not Unity's code). Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Renderer, this one has no enabled flag and no per-instance material or
    /// materials; it only keeps the shared material list.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] private Material[] _materials = new Material[0];

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                }
                _materials[0] = value;
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private List<Vector3> _positions = new List<Vector3>();

        public int positionCount
        {
            get { return _positions.Count; }
            set
            {
                while (_positions.Count < value)
                {
                    _positions.Add(Vector3.zero);
                }
                if (_positions.Count > value)
                {
                    _positions.RemoveRange(value, _positions.Count - value);
                }
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }
    }
}
