using System;
using System.IO;
using Common.Managers;
using Example;
using Gameplay.Upgrades;
using Managers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of the tests: every test starts the game afresh from its boot scene, with no progress
    /// but the tutorials saved in a file of its own, and plays its frames without waiting.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".txt");

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
            PlayerPrefs.Reload();
            PlayerPrefs.DeleteAll();
            // A player who has been through the tutorials: an open one covers the screen.
            foreach (string tutorial in new[] { "gameplay", "intruder", "first.building", "upgrades", "soft.reset" })
            {
                PlayerPrefs.SetInt("tutorial." + tutorial + ".done", 1);
            }

            UnityEngine.Random.InitState(1);
        }

        /// <summary>
        /// Launches the game and plays until the gameplay screen is up.
        /// </summary>
        protected void Start(float seconds = 3f)
        {
            Player.Boot();
            Player.Play(seconds);
        }

        /// <summary>
        /// Launches the game and builds the first building, so production runs.
        /// </summary>
        protected void StartWithCarousel()
        {
            Start();
            Get<CurrencyManager>().AddSoft(5);
            Get<ShopManager>().BuyGenerator("Carousel");
        }

        protected static GeneratorConfig Config(string id)
        {
            return Get<GameManager>().generatorReferences[id].generator.config;
        }

        protected static T Get<T>() where T : Manager
        {
            return Manager.Get<T>();
        }

        public void Dispose()
        {
            Engine.Reset();
            File.Delete(prefsFile);
        }
    }
}
