/*
 * Supplies rewarded-ad offer settings: timers, rewards, and the rule for when an extra hard-coin
 * offer appears. Keys are built from an offer name plus a suffix. The soft-coin reward is stored
 * as a number of seconds and turned into currency by summing the income of owned, upgradeable
 * generators. A PlayerPrefs counter decides when ShouldShowExtraHardOffer is true; HardOfferShown
 * increments it and ExtraHardOfferShown clears it.
 */
using Common.Model;
using Gameplay.Upgrades;
using Managers;
using UnityEngine;

namespace Common.Managers
{
	public class OffersModule : ModelModule
	{
		public OffersModule()
		{
		}

		private string keyOfferTimer(string key)
		{
			return string.Format("{0}.timer", key);
		}

		private string keyOfferReward(string key)
		{
			return string.Format("{0}.x.seconds", key);
		}

		private string keyOfferShowAfter(string key)
		{
			return string.Format("{0}.show.after", key);
		}

		private string keyOfferHardReward(string key)
		{
			return string.Format("{0}.reward", key);
		}

		public override void FillModelDescription(ModelDescription descriptions)
		{
			descriptions.AddDescription(keyOfferTimer("watch.ad.for.soft.coins"), 20f);
			descriptions.AddDescription(keyOfferReward("watch.ad.for.soft.coins"), 10);
			descriptions.AddDescription(keyOfferTimer("watch.ad.for.hard.coins"), 40f);
			descriptions.AddDescription(keyOfferHardReward("watch.ad.for.hard.coins"), 1);

			descriptions.AddDescription(keyOfferShowAfter("watch.ad.for.extra.hard.coins"), 5);
			descriptions.AddDescription(keyOfferHardReward("watch.ad.for.extra.hard.coins"), 2);
		}

		public override void OnModelDownloaded()
		{
            
		}
		
		/// <summary>
		/// The stored value is divided by 3600f, so a stored 7200 returns 2 and the registered 20f
		/// returns about 0.0056.
		/// </summary>
		public float GetSoftOfferTimer()
		{
			return settings.GetFloat(keyOfferTimer("watch.ad.for.soft.coins")) / 3600f;
		}

		public float GetHardOfferTimer()
		{
			return settings.GetFloat(keyOfferTimer("watch.ad.for.hard.coins")) / 3600f;
		}

		public double GetSoftCoinsOfferReward()
		{
			var seconds = settings.GetInt(keyOfferReward("watch.ad.for.soft.coins"));
			return GetGlobalProductionForXSeconds(seconds);
		}

		public int GetHardCoinsOfferReward()
		{
			return settings.GetInt(keyOfferHardReward("watch.ad.for.hard.coins"));
		}

		public int GetExtraHardCoinsOfferReward()
		{
			return settings.GetInt(keyOfferHardReward("watch.ad.for.extra.hard.coins"));
		}

		/// <summary>
		/// True only when the counter equals the threshold exactly. With the registered 5, it
		/// becomes true after five HardOfferShown calls and false again after a sixth. The count
		/// restarts from the default 0 once ExtraHardOfferShown deletes the key.
		/// </summary>
		public bool ShouldShowExtraHardOffer()
		{
			var shownCount = PlayerPrefs.GetInt("watch.ad.for.hard.coins.showed", 0);
			return settings.GetInt(keyOfferShowAfter("watch.ad.for.extra.hard.coins")) == shownCount;
		}

		public void HardOfferShown()
		{
			var shownCount = PlayerPrefs.GetInt("watch.ad.for.hard.coins.showed", 0);
			shownCount++;
			PlayerPrefs.SetInt("watch.ad.for.hard.coins.showed", shownCount);
		}

		public void ExtraHardOfferShown()
		{
			PlayerPrefs.DeleteKey("watch.ad.for.hard.coins.showed");
		}

		/// <summary>
		/// Skips generators whose level is 0 or below, or that are not upgradeable. For example,
		/// two counted generators earning 3 and 7 with seconds 10 give 100.
		/// </summary>
		private double GetGlobalProductionForXSeconds(int seconds)
		{
			var income = 0.0;
			foreach (var reference in Manager.Get<GameManager>().generatorReferences.Values)
			{
				if (reference.generator.config.level <= 0)
					continue;
				if (!reference.generator.config.upgradeable)
					continue;
				income += reference.generator.config.GetIncomeAmount();
			}

			return income * seconds;
		}
	}
}
