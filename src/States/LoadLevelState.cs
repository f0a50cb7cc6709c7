/*
 * Runs a loading screen that waits a fixed delay, starts a load, polls for completion and then
 * switches state. A start parameter derived from LoadLevelStateStartParameter fills the three
 * public delegates; without one the state loads the Gameplay scene and then sets GameplayState.
 * OnGUI fires startLoading once after the delay, and startLoading usually assigns isLoaded. Update
 * calls onLoaded on the first frame isLoaded returns true, then clears isLoaded so it runs only
 * once.
 */
using System;
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace States
{
    /// <summary>
    /// Each subclass configures a LoadLevelState by assigning its startLoading, isLoaded and
    /// onLoaded delegates inside SetupLoadLevelState.
    /// </summary>
    public abstract class LoadLevelStateStartParameter : StartParameter
    {
        public abstract void SetupLoadLevelState(LoadLevelState state);
    }
    
    /// <summary>
    /// Default loading using SceneManagement.
    /// </summary>
    public class LoadLevelDefaultStartParameter : LoadLevelStateStartParameter
    {
        public string sceneToLoadName;
        public Type stateType;

        public override void SetupLoadLevelState(LoadLevelState state)
        {
            state.LoadScene(sceneToLoadName);
            state.LoadStateAfter(stateType);
        }
    }
    
    /// <summary>
    /// Used when there is need to load only state, without additional loading from scene.
    /// </summary>
    public class LoadLevelOnlyStateStartParameter : LoadLevelStateStartParameter
    {
        public Type stateType;

        public override void SetupLoadLevelState(LoadLevelState state)
        {
            // isLoaded is only set when loading starts, so onLoaded fires on the first Update
            // after the 2.1 s delay.
            state.startLoading = () =>
            {
                state.isLoaded = () => true;
            };
            state.LoadStateAfter(stateType);
        }
    }
    
    /// <summary>
    /// Used when custom loading actions are required.
    /// </summary>
    public class LoadLevelCustomStartParameter : LoadLevelStateStartParameter
    {
        public Action startLoading;
        public Func<bool> isLoaded;
        public Action onLoadAction;

        public override void SetupLoadLevelState(LoadLevelState state)
        {
            // The delegates are copied as given. Update polls isLoaded regardless of the delay, so
            // onLoaded runs as soon as this isLoaded returns true, even before startLoading has
            // been called. A null startLoading is skipped.
            state.isLoaded = isLoaded;
            state.onLoaded = onLoadAction;
            state.startLoading = startLoading;
        }
    }
    
    /// <summary>
    /// Loading state used during generic game loading, from different scenes. 
    /// </summary>
    public class LoadLevelState : ClickerUIState<LoadLevelStateConnector>
    {
        private StartParameter parameter;
        private LoadLevelStateStartParameter startParameter;
        
        public Action startLoading;
        public Func<bool> isLoaded;
        public Action onLoaded;

        private float loadIn;
        private bool waitingToLoad;
        
        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);

            // Kept so the default path can pass the same parameter on to GameplayState.
            this.parameter = parameter;
            
            startParameter = parameter as LoadLevelStateStartParameter;
            if (startParameter == null)
            {
                InitDefaultBehaviour();
            }
            else
            {
                startParameter.SetupLoadLevelState(this);
            }
            
            loadIn = Time.realtimeSinceStartup + 2.1f; // Extra time to render loading screen before async load begins.
            waitingToLoad = true;
        }

        private void InitDefaultBehaviour()
        {
            startLoading = LoadGameplay;
            onLoaded = () => { Manager.Get<StateMachineManager>().SetState<GameplayState>(parameter);};
        }

        public void LoadScene(string name)
        {
            // The scene loads additively, keeping the scenes already loaded; the async operation
            // is captured so that isLoaded reports its isDone.
            startLoading = () =>
            {
                var operation = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
                isLoaded = () => operation.isDone;
            };
        }

        public void LoadStateAfter(Type stateType)
        {
            onLoaded = () => Manager.Get<StateMachineManager>().SetState(stateType);
        }
        
        private void OnGUI()
        {
            // OnGUI can run more than once per frame; clearing waitingToLoad keeps startLoading to
            // a single call. Example: started at 10.0 s, loading begins on the first call after
            // 12.1 s.
            if (Time.realtimeSinceStartup > loadIn && waitingToLoad)
            {
                if (startLoading != null) startLoading();
                waitingToLoad = false;
            }
        }

        private void Update()
        {
            if (isLoaded != null)
            {
                if (isLoaded())
                {
                    if (onLoaded != null)
                    {
                        onLoaded();
                    }
                    isLoaded = null;
                }
            }
        }

        private void LoadGameplay()
        {
            var operation = SceneManager.LoadSceneAsync("Gameplay", LoadSceneMode.Additive);
            isLoaded = () => operation.isDone;
        }
    }
}
