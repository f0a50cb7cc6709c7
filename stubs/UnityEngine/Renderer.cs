// Stand-in for UnityEngine.Renderer (Unity engine, not available here): what an object is drawn
// with (nothing is drawn).
namespace UnityEngine
{
    /// <summary>
    /// Draws an object with its materials (kept, not drawn).
    /// </summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[1];

        /// <summary>Whether the object is drawn.</summary>
        public bool enabled { get; set; } = true;

        /// <summary>The first material.</summary>
        public Material material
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

        /// <summary>The first material (shared and own are the same here).</summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        /// <summary>Every material (a copy of the array).</summary>
        public Material[] materials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>Every material (shared and own are the same here).</summary>
        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value; }
        }
    }
}
