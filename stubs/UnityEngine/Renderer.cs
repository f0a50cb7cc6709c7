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
    }
}
