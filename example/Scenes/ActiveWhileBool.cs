using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// What an animator controller whose look follows a bool parameter does: a child shows while
    /// the bool is on.
    /// </summary>
    public class ActiveWhileBool : MonoBehaviour
    {
        public string parameter;
        public GameObject child;

        private void Update()
        {
            child.SetActive(GetComponent<Animator>().GetBool(parameter));
        }
    }
}
