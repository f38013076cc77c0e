/*
 * Checks the online and store features through play: the naming flow, leaderboard posting and
 * ordering, refused service calls, purchases and restores, interstitial ads and the more-games
 * panel. Each test clicks, types and waits through Run and then reads the saved Data, the UI or
 * the leaderboard.
 */
using System.Linq;
using Assets.Scripts;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Shorthand for the online services singleton that each test reads.
    /// </summary>
    static OnlineServicesManager Online => OnlineServicesManager.Instance;

    [Fact]
    public void NewPlayerIsAskedForANameAndAReturningOneGetsTheSavedRun()
    {
        // A new player starts logged in, with the name panel open.
        Assert.True(Online.IsLogin && UI.NamePanel.activeSelf);
        Run("click PlayGame", "hit Floor", "wait 0.1");
        // Clearing the local death count shows that the count of 1 after Home comes back from the
        // saved run.
        Data.TotalDeath = 0;
        Run("click Home", "wait 0.1");
        Assert.False(UI.NamePanel.activeSelf);
        Assert.Equal("1", GameManager.Instance.DeathsText.text);
    }

    [Fact]
    public void PlayerNameTakesLettersOnlyAndBecomesTheDisplayName()
    {
        // Both attempts fail, "Ann1" because of the digit and the second because its last name is
        // empty.
        Run("type FirstName Ann1", "type LastName Lee", "click SetPlayerName", "type FirstName Ann", "type LastName", "click SetPlayerName");
        Assert.StartsWith("Name is Not Valid!", UI.MessageText.text);
        Assert.True(UI.NamePanel.activeSelf);
        Assert.Null(Data.Name);
        Run("type LastName Lee", "click SetPlayerName", "click PlayGame", "hit Floor", "wait 0.1", "click CloseButtonEvent", "wait 0.1");
        // First and last name are joined with one space, and the joined name becomes the
        // leaderboard display name.
        Assert.Equal("Ann Lee", Data.Name);
        Assert.False(UI.NamePanel.activeSelf);
        Assert.Equal("", UI.MessageText.text);
        Assert.Equal("Ann Lee", Online.Leaderboard.Single().DisplayName);
    }

    [Fact]
    public void WinsArePostedOnceNamedAsTheSumOfTruncatedBests()
    {
        (Data.LivingRoomProgress, Data.KitchenProgress, Data.JunkyardProgress) = (100, 45.7, 12.3);
        Run("click PlayGame", "hit Floor", "wait 0.1", "click CloseButtonEvent", "wait 0.1");
        // Nothing is posted while the player has no name.
        Assert.Empty(Online.Leaderboard);
        Run("click Retry", "wait 0.1", "type FirstName Ann", "type LastName Lee", "click SetPlayerName", "hit Floor", "wait 0.1", "click CloseButtonEvent", "wait 0.1");
        Assert.Equal(157, Online.Leaderboard.Single().StatValue);
    }

    [Fact]
    public void LeaderboardButtonsWaitForEntriesHighestFirst()
    {
        Assert.False(UI.LeaderboardButton[0].interactable);
        Data.Name = "Ann Lee";
        Data.KitchenProgress = 30;
        Run("click PlayGame", "hit Floor", "wait 0.1");
        // A different device id makes the second run a separate leaderboard entry.
        SystemInfo.deviceUniqueIdentifier = "another device";
        Data.KitchenProgress = 80;
        Run("click Home", "wait 0.1", "click PlayGame", "hit Floor", "wait 0.1", "click CloseButtonEvent");
        // The button stays disabled until the entries arrive on the next wait.
        Assert.False(UI.LeaderboardButton[0].interactable);
        Run("wait 0.1");
        Assert.True(UI.LeaderboardButton[0].interactable);
        // Entries come back highest first, so 80 comes before 30.
        Assert.Equal(new[] { 80, 30 }, Online.Leaderboard.Select(entry => entry.StatValue));
    }

    [Fact]
    public void RefusedCallsAreLoggedAndChangeNothing()
    {
        Launch();
        Run("type FirstName Ann", "type LastName Lee", "click SetPlayerName", "wait 0.1");
        // Setting the name before login is refused and logged once.
        Assert.Equal(1, Printed("PlayFab error: Must be logged in to call this method"));
        Run("type FirstName Abcdefghijklmnopqrstuvw", "click SetPlayerName", "wait 0.1");
        // The last name is still "Lee", so the full name "Abcdefghijklmnopqrstuvw Lee" has 27
        // characters, which is over the limit of 25.
        Assert.Equal(1, Printed("PlayFab error: Invalid display name: it must have 3 to 25 characters"));
        Run("click PlayGame", "hit Floor", "wait 0.1", "click CloseButtonEvent", "wait 0.1");
        // Neither refused name reached the leaderboard entry.
        Assert.Null(Online.Leaderboard.Single().DisplayName);
    }

    [Fact]
    public void UnpaidPurchasesFailAndPaidOnesUnlockAndAreSaved()
    {
        Run("click PurchaseKitchen");
        // An unpaid product is declined, and nothing is unlocked.
        Assert.Equal(1, Printed("Purchase of buy_kitchen failed: PaymentDeclined"));
        Assert.False(Data.KitchenUnlocked);
        UnityPurchasing.PayForTest("buy_kitchen");
        UnityPurchasing.PayForTest("buy_junkyard");
        UnityPurchasing.PayForTest("com_removeads");
        Run("click PurchaseKitchen", "click PurchaseJunkyard", "click RemoveAds", "wait 0.1");
        // Once an area is bought, both its locked and its unlocked markers are hidden.
        Assert.False(Find("KitchenLockedGameObject").activeSelf || Find("KitchenUnloackedGameObject").activeSelf);
        Assert.False(Find("JunkyardLockedGameObject").activeSelf || Find("JunkyardUnloackedGameObject").activeSelf);
        (Data.KitchenUnlocked, Data.JunkYardUnlocked, Data.RemoveAds) = (false, false, false);
        Run("click Home", "wait 0.1");
        Assert.True(Data.KitchenUnlocked && Data.JunkYardUnlocked && Data.RemoveAds);
    }

    [Fact]
    public void RestoreBringsBackOnlyWhatWasPaid()
    {
        Run("click RestorePurchase");
        Assert.False(Data.JunkYardUnlocked);
        UnityPurchasing.PayForTest("buy_junkyard");
        Run("click RestorePurchase");
        Assert.True(Data.JunkYardUnlocked);
        // Restore unlocks only the product that was paid for.
        Assert.False(Data.KitchenUnlocked || Data.RemoveAds || Find("JunkyardLockedGameObject").activeSelf);
    }

    [Fact]
    public void InterstitialShowsFromTheSecondFailedRunUnlessAdsAreRemoved()
    {
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        Run("click PlayGame", "hit Floor", "wait 4", "click Retry", "wait 0.1", "hit Home", "click Retry", "wait 0.1");
        // The first failed run and its retries show no interstitial.
        Assert.Equal(0, Printed("Chartboost interstitial shown"));
        Run("hit Floor", "wait 4");
        // The second failed run shows the interstitial once.
        Assert.Equal(1, Printed("Chartboost interstitial shown"));
        UnityPurchasing.PayForTest("com_removeads");
        Run("click RemoveAds", "wait 0.1", "click Retry", "wait 0.1", "hit Floor", "wait 4");
        // After ads are removed, a later failed run adds no further interstitial.
        Assert.Equal(1, Printed("Chartboost interstitial shown"));
    }

    [Fact]
    public void MoreGamesShowsAfterARunWhenTheCatalogueIsLoaded()
    {
        Run("click CloseButtonEvent", "wait 1");
        // Closing without having played leaves the panel hidden.
        Assert.False(Find("Panel").activeSelf);
        Run("click PlayGame", "hit Floor", "click CloseButtonEvent", "wait 1");
        Assert.True(Find("Panel").activeSelf);
        Application.platform = RuntimePlatform.IPhonePlayer;
        UnityPurchasing.PayForTest("com_removeads");
        Run("click RemoveAds", "wait 0.1", "click Retry", "wait 0.1", "hit Floor", "click CloseButtonEvent", "wait 1");
        // With the platform set to iPhone and ads removed, the panel stays hidden after a run.
        Assert.False(Find("Panel").activeSelf);
    }
}
