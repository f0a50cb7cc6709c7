using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// MainScene, as its scene file would hold it: the managers with their data, the state
    /// machine with every state and its connector prefab, the canvas with the gameplay UI, and the
    /// park with its generators, intruders, customers, music, camera and effects.
    /// </summary>
    public static partial class MainScene
    {
        /// <summary>
        /// Builds the scene: every root asleep, every field set, then the managers wake first,
        /// the canvas next and the park last, so the scripts that fetch managers when they wake
        /// find them.
        /// </summary>
        public static void Build()
        {
            GameObject managers = Scenes.Build.Go("Managers", null);
            GameObject canvas = Scenes.Build.Go("Canvas", null);
            canvas.AddComponent<RectTransform>();
            GameObject parkRoot = Scenes.Build.Go("Park", null);

            Park park = BuildPark(parkRoot.transform);
            Hud hud = BuildCanvas(canvas);
            BuildManagers(managers.transform, park, hud);

            Scenes.Build.Fill();
            managers.SetActive(true);
            canvas.SetActive(true);
            parkRoot.SetActive(true);
        }
    }
}
