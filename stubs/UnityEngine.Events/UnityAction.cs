// Stand-in for UnityEngine.Events.UnityAction (Unity engine, not available here).
namespace UnityEngine.Events
{
    /// <summary>
    /// A listener without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A listener with one argument.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
