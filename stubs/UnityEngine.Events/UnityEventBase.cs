// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine, not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// The list of listeners behind every UnityEvent. Listeners run in the order added,
    /// synchronously; an exception goes to the caller.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// The listeners, as they are when the event is raised.
        /// </summary>
        internal Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }

        /// <summary>
        /// A copy of this event for a copied object: the same listeners, those that belong to an
        /// object of the copied hierarchy moved to its copy (as Unity does with the listeners set
        /// in the editor).
        /// </summary>
        internal UnityEventBase CopyWith(Func<object, object> remapTarget)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate listener in listeners)
            {
                object target = listener.Target == null ? null : remapTarget(listener.Target);
                if (target != null && !ReferenceEquals(target, listener.Target))
                {
                    copy.listeners.Add(Delegate.CreateDelegate(listener.GetType(), target, listener.Method));
                }
                else
                {
                    copy.listeners.Add(listener);
                }
            }

            return copy;
        }
    }
}
