using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example.Scenes
{
    /// <summary>
    /// The scenes the game loads by name.
    /// </summary>
    public static class GameScenes
    {
        /// <summary>
        /// Registers "MainScene" and "Gameplay" (LoadLevelState's default), and lists the game's
        /// products in the store.
        /// </summary>
        public static void Register()
        {
            MainScene.StoreCatalogue();
            SceneManager.RegisterScene("MainScene", () => MainScene.Build());
            SceneManager.RegisterScene("Gameplay", () => GameplayScene.Build());
        }
    }
}
