/*
 * Tests the main menu scene: first-start seeding of PlayerPrefs, level selection, the store's item
 * browser and purchases, the coin shop panel, sound, reset and the ad manager. The ad manager and
 * Android calls are seen only through console text captured by Output. Most tests start from Menu,
 * which runs the splash. Two build a bare Host so they can set PlayerPrefs before the splash, and
 * the last watches the splash itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void FirstStartSeedsProgressAndShowsTheMenu()
    {
        // TotalCoins is set before the splash, and first-start seeding must keep it. Seeding
        // writes UnlockMission 1, firstStart 5 and BoughtItem0 to BoughtItem6 as 1, yet both coin
        // labels still show 40.
        var host = new Host();
        PlayerPrefs.SetInt("TotalCoins", 40);
        host.RunSplash();
        var menu = Find<MainMenuScript>();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockMission"));
        Assert.Equal(5, PlayerPrefs.GetInt("firstStart"));
        Assert.All(Enumerable.Range(0, 7), i => Assert.Equal(1, PlayerPrefs.GetInt("BoughtItem" + i)));
        Assert.Equal("40", menu.TotalCoins.text);
        Assert.Equal("40", menu.mainMenuCoinsText.text);
        // With UnlockMission 1, only lockedlevels[0] is open and Mode 2 stays locked. The hidden
        // store has item 0 and its price already loaded.
        Assert.False(menu.lockedlevels[0].activeSelf);
        Assert.True(menu.lockedlevels[1].activeSelf);
        Assert.True(menu.Mode2locker.activeSelf);
        Assert.False(menu.store.activeSelf);
        Assert.True(menu.StoreItems[0].activeSelf);
        Assert.Equal(menu.ItemPrices[0].ToString(), menu.CurrentItemPrice.text);
    }

    [Fact]
    public void ModeTwoOpensOnlyPastLevelTwelve()
    {
        var host = new Host();
        // firstStart 5 skips seeding, so UnlockMission 13 survives. Lockers open up to index 12
        // (level 13), index 13 stays locked, and Mode2locker opens because 13 is past 12.
        PlayerPrefs.SetInt("firstStart", 5);
        PlayerPrefs.SetInt("UnlockMission", 13);
        host.RunSplash();
        var menu = Find<MainMenuScript>();
        Assert.False(menu.Mode2locker.activeSelf);
        Assert.False(menu.lockedlevels[12].activeSelf);
        Assert.True(menu.lockedlevels[13].activeSelf);
        Assert.Equal(13, PlayerPrefs.GetInt("UnlockMission"));
    }

    [Fact]
    public void NavigationMovesBetweenPanelsWithSoundAndAdCall()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // Each navigation button logs a click sound and the activity call. back takes a target
        // name: MM and Menu return to menupanel, and Mode returns to modes.
        string output = Output(host, "MainMenuScript.play");
        Assert.True(menu.modes.activeSelf);
        Assert.False(menu.menupanel.activeSelf);
        Assert.Contains("Sound click", output);
        Assert.Contains("currentActivity.chaping()", output);
        host.Run("MainMenuScript.Mode2");
        Assert.True(menu.Mode2Levels.activeSelf);
        Assert.False(menu.modes.activeSelf);
        host.Run("MainMenuScript.back MM");
        Assert.True(menu.menupanel.activeSelf);
        Assert.False(menu.Mode2Levels.activeSelf);
        host.Run("MainMenuScript.Mode1");
        Assert.True(menu.Mode1Levels.activeSelf);
        host.Run("MainMenuScript.back Mode");
        Assert.True(menu.modes.activeSelf);
        Assert.False(menu.Mode1Levels.activeSelf);
        host.Run("MainMenuScript.back Menu");
        Assert.True(menu.menupanel.activeSelf);
        Assert.False(menu.modes.activeSelf);
        // An unrecognised back target still leaves menupanel showing and still plays the click and
        // makes the call.
        output = Output(host, "MainMenuScript.back Elsewhere");
        Assert.True(menu.menupanel.activeSelf);
        Assert.Contains("Sound click", output);
        Assert.Contains("currentActivity.chaping()", output);
    }

    [Fact]
    public void SelectingALevelFillsTheBarAndLoadsThatLevel()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // selectlevel 5 stores SelectedLevel 5 and shows the loading image. One frame later the
        // bar is between 0.1 and 0.9, so it fills over several frames. After 0.2 s, Levels[4] is
        // active with the player at InstantiatePoint[4].
        host.Run("MainMenuScript.selectlevel 5");
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.True(menu.loadingimg.activeSelf);
        host.Frame();
        Assert.InRange(menu.loadingbar.fillAmount, 0.1f, 0.9f);
        host.Run("wait 0.2");
        var game = Find<GameManager>();
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 24).Where(i => game.Levels[i].activeSelf));
        Assert.Equal(game.InstantiatePoint[4].position.x, game.Player.transform.position.x);
    }

    [Fact]
    public void FreeModeLoadsAtOnce()
    {
        var host = Menu();
        // Free mode has no loading bar: the menu is gone within the same command.
        host.Run("MainMenuScript.freemode");
        Assert.Null(Find<MainMenuScript>());
        Assert.NotNull(Find<bl_Movement_EHS>());
    }

    [Fact]
    public void StoreShowsTheNextItemByOwnership()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // Item 1 is owned after first start, so the store shows its price, name and power object
        // with Select instead of Buy.
        host.Run("MainMenuScript.Store");
        Assert.True(menu.store.activeSelf);
        Assert.False(menu.menupanel.activeSelf);
        host.Run("MainMenuScript.changeitem nextitem");
        Assert.True(menu.StoreItems[1].activeSelf);
        Assert.True(menu.ItemPower[1].activeSelf);
        Assert.False(menu.StoreItems[0].activeSelf);
        Assert.Equal(menu.ItemPrices[1].ToString(), menu.CurrentItemPrice.text);
        Assert.Equal(menu.GunNames[1], menu.GunNamesText.text);
        Assert.False(menu.BuyBtn.activeSelf);
        Assert.True(menu.SelectBtn.activeSelf);
    }

    [Fact]
    public void StoreButtonsGreyOutAtEitherEndAndBuyReturnsForASpentPack()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        host.Run("MainMenuScript.Store");
        // At item 0, Previous is disabled. Six nexts reach item 6, the last one, which disables
        // Next.
        Assert.False(menu.StorePreBtn.GetComponent<Button>().interactable);
        Assert.True(menu.StoreNextBtn.GetComponent<Button>().interactable);
        for (int i = 0; i < 6; i++)
        {
            host.Run("MainMenuScript.changeitem nextitem");
        }
        Assert.False(menu.StoreNextBtn.GetComponent<Button>().interactable);
        Assert.True(menu.StorePreBtn.GetComponent<Button>().interactable);
        Assert.False(menu.BuyBtn.activeSelf);
        // BoughtItem6 is the key the single health pack clears when used. Clearing it brings back
        // the Buy button within one frame.
        PlayerPrefs.SetInt("BoughtItem6", 0);
        host.Frame();
        Assert.True(menu.BuyBtn.activeSelf);
        // Stepping back from item 6 shows item 5 with its own name and hides item 6.
        host.Run("MainMenuScript.changeitem previousitem");
        Assert.True(menu.StoreItems[5].activeSelf);
        Assert.False(menu.StoreItems[6].activeSelf);
        Assert.Equal(menu.GunNames[5], menu.GunNamesText.text);
    }

    [Fact]
    public void BuyTakesThePriceOrShowsTheShortfall()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        host.Run("MainMenuScript.Store");
        host.Run("MainMenuScript.changeitem nextitem");
        // With exactly the price, Buy takes it all, leaving 0 coins and label "0", marks
        // BoughtItem1 owned and keeps jinbiPalne hidden. One coin short, nothing is taken and
        // jinbiPalne opens.
        PlayerPrefs.SetInt("BoughtItem1", 0);
        PlayerPrefs.SetInt("TotalCoins", menu.ItemPrices[1]);
        host.Run("MainMenuScript.Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("0", menu.TotalCoins.text);
        Assert.Equal(1, PlayerPrefs.GetInt("BoughtItem1"));
        Assert.False(menu.jinbiPalne.activeSelf);
        PlayerPrefs.SetInt("TotalCoins", menu.ItemPrices[1] - 1);
        host.Run("MainMenuScript.Buy");
        Assert.True(menu.jinbiPalne.activeSelf);
        Assert.Equal(menu.ItemPrices[1] - 1, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void CoinShopPanelOpensAndClosesOverTheItem()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // IAPMenu toggles the coin shop, hiding the current store item while open and showing it
        // again on close.
        host.Run("MainMenuScript.IAPMenu");
        Assert.True(menu.iapMenu.activeSelf);
        Assert.False(menu.StoreItems[0].activeSelf);
        host.Run("MainMenuScript.IAPMenu");
        Assert.False(menu.iapMenu.activeSelf);
        Assert.True(menu.StoreItems[0].activeSelf);
    }

    [Fact]
    public void SoundMutesAndUnmutes()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        var button = menu.soundbtn.GetComponent<Image>();
        // sounds flips AudioListener.volume between 0 and 1 and swaps the button sprite to match.
        host.Run("MainMenuScript.sounds");
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(menu.OffSound, button.sprite);
        host.Run("MainMenuScript.sounds");
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(menu.OnSound, button.sprite);
    }

    [Fact]
    public void QuitEndsAndRateOpensTheStorePage()
    {
        var host = Menu();
        // Rateus prints a store-page address built from Application.identifier, and quit sets the
        // host's Quit flag.
        Assert.Contains("market://details?id=" + Application.identifier, Output(host, "MainMenuScript.Rateus"));
        host.Run("MainMenuScript.quit");
        Assert.True(host.Quit);
    }

    [Fact]
    public void ResetClearsProgressAndTheNextMenuSeedsIt()
    {
        // reset deletes TotalCoins and firstStart. Returning to the menu through a level and
        // mainmenu reseeds first-start values, so UnlockMission goes from 4 back to 1.
        var host = Menu();
        PlayerPrefs.SetInt("UnlockMission", 4);
        PlayerPrefs.SetInt("TotalCoins", 70);
        host.Run("MainMenuScript.reset");
        Assert.False(PlayerPrefs.HasKey("TotalCoins"));
        Assert.False(PlayerPrefs.HasKey("firstStart"));
        host.Run("MainMenuScript.selectlevel 1");
        host.Run("wait 0.2");
        host.Run("GameManager.mainmenu");
        host.Run("wait 0.2");
        Assert.NotNull(Find<MainMenuScript>());
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockMission"));
        Assert.Equal(5, PlayerPrefs.GetInt("firstStart"));
    }

    [Fact]
    public void CoinGrantsAddUpAndShow()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // Starting from 5 coins, myrewardvideo followed by the tester call adds 21 in total to
        // reach 26. Both labels show 26 once TotalCoinsToShow has run.
        PlayerPrefs.SetInt("TotalCoins", 5);
        host.Run("MainMenuScript.myrewardvideo");
        host.Run("Admanager.tester");
        Assert.Equal(26, PlayerPrefs.GetInt("TotalCoins"));
        host.Run("MainMenuScript.TotalCoinsToShow");
        Assert.Equal("26", menu.TotalCoins.text);
        Assert.Equal("26", menu.mainMenuCoinsText.text);
    }

    [Fact]
    public void BannerShowsAtTheTopAndHides()
    {
        var host = Menu();
        // Banner state is checked only through console text: "shown at Top" on request and
        // "hidden" on hide.
        Assert.Contains("shown at Top", Output(host, "Admanager.RequestBanner"));
        Assert.Contains("hidden", Output(host, "Admanager.HideBanner"));
    }

    [Fact]
    public void InterstitialShowsWhenLoadedAndReloads()
    {
        var host = Menu();
        // A show that prints "interstitial" is followed by a call that prints nothing, and the
        // next call prints again. A show after waiting 5 s also prints.
        Assert.Contains("interstitial", Output(host, "Admanager.ShowInterstitialAd"));
        Assert.DoesNotContain("interstitial", Output(host, "Admanager.ShowInterstitialAd"));
        Assert.Contains("interstitial", Output(host, "Admanager.ShowInterstitialAd"));
        Assert.Contains("interstitial", Output(host, "wait 5", "Admanager.ShowInterstitialAd"));
    }

    [Fact]
    public void RewardedVideoGrantsTwentyCoinsAndLoadsTheNext()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        // Each rewarded ad grants 20 coins from a fresh 0, and the menu labels update without a
        // separate TotalCoinsToShow call. A second show reaches 40, so another video is ready at
        // once.
        host.Run("Admanager.ShowRewardedAd");
        Assert.Equal(20, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("20", menu.TotalCoins.text);
        Assert.Equal("20", menu.mainMenuCoinsText.text);
        host.Run("Admanager.ShowRewardedAd");
        Assert.Equal(40, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void AndroidCallReachesTheActivity()
    {
        var host = Menu();
        // The printed call carries the full Android activity path, not just the method name.
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.chaping()",
            Output(host, "MainMenuScript.Store"));
    }

    [Fact]
    public void SplashFadesInAndOutThenOpensTheMenu()
    {
        var host = new Host();
        // One frame in, the splash alpha is near 0. By 2 s it is fully 1. At 4.5 s it is partly
        // faded and no menu exists yet, and the menu appears one second later.
        host.Frame();
        var image = Find<splashscreen>().splashimage;
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0f, 0.1f);
        host.Run("wait 2");
        Assert.Equal(1f, image.canvasRenderer.GetAlpha(), 3);
        host.Run("wait 2.5");
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0.01f, 0.99f);
        Assert.Null(Find<MainMenuScript>());
        host.Run("wait 1");
        Assert.NotNull(Find<MainMenuScript>());
    }
}
