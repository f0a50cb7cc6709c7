// Stand-in for UnityEngine.Material (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// How a surface looks: only a name here.
    /// </summary>
    public class Material : Object
    {
        /// <summary>
        /// A blank material.
        /// </summary>
        public Material()
        {
        }
    }
}
