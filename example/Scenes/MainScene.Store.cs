/*
 * Sets up the in-app store. BuildStore adds an IAPStoreManager child and fills its two config
 * arrays. The first holds five coin packs made by Pack, each pairing a product id with a coin
 * value and a promo flag. The second holds two upgrade products whose rows come from UpgradeRow.
 * StoreCatalogue registers the same seven ids, each with a title, a description, a price text and
 * a decimal price.
 */
using Common.Managers;
using UnityEngine;
using UnityEngine.Purchasing;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// The store's products: hard-coin packs, their promo twins ("promo" for "normal" in the
        /// id) and two permanent upgrades.
        /// </summary>
        private static void BuildStore(Transform root)
        {
            IAPStoreManager store = Child<IAPStoreManager>(root, "IAPStoreManager");
            // Each promo id mirrors a normal id with "promo" in place of "normal" and keeps the
            // same coin value, for example 100 or 550. The large pack has no promo twin.
            store.productConfigs = new[]
            {
                Pack("hard.coins.normal.small", 100, false),
                Pack("hard.coins.normal.medium", 550, false),
                Pack("hard.coins.normal.large", 1200, false),
                Pack("hard.coins.promo.small", 100, true),
                Pack("hard.coins.promo.medium", 550, true),
            };
            // Each upgrade config holds the product id together with a row built by UpgradeRow
            // under its own prefab name.
            store.upgradeProductConfigs = new[]
            {
                new IAPStoreManager.IAPUpgradeProductConfig { productId = "upgrade.global.income", upgrade = UpgradeRow<GlobalIncomeUpgrade>("GlobalIncomeRow") },
                new IAPStoreManager.IAPUpgradeProductConfig { productId = "upgrade.killing.monsters", upgrade = UpgradeRow<KillingMonstersIncomeUpgrade>("KillingMonstersRow") },
            };
        }

        /// <summary>
        /// Builds one coin-pack config: the id is the store product id, value is the number of hard
        /// coins, and promo marks a sale twin.
        /// </summary>
        private static IAPStoreManager.IAPProductConfig Pack(string id, int value, bool promo)
        {
            return new IAPStoreManager.IAPProductConfig { productId = id, value = value, isPromoProduct = promo };
        }

        /// <summary>
        /// What the store console lists for the game's products.
        /// </summary>
        public static void StoreCatalogue()
        {
            // These ids must match the ids in BuildStore exactly. The decimal price matches the
            // price text, for example 0.99m for "$0.99". Each promo price is about half of its
            // normal price, for example 0.49 against 0.99.
            StandInStore.SetProduct("hard.coins.normal.small", "Handful of Gems (Park Clicker)", "100 gems", "$0.99", 0.99m);
            StandInStore.SetProduct("hard.coins.normal.medium", "Bag of Gems (Park Clicker)", "550 gems", "$4.99", 4.99m);
            StandInStore.SetProduct("hard.coins.normal.large", "Chest of Gems (Park Clicker)", "1200 gems", "$9.99", 9.99m);
            StandInStore.SetProduct("hard.coins.promo.small", "Handful of Gems, sale (Park Clicker)", "100 gems at half price", "$0.49", 0.49m);
            StandInStore.SetProduct("hard.coins.promo.medium", "Bag of Gems, sale (Park Clicker)", "550 gems at half price", "$2.49", 2.49m);
            StandInStore.SetProduct("upgrade.global.income", "Global Income (Park Clicker)", "All buildings earn more, for good", "$2.99", 2.99m);
            StandInStore.SetProduct("upgrade.killing.monsters", "Monster Hunter (Park Clicker)", "Killing intruders boosts production longer", "$1.99", 1.99m);
        }
    }
}
