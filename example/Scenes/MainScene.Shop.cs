/*
 * Builds the two kinds of shop row objects. ShopRow makes a coin-pack row: it attaches an
 * IAPElement and points its icon, texts, promo parts and buy button at named children. UpgradeRow
 * does the same for a permanent-upgrade row of a given IAPUpgradeElement subtype and also sets the
 * texts of the row's two button looks. BuildStates hands ShopRow's object to the shop screen, and
 * BuildStore puts each UpgradeRow into an upgrade product config.
 */
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// A row of the shop for a coin pack; a promo row also shows the old price, its label and
        /// the countdown.
        /// </summary>
        private static GameObject ShopRow()
        {
            GameObject go = UiPrefab("ProductRow", typeof(Image));
            IAPElement row = Add<IAPElement>(go);
            Transform t = go.transform;
            row.productIcon = Child<Image>(t, "icon");
            row.productTitleText = Text(t, "title");
            row.productDescriptionText = Text(t, "description");
            row.productPriceText = Text(t, "price");
            row.hardValueText = Text(t, "hardValue");
            // The color controller is added to the hard value text's own GameObject, not to the
            // row root.
            row.hardValueColorController = Add<ClickerColorController>(row.hardValueText.gameObject);
            row.oldPriceGameObject = Go("oldPrice", t);
            // The old price text is a child of the oldPrice object, so hiding that object also
            // hides the text.
            row.productOldPriceText = Text(row.oldPriceGameObject.transform, "oldPriceText");
            row.promoValueGameObject = Go("promoValue", t);
            // Both the translation key and the default are empty, so the promo label starts blank.
            row.promoValueText = Translated(row.promoValueGameObject.transform, "promoValueText", string.Empty, string.Empty);
            row.promoTimerGameObject = Go("promoTimer", t);
            row.promoTimerText = Text(row.promoTimerGameObject.transform, "promoTimerText");
            // The buy button's object carries an Animator next to the Button, and that Animator is
            // switched off on the next line.
            row.buyButton = Go("buyButton", t, typeof(Button), typeof(Animator)).GetComponent<Button>();
            row.buyButton.GetComponent<Animator>().enabled = false;
            // All three promo parts start hidden, so a new row shows only its plain price until
            // something turns them on.
            row.oldPriceGameObject.SetActive(false);
            row.promoValueGameObject.SetActive(false);
            row.promoTimerGameObject.SetActive(false);
            return go;
        }

        /// <summary>
        /// A row of the shop for a permanent upgrade (its prefab is the product's upgrade).
        /// </summary>
        private static T UpgradeRow<T>(string name) where T : IAPUpgradeElement
        {
            GameObject go = UiPrefab(name, typeof(Image));
            T row = Add<T>(go);
            Transform t = go.transform;
            row.productTitleText = Text(t, "title");
            row.productDescriptionText = Text(t, "description");
            row.productPriceText = Text(t, "price");
            row.hardValueText = Text(t, "value");
            row.buyButton = Child<Button>(t, "buyButton");
            row.buyButtonText = Text(row.buyButton.transform, "buyButtonText");
            row.shadowImage = Child<Image>(t, "shadow");
            // mainImage is the Image on the row root that UiPrefab was asked for, not the Image of
            // a child.
            row.mainImage = go.GetComponent<Image>();
            // The two button looks are fetched by their field names and then given a translation
            // key and a default text. The purchased look also gets gray as its main color.
            object toBuy = Scenes.Build.Get(row, "buttonToBuy");
            With(toBuy, "textKey", "shop.upgrade.buy", "textDefault", "Buy");
            object bought = Scenes.Build.Get(row, "buttonPurchased");
            With(bought, "textKey", "shop.upgrade.bought", "textDefault", "Bought", "main", Color.gray);
            return row;
        }
    }
}
