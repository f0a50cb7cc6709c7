/*
 * Tap handlers for colliders: Unity calls OnMouseDown and OnMouseUp on a component when its
 * collider is pressed and released. Each concrete class adds one kind of currency through
 * CurrencyManager on press, leaving the amount to CurrencyManager, and does nothing on release.
 */
using Common.Managers;
using UnityEngine;

namespace Gameplay.TapEvents
{
    public abstract class TapTo : MonoBehaviour
    {
        public abstract void OnMouseDown();
        public abstract void OnMouseUp();
    }

    public class TapToGetSoft : TapTo
    {
        public override void OnMouseDown()
        {
            Manager.Get<CurrencyManager>().AddSoft();
        }
        public override void OnMouseUp() {}
    }

    public class TapToGetHard : TapTo
    {
        public override void OnMouseDown()
        {
            Manager.Get<CurrencyManager>().AddHard();
        }
        public override void OnMouseUp() {}
    }

    public class TapToGetElite : TapTo
    {
        public override void OnMouseDown()
        {
            Manager.Get<CurrencyManager>().AddElite();
        }
        public override void OnMouseUp() {}
    }
    
    public class TapToGetPerSec : TapTo
    {
        public override void OnMouseDown()
        {
            Manager.Get<CurrencyManager>().AddPerSec();
        }
        public override void OnMouseUp() {}
    }
}
