using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void KillsAndHeadshotsReachTheHud()
    {
        var host = Level(1);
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
}
