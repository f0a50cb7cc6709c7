/*
 * When its object starts, switches the theme-park music to the stage chosen by the inspector Track
 * value; it does nothing if no ThemeParkMusicManager is registered.
 */
using UnityEngine;

namespace Gameplay.Audio
{
    public class ThemeParkMusicTrigger : MonoBehaviour
    {
        public enum Track
        {
            CarouselAndSmallCrowd,
            LargeCrowd
        }

        [SerializeField] private Track trackToTrigger;

        void Start()
        {
            if (!Common.Managers.Manager.Contains<ThemeParkMusicManager>())
                return;

            switch (trackToTrigger)
            {
                // Fades in the carousel and the small crowd together.
                case Track.CarouselAndSmallCrowd:
                    Common.Managers.Manager.Get<ThemeParkMusicManager>().EnableCarousel().EnableSmallCrowd();
                    break;
                // Cross-fades the small crowd out and the large crowd in.
                case Track.LargeCrowd:
                    Common.Managers.Manager.Get<ThemeParkMusicManager>().EnableLargeCrowd();
                    break;
            }
        }
    }
}
