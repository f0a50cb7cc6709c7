/*
 * Hides an achievement popup after a delay: Disable starts a coroutine that waits hideTimer
 * seconds, then clears the Animator's ShowAchievements flag.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay.Achievements
{
    public class HideAchievementPopup : MonoBehaviour
    {
        private Animator _anim;

        public float hideTimer = 3f;

        private void Awake()
        {
            _anim = GetComponent<Animator>();
        }

        /// <summary>
        /// Each call starts its own coroutine, so repeated calls each clear the flag after their
        /// own full delay.
        /// </summary>
        public void Disable() { StartCoroutine(HideAchievement()); }

        IEnumerator HideAchievement()
        {
            yield return new WaitForSeconds(hideTimer);
            _anim.SetBool("ShowAchievements", false);
        }
    }
}
