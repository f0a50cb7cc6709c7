using Gameplay;
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The boot scene: one object with StartGame, which loads MainScene and starts the game.
    /// </summary>
    public static class BootScene
    {
        public static GameObject Build()
        {
            GameObject boot = Scenes.Build.Go("StartGame", null, typeof(StartGame));
            Scenes.Build.Wake(boot);
            return boot;
        }
    }
}
