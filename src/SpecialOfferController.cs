/*
 * On Start, wires each ad offer's watch button. A click fires the button's "open" animator trigger
 * and pushes the watch-ad-for-coins popup, passing that offer.
 */
using Common.Managers;
using UnityEngine;

public class SpecialOfferController : MonoBehaviour
{
    public WatchAdForCoins[] offers;

    #region TMONOBEHAVIOUR METHODS

    public void Start()
    {
        foreach (var offer in offers)
        {
            // A copy per loop pass so that each listener captures its own offer.
            var thisOffer = offer;
            offer.watchButton.onClick.AddListener(() =>
            {
                thisOffer.watchButton.animator.SetTrigger("open");
                var stateMachineManager = Manager.Get<StateMachineManager>();
                stateMachineManager.PushState<States.WatchAdForCoinsPopupState>(
                    new States.WatchAdForCoinsPopupStateStartParameter {currentOffer = thisOffer });
            });
        }
    }

    #endregion
}
