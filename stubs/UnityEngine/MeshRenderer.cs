// Stand-in for UnityEngine.MeshRenderer (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Draws a 3D mesh (nothing is drawn).
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }
}
