using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Holds the canvas that the states' UI is put under.
    /// </summary>
    public class CanvasManager : Manager
    {
        public Canvas canvas;
    }
}
