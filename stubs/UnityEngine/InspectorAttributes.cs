// Stand-in for the inspector and serialization attributes of UnityEngine (Unity engine, not
// available here): SerializeField, HideInInspector, Header, Space, ContextMenu, RequireComponent
// and CreateAssetMenu. Only RequireComponent and SerializeField change anything here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Makes a private field serialized (copied by Instantiate).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a serialized field from the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// A heading above fields in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// A heading with the given text.
        /// </summary>
        public HeaderAttribute(string header)
        {
            this.header = header;
        }

        /// <summary>The heading's text.</summary>
        public string header { get; }
    }

    /// <summary>
    /// A gap above a field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The default gap.
        /// </summary>
        public SpaceAttribute() : this(8f)
        {
        }

        /// <summary>
        /// A gap of the given height.
        /// </summary>
        public SpaceAttribute(float height)
        {
            this.height = height;
        }

        /// <summary>The gap's height.</summary>
        public float height { get; }
    }

    /// <summary>
    /// Puts a method in the component's context menu in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// A menu item with the given name.
        /// </summary>
        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }

        /// <summary>The menu item's name.</summary>
        public string menuItem { get; }
    }

    /// <summary>
    /// Components that AddComponent adds first when they are missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Requires one component.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            types = new[] { requiredComponent };
        }

        internal Type[] types { get; }
    }

    /// <summary>
    /// Lists a ScriptableObject class in the editor's Create menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>The default file name of new assets.</summary>
        public string fileName { get; set; }

        /// <summary>The menu path.</summary>
        public string menuName { get; set; }

        /// <summary>The place in the menu.</summary>
        public int order { get; set; }
    }
}
