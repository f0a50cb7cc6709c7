/*
 * Starts loading MainScene additively as soon as the component wakes, then polls the load each
 * frame. Once loading is done and onLoaded is assigned, it calls onLoaded and makes MainScene the
 * active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    public class LoadMainSceneAdditively : MonoBehaviour
    {
        public delegate void OnLoaded();

        public OnLoaded onLoaded;

        private const string SCENE_NAME = "MainScene";

        private AsyncOperation loadOperation;

        private void Awake()
        {
            loadOperation = SceneManager.LoadSceneAsync(SCENE_NAME, LoadSceneMode.Additive);
        }

        private void Update()
        {
            if (loadOperation.isDone && onLoaded != null)
            {
                onLoaded();
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(SCENE_NAME));
            }
        }
    }
}
