/*
 * Names the eight kinds of progress an achievement can track, from coin totals to upgrades bought.
 */
namespace Common.Managers
{
    /// <summary>
    /// What an achievement counts.
    /// </summary>
    public enum AchievementType
    {
        /// <summary>
        /// Members are numbered 0 to 7 in the order listed, so inserting or reordering members
        /// changes their values.
        /// </summary>
        SoftAmount,
        SoftPerSecondAmount,
        TimeInGame,
        TapsAmount,
        BoughtAllGenerators,
        LevelGathered,
        BoughtXGenerators,
        UpgradesAmount,
    }
}
