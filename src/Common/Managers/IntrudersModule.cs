/*
 * Holds intruder tuning values in the model settings. FillModelDescription pairs nine fixed keys
 * with values, the getters read the same keys back, and OnModelDownloaded tells IntrudersManager
 * to reload from the model. Each key comes from a private builder returning a constant string, so
 * the writing and reading sides share one spelling. Values written as float literals are read with
 * GetFloat and those written as ints with GetInt, and these pairs must stay matched when a
 * registered value is edited.
 */
using Managers;
using UnityEngine;

namespace Common.Managers
{
	using Model;

    public class IntrudersModule : ModelModule
    {
        private string keyKillingIntruderGlobalProductionTime()
        {
            return "killing.intruder.global.production.time";
        }

        private string keyKillingIntruderMineShaftBoost()
        {
            return "killing.intruder.mine.shaft.boost";
        }

        private string keyKillingIntruderHardDropChance()
        {
            return "killing.intruder.hard.drop.chance";
        }

        private string keyKillingIntruderHardDropAmount()
        {
            return "killing.intruder.hard.drop.amount";
        }

        private string keyIntruderOnlineSpawnTimer()
        {
            return "intruder.online.spawn.timer";
        }

        private string keyIntruderOfflineSpawnTimer()
        {
            return "intruder.offline.spawn.timer";
        }

        private string keyIntruderFirstStartSpawnTimer()
        {
            return "intruder.first.start.spawn.timer";
        }

        private string keyIntruderTutorialDelay()
        {
            return "intruder.tutorial.delay";
        }

        private string keyIntruderGroupSize()
        {
            return "intruder.group.size";
        }

        public IntrudersModule()
        {
            
        }

        /// <summary>
        /// Registered values are 60f and 5f for the two kill rewards and 0.01f for the hard drop
        /// chance. The remaining values are ints: a drop amount of 5, spawn timers of 60, 3600 and
        /// 10, a group size of 1 and a tutorial delay of 0.
        /// </summary>
        public override void FillModelDescription(ModelDescription descriptions)
        {
            descriptions.AddDescription(keyKillingIntruderGlobalProductionTime(), 60f);
            descriptions.AddDescription(keyKillingIntruderMineShaftBoost(), 5f);
            descriptions.AddDescription(keyKillingIntruderHardDropChance(), 0.01f);
            descriptions.AddDescription(keyKillingIntruderHardDropAmount(), 5);
            descriptions.AddDescription(keyIntruderOnlineSpawnTimer(), 60);
            descriptions.AddDescription(keyIntruderOfflineSpawnTimer(), 3600);
            descriptions.AddDescription(keyIntruderFirstStartSpawnTimer(), 10);
            descriptions.AddDescription(keyIntruderGroupSize(), 1);
            descriptions.AddDescription(keyIntruderTutorialDelay(), 0);
        }

        public override void OnModelDownloaded()
        {
            // Only IntrudersManager is notified here. The getters below read settings on every
            // call and keep no copy of their own.
            Manager.Get<IntrudersManager>().LoadFromModel();
        }

        public float GetKillingIntruderGlobalProductionTime()
        {
            return settings.GetFloat(keyKillingIntruderGlobalProductionTime());
        }

        public float GetKillingIntruderMineShaftBoost()
        {
            return settings.GetFloat(keyKillingIntruderMineShaftBoost());
        }

        /// <summary>
        /// Read as a float. The registered 0.01f lies between 0 and 1, and
        /// GetKillingIntruderHardDropAmount supplies the int amount (5) that goes with it.
        /// </summary>
        public float GetKillingIntruderHardDropChance()
        {
            return settings.GetFloat(keyKillingIntruderHardDropChance());
        }

        public int GetKillingIntruderHardDropAmount()
        {
            return settings.GetInt(keyKillingIntruderHardDropAmount());
        }

        public int GetIntruderOnlineSpawnTimer()
        {
            return settings.GetInt(keyIntruderOnlineSpawnTimer());
        }

        public int GetIntruderOfflineSpawnTimer()
        {
            return settings.GetInt(keyIntruderOfflineSpawnTimer());
        }

        public int GetIntruderFirstStartSpawnTimer()
        {
            return settings.GetInt(keyIntruderFirstStartSpawnTimer());
        }

        public int GetIntruderTutorialDelay()
        {
            return settings.GetInt(keyIntruderTutorialDelay());
        }

        public int GetIntruderGroupSize()
        {
            return settings.GetInt(keyIntruderGroupSize());
        }
    }
}
