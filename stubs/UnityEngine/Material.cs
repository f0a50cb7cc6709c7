// Stand-in for UnityEngine.Material (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// How a surface looks: a name and a colour here.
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
