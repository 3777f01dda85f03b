/*
 * Runs whole levels through the Play helpers. Each test opens the menu, and Level sets the given
 * PlayerPrefs keys before selecting a level and waiting for its scene. The test then sends text
 * commands to the Host and checks scene objects found by type, PlayerPrefs values and captured
 * console output. A scene load replaces the objects in it, so tests call Find again after next,
 * restart or mainmenu rather than reusing an earlier instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void LevelStartsAtItsSpawnPointWithItsLevelOnly()
    {
        // Level 3 maps to index 2 of both Levels and InstantiatePoint. Of the 24 level objects
        // only index 2 may be active, and the player must stand at spawn point 2. The counters
        // seeded to 4 and 2 are expected back at 0, so starting a level clears them.
        var host = Level(3, ("EnemiesCounter", 4), ("TotalHeadShots", 2));
        var game = Find<GameManager>();
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 24).Where(i => game.Levels[i].activeSelf));
        Assert.Equal(game.InstantiatePoint[2].position.x, game.Player.transform.position.x);
        Assert.Equal(0, PlayerPrefs.GetInt("EnemiesCounter"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalHeadShots"));
        Assert.False(game.pausepanel.activeSelf || game.completepanel.activeSelf || game.failedpanel.activeSelf);
        Assert.Equal("TotalCoinsText", game.TotalCoinsText.name);
        Assert.Equal(6, game.weaponIcons.Length);
        Assert.True(game.Splash.activeSelf);
        // The splash object starts active in the level and must be gone after one simulated
        // second.
        host.Run("wait 1");
        Assert.False(game.Splash.activeSelf);
    }

    [Fact]
    public void HudShowsCoinsHeadshotsLevelAndHealth()
    {
        var host = Level(3);
        var game = Find<GameManager>();
        PlayerPrefs.SetInt("TotalCoins", 30);
        PlayerPrefs.SetInt("TotalHeadShots", 2);
        // The PlayerPrefs values are set directly and the HUD is checked only after a host command
        // has run, so the labels must be refreshed from PlayerPrefs by then. 65 hit points show as
        // a 0.65 fill, compared to three decimals.
        host.Run("FPSPlayer.hitPoints = 65");
        Assert.Equal("30", game.TotalCoinsText.text);
        Assert.Equal("2", game.HeadShotsText.text);
        Assert.Equal("3", game.LevelNumberText.text);
        Assert.Equal(0.65f, game.HealthBar.fillAmount, 3);
    }

    [Fact]
    public void DeathShowsTheFailedPanelAndStopsTime()
    {
        var host = Level(1);
        // Output captures the console across both commands. mydiebool stays true for 0.2 s of
        // frames, yet exactly one line may contain the activity call, so death must trigger it
        // only once.
        string output = Output(host, "FPSPlayer.mydiebool = true", "wait 0.2");
        Assert.True(Find<GameManager>().failedpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Single(output.Split('\n'), line => line.Contains("currentActivity.chaping()"));
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNext()
    {
        var host = Level(1);
        // A fresh start seeds UnlockMission to 1, so level 1 is the highest unlocked. Completing
        // it raises UnlockMission to 2 and freezes time under the complete panel.
        string output = Output(host, "GameManager.MissionComplete");
        Assert.True(Find<GameManager>().completepanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("currentActivity.chaping()", output);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockMission"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        var host = Level(1);
        // Level 1 is below the highest unlocked level 3, so completing it must leave UnlockMission
        // at 3.
        PlayerPrefs.SetInt("UnlockMission", 3);
        host.Run("GameManager.MissionComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockMission"));
    }

    [Fact]
    public void PauseAndResume()
    {
        var host = Level(1);
        var game = Find<GameManager>();
        // Pause sets timeScale to 0 and resume restores exactly 1, each toggling the pause panel.
        host.Run("GameManager.pause");
        Assert.True(game.pausepanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        host.Run("GameManager.resume");
        Assert.False(game.pausepanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NextRestartAndMainMenuLoadWithTheBar()
    {
        var host = Level(2);
        host.Run("GameManager.MissionComplete");
        // From level 2, next shows the loading panel first and stores SelectedLevel 3. After 0.2 s
        // the new scene has Levels[2] active and timeScale back at 1, undoing the 0 set by
        // MissionComplete.
        host.Run("GameManager.next");
        Assert.True(Find<GameManager>().loadingpanel.activeSelf);
        host.Run("wait 0.2");
        var game = Find<GameManager>();
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.Levels[2].activeSelf);
        host.Run("GameManager.restart");
        host.Run("wait 0.2");
        // Restart reloads the scene, so a different GameManager is expected, while the stored
        // SelectedLevel still activates index 2.
        Assert.NotSame(game, Find<GameManager>());
        Assert.True(Find<GameManager>().Levels[2].activeSelf);
        host.Run("GameManager.mainmenu");
        Assert.True(Find<GameManager>().loadingpanel.activeSelf);
        host.Run("wait 0.2");
        Assert.NotNull(Find<MainMenuScript>());
        // After the main menu loads, no GameManager remains.
        Assert.Null(Find<GameManager>());
    }

    [Fact]
    public void WeaponIconsFollowTheWeaponAndCycleOnReload()
    {
        var host = Level(1);
        // weaponIndex 3 selects the sprite named Weapon3. The reload icon starts on
        // WeaponsIcon[0], and each SwitchWeapon steps it to 1, then 2, then wraps back to 0.
        host.Run("WeaponBehavior.weaponIndex = 3");
        host.Run("GameManager.WeaponIconSwitcher");
        Assert.Equal("Weapon3", Find<GameManager>().weaponIconImg.sprite.name);
        var reload = Find<MyReloadScript>();
        var icon = reload.icon.GetComponent<Image>();
        Assert.Same(reload.WeaponsIcon[0], icon.sprite);
        foreach (int i in new[] { 1, 2, 0 })
        {
            host.Run("MyReloadScript.SwitchWeapon");
            Assert.Same(reload.WeaponsIcon[i], icon.sprite);
        }
    }

    [Fact]
    public void OnlyOwnedWeaponsAreGiven()
    {
        // First start marks every item owned, so clearing only BoughtItem2 leaves the third of the
        // six weapons without haveWeapon.
        var host = Level(1, ("BoughtItem2", 0));
        var items = Find<BoughtItemHolder>().items;
        Assert.Equal(new[] { true, true, false, true, true, true }, items.Select(w => w.haveWeapon));
    }

    [Fact]
    public void HealthPacksHealOnceEach()
    {
        var host = Level(1);
        var player = Find<FPSPlayer>();
        var once = Find<HealthPackOnce>();
        // At 71 hit points the single pack does nothing, and at 70 it raises them to 100. Using it
        // clears BoughtItem6 and switches the icon to Packs[0], and a later use at 40 heals
        // nothing.
        host.Run("FPSPlayer.hitPoints = 71");
        host.Run("HealthPackOnce.GetHealth");
        Assert.Equal(71, player.hitPoints);
        host.Run("FPSPlayer.hitPoints = 70");
        host.Run("HealthPackOnce.GetHealth");
        Assert.Equal(100, player.hitPoints);
        Assert.Equal(0, PlayerPrefs.GetInt("BoughtItem6"));
        Assert.Same(once.Packs[0], once.Icon.GetComponent<Image>().sprite);
        host.Run("FPSPlayer.hitPoints = 40");
        host.Run("HealthPackOnce.GetHealth");
        Assert.Equal(40, player.hitPoints);
    }

    [Fact]
    public void TieredPacksHealInOrderEachOnce()
    {
        // Owning BoughtItem7 shows Packs[1]. From 30, four uses give 40, 60, 100 and 100: three
        // tiers heal in order (+10, +20, then 60 to 100), the fourth use has nothing left, and the
        // icon ends on Packs[0].
        var host = Level(1, ("BoughtItem7", 1));
        var player = Find<FPSPlayer>();
        var packs = Find<healthpack>();
        var icon = packs.Icon.GetComponent<Image>();
        Assert.Same(packs.Packs[1], icon.sprite);
        host.Run("FPSPlayer.hitPoints = 30");
        foreach (int hitPoints in new[] { 40, 60, 100, 100 })
        {
            host.Run("healthpack.GetHealth");
            Assert.Equal(hitPoints, player.hitPoints);
        }
        Assert.Same(packs.Packs[0], icon.sprite);
    }

    [Fact]
    public void TieredPacksSkipTiersNotOwned()
    {
        // With BoughtItem5 and BoughtItem6 cleared, the first use jumps from 30 to 70. That +40
        // matches the last tier of the ordered test, so tiers that are not owned are skipped
        // instead of blocking the rest.
        var host = Level(1, ("BoughtItem5", 0), ("BoughtItem6", 0), ("BoughtItem7", 1));
        host.Run("FPSPlayer.hitPoints = 30");
        host.Run("healthpack.GetHealth");
        Assert.Equal(70, Find<FPSPlayer>().hitPoints);
    }

    [Fact]
    public void HoldingUseOnTheMineCompletesTheMissionAndRewardsOnce()
    {
        // Inside the trigger, holding Use for one second fills the bar to 0.5–0.7. Releasing it
        // drains the bar without emptying it. Holding again for 1.5 s reaches exactly 1 and
        // completes the mission.
        var host = Level(1);
        var mine = Find<MineTrigger>();
        host.Run("enter MineTrigger");
        Assert.NotEqual("", mine.HoldUseButton.text);
        host.Run("press Use");
        host.Run("wait 1");
        float held = mine.MineFillImage.fillAmount;
        Assert.InRange(held, 0.5f, 0.7f);
        Assert.False(Find<GameManager>().completepanel.activeSelf);
        host.Run("release Use");
        Assert.InRange(mine.MineFillImage.fillAmount, 0.1f, held - 0.01f);
        string output = Output(host, "press Use", "wait 1", "wait 0.5");
        Assert.Equal(1, mine.MineFillImage.fillAmount);
        Assert.True(Find<GameManager>().completepanel.activeSelf);
        // The bar sits full for part of those frames, yet the activity call must appear once. The
        // reward of 50–99 coins becomes the whole TotalCoins, because the fresh game starts with
        // none.
        Assert.Single(output.Split('\n'), line => line.Contains("currentActivity.chaping()"));
        var rewards = Find<Rewards>();
        Assert.InRange(rewards.value, 50, 99);
        Assert.Equal(rewards.value, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(rewards.value.ToString(), rewards.rewardstxt.text);
        host.Run("leave MineTrigger");
        Assert.Equal("", mine.HoldUseButton.text);
    }

    [Fact]
    public void MineBarFillsOnlyInsideTheArea()
    {
        // Use is held before entering, so nothing fills outside the area. The enter/leave pair
        // allows one frame inside, which adds 0.6 × FrameLength, and 0.2 s more with Use still
        // held adds nothing.
        var host = Level(1);
        var mine = Find<MineTrigger>();
        host.Run("press Use");
        Assert.Equal(0, mine.MineFillImage.fillAmount);
        host.Run("enter MineTrigger");
        host.Run("leave MineTrigger");
        Assert.Equal(0.6f * Host.FrameLength, mine.MineFillImage.fillAmount, 3);
        host.Run("wait 0.2");
        Assert.Equal(0.6f * Host.FrameLength, mine.MineFillImage.fillAmount, 3);
        Assert.False(Find<GameManager>().completepanel.activeSelf);
    }

    [Fact]
    public void MissionTimerTicksEachSecond()
    {
        // The countdown starts at two minutes in "MM : SS" form. After one second it reads 01 : 59
        // while the mission clock reads 00 : 01. The headshot label must pick up a PlayerPrefs
        // change within one frame.
        var host = Level(1);
        var timer = Find<TimeCountDown>();
        Assert.Equal("02 : 00", timer.timerText.text);
        host.Run("wait 1");
        Assert.Equal("01 : 59", timer.timerText.text);
        Assert.Equal("00 : 01", timer.MissionTimetext.text);
        PlayerPrefs.SetInt("TotalHeadShots", 1);
        host.Frame();
        Assert.Equal("1", timer.headshots.text);
    }

    [Fact]
    public void CountdownSetsTheBombAtTheEnd()
    {
        var host = Level(1);
        var timer = Find<TimeCountDown>();
        Assert.False(timer.bomb.activeSelf);
        // Forcing the countdown to 1 lets one second bring it to 00 : 00, and reaching zero
        // activates the bomb.
        host.Run("TimeCountDown.currCountdownValue = 1");
        host.Run("wait 1");
        Assert.Equal("00 : 00", timer.timerText.text);
        Assert.True(timer.bomb.activeSelf);
    }

    [Fact]
    public void KillsAndHeadshotsReachTheHud()
    {
        var host = Level(1);
        // One zombiecounter call must show 1 on both the GameManager and TimeCountDown labels. The
        // Headshot object follows headshotbool both on and off.
        host.Run("ZombieCounter.zombiecounter");
        Assert.Equal("1", Find<GameManager>().enemytxt.text);
        Assert.Equal("1", Find<TimeCountDown>().totalkills.text);
        var counter = Find<ZombieCounter>();
        Assert.False(counter.Headshot.activeSelf);
        host.Run("ZombieCounter.headshotbool = true");
        Assert.True(counter.Headshot.activeSelf);
        host.Run("ZombieCounter.headshotbool = false");
        Assert.False(counter.Headshot.activeSelf);
    }

    [Fact]
    public void PlayerRigWalksJumpsLooksAndSpins()
    {
        // Free mode puts the player rig in at once. Vertical axis 1 for one second moves 4–7 units
        // along z with y kept at 0. A jump lifts y within the press and release frames, and two
        // seconds later y is back at exactly 0.
        var host = Menu();
        host.Run("MainMenuScript.freemode");
        var player = Find<bl_Movement_EHS>().transform;
        host.Run("axis Vertical 1");
        host.Run("wait 1");
        Assert.InRange(player.position.z, 4f, 7f);
        Assert.Equal(0, player.position.y);
        host.Run("press Jump");
        host.Run("release Jump");
        Assert.True(player.position.y > 0);
        host.Run("wait 2");
        Assert.Equal(0, player.position.y);
        host.Run("axis Mouse Y 10");
        host.Run("axis Mouse X 1");
        host.Run("wait 0.5");
        var look = Find<bl_MouseLook_EHS>().transform.localEulerAngles;
        // The Mouse Y input pitches the view to 300 degrees, which is −60 in Unity's 0–360 euler
        // range. The rotation object must have turned, and CountDown must have dropped below 60.
        Assert.Equal(300, look.x, 1);
        Assert.InRange(look.y, 100f, 300f);
        Assert.NotEqual(0, Find<rotation>().transform.localEulerAngles.y);
        Assert.True(Find<CountDown>().timer < 60);
    }
}
