/*
 * Turns each game event into one text line: an event name followed by key=value pairs, all passed
 * through Report, the single place that writes them out.
 */
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Reports game events for analytics. The analytics service is not here, so each event is
    /// written as one log line.
    /// </summary>
    public class StatsManager : Manager
    {
        public void ClickerHardItemBought(string itemId)
        {
            Report("hard_item_bought item=" + itemId);
        }

        public void ClickerSoftUpgradeBought(string itemId)
        {
            Report("soft_upgrade_bought item=" + itemId);
        }

        public void ClickerEliteUpgradeBought(string itemId)
        {
            Report("elite_upgrade_bought item=" + itemId);
        }

        public void IAPShopOpened()
        {
            Report("iap_shop_opened");
        }

        public void SeeOtherGamesClicked()
        {
            Report("see_other_games_clicked");
        }

        public void ClickerPlayerBatch(int level1, int level2, int level3, int level4, int level5, int level6, int level7, int level8, int level9,
            double soft, double hard, double elite, int softResetCount, int tapsGeneratorCount, int tapsNpcsCount, double softPerSec)
        {
            // The nine levels are joined by commas in argument order, so levels 1 to 9 of
            // 3,0,0,0,0,0,0,0,0 print as levels=3,0,0,0,0,0,0,0,0; the doubles use the current
            // culture's number format.
            Report(string.Format("player_batch levels={0},{1},{2},{3},{4},{5},{6},{7},{8} soft={9} hard={10} elite={11} soft_resets={12} taps_generator={13} taps_npcs={14} soft_per_sec={15}",
                level1, level2, level3, level4, level5, level6, level7, level8, level9,
                soft, hard, elite, softResetCount, tapsGeneratorCount, tapsNpcsCount, softPerSec));
        }

        /// <summary>
        /// Every line is prefixed with "[stats]" so these lines can be picked out of the log;
        /// changing where events go means changing only this method.
        /// </summary>
        private void Report(string stats)
        {
            Debug.Log("[stats] " + stats);
        }
    }
}
