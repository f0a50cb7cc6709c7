// Stand-in for UnityEngine.YieldInstruction (Unity engine, not available here): the base of what
// a coroutine can yield.
namespace UnityEngine
{
    /// <summary>
    /// The base of the yield instructions.
    /// </summary>
    public class YieldInstruction
    {
    }
}
