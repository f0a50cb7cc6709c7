/*
 * Bootstraps the game. It adds the loader, whose Awake starts loading at once, and when MainScene
 * is loaded it switches the state machine to LoadingState and destroys this object, loader
 * included.
 */
using Common.Managers;
using Gameplay.Upgrades;
using Managers;
using UnityEngine;

namespace Gameplay
{
    public class StartGame : MonoBehaviour
    {
        private void Awake()
        {
            LoadMainSceneAdditively loadMainSceneAdditively = gameObject.AddComponent<LoadMainSceneAdditively>();
            loadMainSceneAdditively.onLoaded = OnMainSceneLoaded;
        }
        
        private void OnMainSceneLoaded()
        {
            Manager.Get<StateMachineManager>().SetState<States.LoadingState>();
            Destroy(gameObject);
        }
    }
}
