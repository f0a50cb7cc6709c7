// Stands in for UnityEngine.UI.Selectable (Unity UI): the base of buttons, toggles and sliders.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI control the player can press. interactable=false blocks the player only; code can
    /// still change the control.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        private Graphic _targetGraphic;

        /// <summary>
        /// Whether the player can use the control.
        /// </summary>
        public bool interactable { get; set; } = true;

        /// <summary>
        /// The graphic that shows the control; when none is set, the Graphic on the same object,
        /// as Unity picks it.
        /// </summary>
        public Graphic targetGraphic
        {
            get
            {
                if (_targetGraphic == null)
                {
                    _targetGraphic = GetComponent<Graphic>();
                }

                return _targetGraphic;
            }
            set { _targetGraphic = value; }
        }

        /// <summary>
        /// The target graphic as an Image (null if it is another graphic).
        /// </summary>
        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>
        /// The Animator on the same object, if any.
        /// </summary>
        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }
    }
}
