/*
 * Stores a promo timer and one value per store product in the model settings, keyed by product id.
 * The IAPStoreManager is looked up once, in the constructor. FillModelDescription registers a key
 * for each entry its productConfigs holds at that moment, so only products present then are
 * registered.
 */
using Common.Model;
using Managers;
using UnityEngine;

namespace Common.Managers
{
	public class IAPModule : ModelModule
	{
		private readonly IAPStoreManager _iapStoreManager;

		private string keyIAPPromoTimer()
		{
			return "iap.promo.timer";
		}

		private string keyIAPProductHardValue(string productId)
		{
			return string.Format("iap.product.id.{0}", productId);
		}

		public IAPModule()
		{
			_iapStoreManager = Manager.Get<IAPStoreManager>();
		}

		public override void FillModelDescription(ModelDescription descriptions)
		{
			descriptions.AddDescription(keyIAPPromoTimer(), 2f);

			foreach (var config in _iapStoreManager.productConfigs)
			{
				descriptions.AddDescription(keyIAPProductHardValue(config.productId), config.value);
			}
		}

		public override void OnModelDownloaded()
		{
		}

		public int GetIApProductHardValue(string productId)
		{
			return settings.GetInt(keyIAPProductHardValue(productId));
		}

		public float GetIAPPromoTimer()
		{
			return settings.GetFloat(keyIAPPromoTimer());
		}
	}
}
