using System;
using Common.Managers;

namespace Gameplay.Achievements
{
    /// <summary>
    /// One achievement: what it counts, the goal that completes it, and its texts. The
    /// description's {0} is the goal.
    /// </summary>
    [Serializable]
    public class AchievementsList
    {
        public AchievementType type;
        public double goal = 1;

        public string titleKey;
        public string titleDefaultText;
        public string descriptionKey;
        public string descriptionDefaultText;
    }
}
