/*
 * Tests LoadLevelState on its own. Each test loads MainScene after an engine reset and sets the
 * state with one of two start parameters. The tests then check when the target state takes over,
 * and whether the named scene is loaded first.
 */
using Common.Managers;
using Common.Managers.States;
using Example;
using Example.Scenes;
using States;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tests load MainScene in StartGame's place and set LoadLevelState, so that the gameplay
    /// screen starts once, as GameplayState expects.
    /// </summary>
    public class LoadLevelTests : GameTest
    {
        private StateMachineManager LoadLevel(StartParameter parameter)
        {
            // Engine.Reset clears the engine before the scenes are registered and MainScene is
            // loaded. The single frame lets the scene's managers come up before the state machine
            // is looked up.
            Engine.Reset();
            GameScenes.Register();
            SceneManager.LoadScene("MainScene");
            Engine.Step(Player.FrameTime);
            Get<StateMachineManager>().SetState<LoadLevelState>(parameter);
            return Get<StateMachineManager>();
        }

        [Fact]
        public void OnlyStateParameterSetsTheStateAFrameAfterTheDelay()
        {
            StateMachineManager states = LoadLevel(new LoadLevelOnlyStateStartParameter { stateType = typeof(GameplayState) });
            Player.Play(0.1f);
            string screen = Player.ScreenText();
            // During the delay the loading screen shows no subtitle, and its bar stays at 0.
            Assert.Contains("state: LoadLevelState", screen);
            Assert.DoesNotContain("subtitle", screen);
            Assert.Equal(0f, Object.FindObjectOfType<LoadLevelStateConnector>().progressBar.fillAmount);

            Player.Play(2f);
            // At 2.1 s the state has not changed; by 2.2 s GameplayState is current and shows 0
            // coins.
            Assert.True(states.IsCurrentStateA<LoadLevelState>());
            Player.Play(0.1f);
            Assert.True(states.IsCurrentStateA<GameplayState>());
            Assert.Contains("SoftCoins: \"0\"", Player.ScreenText());
        }

        [Fact]
        public void DefaultParameterLoadsTheNamedSceneThenSetsTheState()
        {
            StateMachineManager states = LoadLevel(new LoadLevelDefaultStartParameter { sceneToLoadName = "Gameplay", stateType = typeof(GameplayState) });
            Player.Play(2f);
            // The Gameplay scene's object is absent at 2 s and present by 2.2 s, once
            // GameplayState is current.
            Assert.DoesNotContain(Engine.AllGameObjects, go => go.name == "Gameplay");
            Player.Play(0.2f);
            Assert.Contains(Engine.AllGameObjects, go => go.name == "Gameplay");
            Assert.True(states.IsCurrentStateA<GameplayState>());
        }
    }
}
