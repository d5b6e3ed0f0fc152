/*
 * Tests the remove-ads store against the stub store in one pass. It checks that a purchase without
 * a catalog changes nothing, that setup shows the localized price, that an unpaid purchase keeps
 * the ads while a paid one hides them, and that a restore hides them only on IPhonePlayer.
 */
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    // CubescIAP keeps its store connection in static fields, so the whole store is one test.
    [Fact]
    public void RemoveAdsStoreSetsUpBuysAndRestores()
    {
        var controller = Scene.NewCamera();
        var store = controller.gameObject.AddComponent<CubescIAP>();
        // Both are static, so they are reset here; the first purchase then runs against an empty
        // catalog.
        Store.prices.Clear();
        Store.paid = false;
        try
        {
            // One frame lets the store script's Start run while the catalog is empty.
            Engine.Frame(0.1f);
            store.BuyRemoveAds();
            Assert.Null(controller.priceText.text);
            Assert.True(controller.ads.activeSelf);

            Store.prices[CubescIAP.kProductIDNonConsumable] = "$0.99";
            store.InitializePurchasing();
            Assert.Equal("$0.99", controller.priceText.text);

            store.BuyRemoveAds();
            Assert.True(controller.ads.activeSelf);
            Store.paid = true;
            store.BuyRemoveAds();
            Assert.False(controller.ads.activeSelf);

            controller.ads.SetActive(true);
            store.RestorePurchases();
            Assert.True(controller.ads.activeSelf);
            // The restore is expected to do nothing on the default LinuxPlayer and to hide the ads
            // on IPhonePlayer.
            Application.platform = RuntimePlatform.IPhonePlayer;
            store.RestorePurchases();
            Assert.False(controller.ads.activeSelf);
        }
        finally
        {
            // The statics are reset in finally, so later tests see the defaults even when an
            // assertion fails.
            Store.paid = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
