/*
 * Tests in-app purchases made through InAppManager.Instance.PurchaseCall after a scene is played,
 * checking the coin balance, the ad-removal flag and level locks. OpenIAB.paying decides whether a
 * purchase succeeds. When it is unset, purchaseFailedEvent is logged and nothing is granted. The
 * balance starts at 100 coins.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class InAppTests : Fresh
{
    [Fact]
    public void UnpaidPurchaseGrantsNothing()
    {
        Play(Constants.Scene.Splash);
        InAppManager.Instance.PurchaseCall("coins_500");
        InAppManager.Instance.PurchaseCall("unlock_all");
        Assert.Contains("purchaseFailedEvent", log.ToString());
        Assert.Equal(100, Constants.Coins);
        Assert.False(Constants.isUnLockAll);
    }

    [Fact]
    public void PaidPurchaseGrantsTheRewardOfItsSku()
    {
        Play(Constants.Scene.Splash);
        // Setting paying before the call lets the purchase succeed, so 100 plus 500 coins gives
        // 600.
        OpenIAB.paying = true;
        InAppManager.Instance.PurchaseCall("coins_500");
        Assert.Equal(600, Constants.Coins);
        Assert.False(Constants.RemoveAdds);
        InAppManager.Instance.PurchaseCall("remove_ads");
        Assert.True(Constants.RemoveAdds);
        // Level 7 is still locked after remove_ads, so that SKU grants only ad removal.
        Assert.True(Constants.isLevelLocked(7));
        InAppManager.Instance.PurchaseCall("unlock_all");
        Assert.False(Constants.isLevelLocked(7));
        Assert.Equal(600, Constants.Coins);
    }

    [Fact]
    public void PurchaseWithoutBillingIsDropped()
    {
        EngineHost.Load(Constants.Scene.Splash.ToString());
        // The key is emptied after the scene loads but before its first frame runs.
        AddsManager.Instance.inappBaseKey = string.Empty;
        EngineHost.Frame(0.1f);
        OpenIAB.paying = true;
        InAppManager.Instance.PurchaseCall("coins_500");
        // No log text contains "purchase", so neither a success nor a failure event fired.
        Assert.DoesNotContain("purchase", log.ToString());
        Assert.Equal(100, Constants.Coins);
    }

    [Fact]
    public void OwnedPurchaseIsConsumedWhenTheInventoryComes()
    {
        Play(Constants.Scene.Splash);
        OpenIAB.paying = true;
        InAppManager.Instance.PurchaseCall("remove_ads");
        // After the reset, playing the splash scene again must report the earlier remove_ads
        // purchase as consumed.
        EngineHost.Reset();
        Play(Constants.Scene.Splash);
        Assert.Contains("consumePurchaseSucceededEvent: Purchase { Sku = remove_ads }", log.ToString());
    }
}
