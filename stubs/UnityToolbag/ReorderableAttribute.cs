// Stands in for UnityToolbag.ReorderableAttribute: an editor-only marker that shows an array as a
// reorderable list in the inspector; it does nothing at run time.
using System;

namespace UnityToolbag
{
    /// <summary>
    /// Marks an array or list field as reorderable in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute
    {
    }
}
