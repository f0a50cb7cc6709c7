using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The "Gameplay" scene LoadLevelState loads by default. MainScene already holds the whole
    /// game, so this scene holds only its root.
    /// </summary>
    public static class GameplayScene
    {
        public static GameObject Build()
        {
            GameObject root = Scenes.Build.Go("Gameplay", null);
            Scenes.Build.Wake(root);
            return root;
        }
    }
}
