using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShowTests
{
    [Fact]
    public void FightBannerGoesFiveSecondsAfterStart()
    {
        Engine.Reset();
        var banner = new GameObject("FightBanner");
        banner.AddComponent<FightDeative>().self = banner;
        for (int i = 0; i < 290; i++)
            Engine.Step(1 / 60f);
        Assert.True(banner.activeSelf);
        for (int i = 0; i < 20; i++)
            Engine.Step(1 / 60f);
        Assert.False(banner.activeSelf);
    }
}
