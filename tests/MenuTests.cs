using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void RewardedVideoGrantsTwentyCoinsAndLoadsTheNext()
    {
        var host = Menu();
        var menu = Find<MainMenuScript>();
        host.Run("Admanager.ShowRewardedAd");
        Assert.Equal(20, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("20", menu.TotalCoins.text);
        Assert.Equal("20", menu.mainMenuCoinsText.text);
        host.Run("Admanager.ShowRewardedAd");
        Assert.Equal(40, PlayerPrefs.GetInt("TotalCoins"));
    }
}
