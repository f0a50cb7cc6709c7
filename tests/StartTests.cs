/*
 * Starts the game and checks, through the state machine and the screen text, that gameplay is the
 * current state and that every balance and the income per second read zero.
 */
using Common.Managers;
using Example;
using States;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartGameLoadsMainSceneAndShowsTheGameplayScreen()
        {
            Start();

            Assert.True(Get<StateMachineManager>().IsCurrentStateA<GameplayState>());
            string screen = Player.ScreenText();
            Assert.Contains("state: GameplayState", screen);
            Assert.Contains("SoftCoins: \"0\"", screen);
            Assert.Contains("HardCoins: \"0\"", screen);
            Assert.Contains("EliteCoins: \"0\"", screen);
            Assert.Contains("IncomePerSecond: \"0/s\"", screen);
        }
    }
}
