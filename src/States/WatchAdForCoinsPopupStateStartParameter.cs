using Common.Managers.States;

namespace States
{
    /// <summary>
    /// The ad offer whose reward the popup shows and pays.
    /// </summary>
    public class WatchAdForCoinsPopupStateStartParameter : StartParameter
    {
        public WatchAdForCoins currentOffer;
    }
}
