using UnityEngine;

namespace States
{
    /// <summary>
    /// The UI of one state: a prefab of views and buttons that its state copies under the canvas
    /// while it runs.
    /// </summary>
    public abstract class UIConnector : MonoBehaviour
    {
    }
}
