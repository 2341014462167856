using System;
using UnityEngine;
using Xunit;

// The self-promo banners, downloaded from the self-ads server at Start.
public class SelfAdsTests : SceneTest
{
    [Fact]
    public void TheGettersGiveTheDownloadedBannersOrTheSerializedFallbacks()
    {
        using (var server = new SelfAdsServer())
        {
            Environment.SetEnvironmentVariable("CITY2017_SELFADS_URL", server.SettingsUrl);
            Application.productName = "com.city2017.parkingpro";
            var scene = new OpeningScene();
            Player.Step();
            RunUntil(() => City2017SelfAds.GetBottomBannerSprite().texture.width == 300 && City2017SelfAds.GetCornerBannerSprite().texture.width == 200);

            // The catalogue's first two entries other than this game: bottom, then corner.
            Assert.Equal("City", City2017SelfAds.GetBottomBannerCodeName());
            Assert.Equal("TruckPro", City2017SelfAds.GetCornerBannerCodeName());
            Assert.Equal("market://details?id=City2017", City2017SelfAds.GetBottomBannerGameURL());
            Assert.Equal("market://details?id=com.city2017.truckpro", City2017SelfAds.GetCornerBannerGameURL());
            Assert.Equal(300, City2017SelfAds.GetBottomBannerSprite().texture.height);
            Assert.NotSame(Get(scene.selfAds, "staticBottomBannerSprite"), City2017SelfAds.GetBottomBannerSprite());
        }
    }

    [Fact]
    public void WithNothingListeningTheGettersGiveTheSerializedFallbacks()
    {
        var scene = new OpeningScene();
        Player.Step();
        RunUntil(() => log.Exists(l => l.StartsWith("DownloadSettings error")));

        Assert.Equal("Parking", City2017SelfAds.GetBottomBannerCodeName());
        Assert.Equal("market://details?id=com.city2017.parking", City2017SelfAds.GetBottomBannerGameURL());
        Assert.Equal("Truck", City2017SelfAds.GetCornerBannerCodeName());
        Assert.Equal("market://details?id=com.city2017.truck", City2017SelfAds.GetCornerBannerGameURL());
        Assert.Same(Get(scene.selfAds, "staticCornerBannerSprite"), City2017SelfAds.GetCornerBannerSprite());
    }
}
