/*
 * Handles a tap on a generator object. Unless the pointer is over UI, it calls the linked
 * visualization's OutputAction with 1 and plays a click sound. The sound is built lazily from
 * ClipsManager and MixersManager and kept in a static field shared by every instance.
 */
using Common.Audio;
using Common.Managers;
using Common.Managers.Audio;
using Gameplay.Audio;
using Gameplay.Upgrades.GeneratorVisualization;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Gameplay.TapEvents
{
    public class TapToGetSoftFromGenerator : TapTo
    {
        [SerializeField] private TapGeneratorVisualization tapGeneratorVisualization;
        
        [SerializeField] private GameSound clickSound = GameSound.BUTTON_CLICK;
        
        /// <summary>
        /// Because the field is static, the first instance to build the sound fixes the clip for
        /// all instances. After that, the clickSound values of other instances are not read.
        /// </summary>
        private static Sound sound;

        public override void OnMouseDown()
        {
            // Taps that land on a UI element are ignored, so a UI press does not also count as a
            // generator tap.
            if (IsPointerOverGameObject())
                return;

            if (tapGeneratorVisualization != null)
            {
                tapGeneratorVisualization.OutputAction(1);
            }
            
            // If either manager was missing, sound stays null and building is tried again on the
            // next tap.
            if (sound == null)
            {
                SetClickSound();
            }

            if (sound != null)
            {
                sound.Play();
            }
        }

        public override void OnMouseUp()
        {
        }
        
        private void SetClickSound()
        {
            if (Manager.Contains<ClipsManager>() && Manager.Contains<MixersManager>())
            {
                sound = new Sound
                {
                    clip = Manager.Get<ClipsManager>().GetClipFor(clickSound.ToSoundName()),
                    mixerGroup = Manager.Get<MixersManager>().uiMixerGroup
                };
            }
        }

        private bool IsPointerOverGameObject()
        {
            bool isHover = false;
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                // A cancelled touch is not checked, and the fallback below decides.
                if (touch.phase != TouchPhase.Canceled)
                    isHover = EventSystem.current.IsPointerOverGameObject(touch.fingerId);
            }

            // Falls back to the mouse pointer id -1 and the touch ids 0 and 1; a hit on any of
            // them counts as over UI.
            if (!isHover)
                isHover = EventSystem.current.IsPointerOverGameObject(-1)
                          || EventSystem.current.IsPointerOverGameObject(0)
                          || EventSystem.current.IsPointerOverGameObject(1);
            return isHover;
        }
    }
}
