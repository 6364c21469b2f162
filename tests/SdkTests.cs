using System;
using System.Linq;
using SDK;
using UnityEngine;
using Xunit;

// Job 17: the native SDK bridge. The device's SDK class records each call; its results come back
// as messages to SDKTool's Callback… methods, delivered here as the native side would.
public class SdkTests
{
    const string Device = "com.cloud.sdk.controls.SDKController";

    [Fact]
    public void StartBoxAndResultsReachTheDeviceWithTheirStatisticsAndVibration()
    {
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 77; save.fireGrade = 3; save.rateGrade = 2; });
        Assert.Empty(AndroidJavaObject.Calls);
        Assert.True(GameBuilder.Click("StartBtn"));
        Assert.True(TestGame.RunUntil(() => AndroidJavaObject.Calls.Count > 0, 600));
        Assert.Equal(Statistics(1, 0, 77), Last());

        // Bullets clear the tower, the box rises and its hits open it, as in a run.
        var pool = CubePool._instance;
        while (pool.colorWork.childCount > 0)
            Shoot(() => pool.colorWork.childCount > 0 ? pool.colorWork.GetChild(0).GetComponent<CubeItem>().cubeObj0.GetComponent<BoxCollider>() : null);
        Assert.True(TestGame.RunUntil(() => pool.boxBool && !pool.moveBox && Player.Instance.shooting));
        for (int i = 0; i < AppData.Instance.boxBlood; i++)
            Shoot(() => pool.boxAnim.GetComponent<BoxCollider>());
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null));

        // The results' statistics read the level and coins when sent: after the win, and after the
        // round's coins are added for the second.
        var data = AppData.Instance;
        Assert.NotEqual(77, data.coinNum);
        Assert.All(AndroidJavaObject.Calls, c => Assert.Equal(Device, c.className));
        Assert.Equal(new[] { Statistics(1, 0, 77), "getVibrations(100, true)", Statistics(0, data.lvId, 77), Statistics(4, data.lvId, data.coinNum) },
            AndroidJavaObject.Calls.Select(Show));
        Assert.Empty(TestGame.Exceptions());
    }

    static string Statistics(int id, int level, int coins) => $"firebaseStatistics({id}, \"{level}\", \"3\", \"2\", \"{coins}\")";

    /// <summary>The next live player bullet enters the target's collider, as physics would report it.</summary>
    static void Shoot(Func<Collider> target)
    {
        BulletItem bullet = null;
        Assert.True(TestGame.RunUntil(() => (bullet = BulletPool._instance.bulletItemList.LastOrDefault(b => b.gameObject.activeInHierarchy)) != null, 600));
        if (target() is Collider hit) bullet.SendMessage("OnTriggerEnter", hit);
    }

    [Fact]
    public void AdAndPayCallbacksRunOnceOnTrueAndAreDroppedOnFalse()
    {
        TestGame.Start();
        var sdk = SDKTool._instan;
        int ads = 0, paid = 0;

        sdk.ShowAd("video", () => ads++);
        Assert.Equal("showAd(\"video\")", Last());
        sdk.SendMessage("CallbackAd", "maybe");
        Assert.Equal(0, ads);
        Assert.NotNull(sdk.adCallback);
        sdk.SendMessage("CallbackAd", "true");
        sdk.SendMessage("CallbackAd", "true");
        Assert.Equal(1, ads);
        Assert.Null(sdk.adCallback);

        sdk.ShowAd("video", "7", () => ads += 10);
        Assert.Equal("showAd(\"video\", \"7\")", Last());
        sdk.SendMessage("CallbackAd", "false");
        Assert.Null(sdk.adCallback);
        sdk.SendMessage("CallbackAd", "true");
        Assert.Equal(1, ads);

        sdk.Pay("gold", 3, () => paid++);
        Assert.Equal("pay(\"gold\", 3)", Last());
        sdk.SendMessage("CallbackPay", "true");
        Assert.Equal(1, paid);
        Assert.Null(sdk.payCallback);
        int calls = AndroidJavaObject.Calls.Count;
        sdk.Pay("gold", 4);
        Assert.Equal(calls, AndroidJavaObject.Calls.Count);
        Assert.Null(sdk.payCallback);

        sdk.JumpShop("2");
        Assert.Equal("jumpShop(\"2\")", Last());
        Assert.Empty(TestGame.Exceptions());
    }

    /// <summary>The device's newest call as method("text", number, ...), strings quoted.</summary>
    static string Last() => Show(AndroidJavaObject.Calls[^1]);

    static string Show((string className, string method, object[] args) call) =>
        call.method + "(" + string.Join(", ", call.args.Select(a => a is string s ? "\"" + s + "\"" : a is bool b ? (b ? "true" : "false") : a.ToString())) + ")";

    [Fact]
    public void IosStringCallbacksSetTheFlagsOnTrueAndFalseOnly()
    {
        TestGame.Start();
        var sdk = SDKTool._instan;
        var ios = IosSDKControll.Ins;
        foreach (var (report, flag) in new (Action<string>, Func<bool>)[]
        {
            (ios.IsBanner, () => sdk.isBanner), (ios.IsInterstitial, () => sdk.isInterstitial), (ios.IsVideo, () => sdk.isVideo),
            (ios.IsScreenVide, () => sdk.isScreenVide), (ios.IsFPS, () => sdk.isFPS), (ios.IsNetwork, () => sdk.isNetwork),
        })
        {
            report("true");
            Assert.True(flag());
            report("1");
            Assert.True(flag());
            report("false");
            Assert.False(flag());
            report("True");
            Assert.False(flag());
        }

        // On Android the flag is asked of the device each time: its answer replaces the cached one.
        ios.IsVideo("true");
        Assert.False(sdk.IsVideo());
        Assert.Equal("isVideo()", Last());
        Assert.False(sdk.isVideo);

        // The native side's message with an argument reaches the overload that takes it: no device call.
        int calls = AndroidJavaObject.Calls.Count;
        sdk.SendMessage("IsNetwork", "true");
        Assert.Equal(calls, AndroidJavaObject.Calls.Count);
        Assert.Contains("IsNetwork----> str：true", TestGame.Log.ToString());
        Assert.Empty(TestGame.Exceptions());
    }
}
