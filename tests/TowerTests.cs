using System.Collections.Generic;
using System.Linq;
using JalveTia.Pool;
using UnityEngine;
using Xunit;

// Jobs 9 and 12: bricks and pillars; the treasure box and the coins.
public class TowerTests
{
    [Fact]
    public void BulletsStripColouredBricksPushBlackOnesAndClearedPillarsLeadToTheNextPillarAndTheBox()
    {
        Random.InitState(9); // level 1 makes black bricks by chance; a fixed draw keeps the run the same
        var p = StartRun(1);
        var cp = CubePool._instance;
        var run = RunIngLayer._instance;
        var info = ConfigManager.Instance.gameLvConfig.GetInfo(1);

        // A coloured brick: the hit effect at once, the brick's break effect in its colour and the
        // brick back in its pool, the progress bar one brick further.
        var brick = cp.cubeItemList.First(c => c.colorId != 0);
        int effects = HitPool._instance.hitItemList.Count;
        TestGame.Hit(brick.cubeObj0);
        Assert.StartsWith(HitPool._instance.hitPrefab.name, HitPool._instance.hitItemList.Last().name);
        GameBuilder.RunFrames(3);
        Assert.Equal(effects + 2, HitPool._instance.hitItemList.Count);
        var bomb = HitPool._instance.hitItemList.Last();
        Assert.StartsWith(HitPool._instance.cubeEffectsPrefab.name, bomb.name);
        Assert.Equal(cp.cubeColorList[brick.colorId], bomb.bombList[0].GetComponent<ParticleSystem>().startColor);
        Assert.Equal(Pool_Type.Idle, brick.state().InPool);
        Assert.False(brick.gameObject.activeSelf);
        int bricks = info.LvFloor[0] * info.ShapeId;
        Assert.Equal(bricks - 1, cp.colorWork.childCount);
        Assert.Equal(1f / bricks / info.LvNum, run.gamgeSliderInfo.imgSlider.fillAmount, 5);

        // A black brick is pushed and stays; the heiseBlood-th hit breaks it.
        var black = cp.cubeItemList.First(c => c.colorId == 0 && c.gameObject.activeSelf);
        var at = black.cubeObj0.transform.localPosition;
        TestGame.Hit(black.cubeObj0);
        GameBuilder.RunFrames(15);
        Assert.NotEqual(at.x, black.cubeObj0.transform.localPosition.x);
        Assert.Equal(Pool_Type.Work, black.state().InPool);
        for (int i = 1; i < AppData.Instance.heiseBlood; i++) TestGame.Hit(black.cubeObj0);
        Assert.Equal(Pool_Type.Idle, black.state().InPool);

        // The first pillar cleared: tip 1, the tower moved to the carrier point, the next pillar
        // built from the table with its top ten floors stripped.
        Clear(cp.colorWork.Cast<Transform>().Select(t => t.GetComponent<CubeItem>()).ToList());
        Assert.True(TestGame.RunUntil(() => cp.success, 5));
        Assert.Same(run.tipsSpriteList[1], run.tipsImg.sprite);
        Assert.Equal((p.cube.position.x, 0f, p.cube.position.z), (cp.transform.position.x, cp.transform.position.y, cp.transform.position.z));
        Assert.NotEqual(0f, cp.transform.position.z);
        Assert.Equal(1f / info.LvNum, run.gamgeSliderInfo.imgSlider.fillAmount, 5);
        Assert.True(TestGame.RunUntil(() => cp.zhuZhiIndex == 2 && p.shooting));
        Assert.Equal(info.LvFloor[1] * info.ShapeId, cp.colorWork.childCount);
        Assert.Equal(cp.changeNum - 10 * info.ShapeId, cp.changeNum2);

        // A cleared floor strips the floor below the stripped ones, once.
        int top = info.LvFloor[1] - 1, next = top - 10;
        Clear(cp.mCubeItemList[top].cubrItem.ToList());
        Assert.True(TestGame.RunUntil(() => cp.changeNum2 < cp.changeNum - 10 * info.ShapeId, 5));
        GameBuilder.RunFrames(30);
        Assert.Equal(cp.changeNum - 11 * info.ShapeId, cp.changeNum2);
        Assert.All(cp.mCubeItemList[next].cubrItem, c => Assert.NotEqual(LayerId.Hie, c.gameObject.layer));
        Assert.All(cp.mCubeItemList[next - 1].cubrItem, c => Assert.Equal(LayerId.Hie, c.gameObject.layer));

        // The level's last pillar cleared: the base sinks, then the box rises to its place and
        // shooting goes on.
        float baseY = cp.noShowDiZuo.localPosition.y, boxY = cp.boxObj.localPosition.y;
        Clear(cp.colorWork.Cast<Transform>().Select(t => t.GetComponent<CubeItem>()).ToList());
        Assert.True(TestGame.RunUntil(() => cp.moveEndBool, 5));
        Assert.True(cp.boxBool);
        Assert.False(cp.floorTextObj.gameObject.activeSelf);
        Assert.True(TestGame.RunUntil(() => cp.moveBox, 300));
        Assert.True(cp.noShowDiZuo.localPosition.y < baseY);
        Assert.True(TestGame.RunUntil(() => !cp.moveBox, 300));
        Assert.InRange(cp.boxObj.localPosition.y, baseY - 0.1f, baseY + 0.1f);
        Assert.True(cp.boxObj.localPosition.y > boxY);
        Assert.True(p.shooting);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void HitsOpenTheBoxForFiftyCoinsCoinsFlyToTheCounterAndTheRunsCoinsAreBanked()
    {
        int saved = 990;
        var p = StartRun(0, saved);
        var cp = CubePool._instance;
        var run = RunIngLayer._instance;
        run.coinPos.position = new Vector3(3, 4, 5); // the counter's place on screen

        // A broken brick sends two coins from where it was to the counter; one of them counts. A
        // second bullet in the same frame breaks and counts it no more.
        var first = cp.cubeItemList[0];
        var from = first.transform.position;
        int counted = cp.countNum;
        TestGame.Hit(first.cubeObj0);
        TestGame.Hit(first.cubeObj0);
        Assert.Equal(counted + 1, cp.countNum);
        Assert.True(TestGame.RunUntil(() => first.state().InPool == Pool_Type.Idle, 5));
        var coins = CoinPool._instance.coinList.ToList();
        Assert.Equal(2, coins.Count);
        Assert.All(coins, c => Assert.Equal(from, c.transform.position));
        StandIn.RunFrame();
        Assert.All(coins, c => Assert.Same(run.coinPos, c.transform.parent));
        StandIn.RunFrame();
        var on = coins[0].transform.position;
        StandIn.RunFrame();
        Assert.NotEqual(on, coins[0].transform.position);
        int bricks = cp.colorWork.childCount + 1;
        Clear(cp.colorWork.Cast<Transform>().Select(t => t.GetComponent<CubeItem>()).ToList());
        Assert.True(TestGame.RunUntil(() => CoinPool._instance.coinList.Count == 0, 200));
        Assert.All(coins, c => Assert.Equal(Pool_Type.Idle, c.state().InPool));
        Assert.All(coins, c => Assert.True((c.transform.position - run.coinPos.position).magnitude < 0.01f));
        GameBuilder.RunFrames(20);
        Assert.Equal(bricks, UIMgr.Instance.getCoinNum);
        Assert.Equal(bricks.ToString(), run.getCoinNum.text);

        // The box rises; each hit takes one blood and leaves a hit marker; at 0 it opens for 50.
        Assert.True(TestGame.RunUntil(() => cp.boxBool && !cp.moveEndBool && !cp.moveBox, 600));
        int blood = AppData.Instance.boxBlood;
        Assert.Equal(blood, cp.mBoxBlood);
        TestGame.Hit(cp.boxAnim.gameObject);
        Assert.Equal(blood - 1, cp.mBoxBlood);
        Assert.True(cp.boxRotation);
        for (int i = 1; i < blood; i++) TestGame.Hit(cp.boxAnim.gameObject);
        Assert.Equal(blood, BoxPool._instance.boxItemList.Count);
        Assert.False(cp.boxAnim.GetComponent<BoxCollider>().enabled);
        Assert.False(p.shooting);
        StandIn.RunFrame();
        Assert.Equal(bricks + 50, UIMgr.Instance.getCoinNum);
        Assert.Equal((bricks + 50).ToString(), run.getCoinNum.text);
        Assert.True(cp.jinBiTeXiao.activeSelf);

        // The level is won and the results bank the run's coins.
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null));
        int total = saved + bricks + 50;
        Assert.Equal(total, AppData.Instance.coinNum);
        Assert.Equal(total, UIMgr.Instance.coinNum);
        Assert.Equal($"{total / 1000}.{total % 1000 / 100}K", UIMgr.Instance._coinNumShow.text);
        Assert.Equal(1, AppData.Instance.lvId);

        // Coins still flying when the pool is switched off and on go back to it and fly no more.
        var pool = CoinPool._instance;
        pool.Create(from);
        GameBuilder.RunFrames(2);
        var flying = pool.coinList[0];
        pool.gameObject.SetActive(false);
        pool.gameObject.SetActive(true);
        var stopped = flying.transform.position;
        GameBuilder.RunFrames(70);
        Assert.Equal(stopped, flying.transform.position);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void ChangeCoinNumShowsThousandsOnlyAboveOneThousandAndKeepsAppDataInStep()
    {
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 999; });
        var ui = UIMgr.Instance;
        ui.ChangeCoinNum(1);
        Assert.Equal("1000", ui._coinNumShow.text);
        Assert.Equal("1000", ui._resultCoinNum.text);
        ui.ChangeCoinNum(1);
        Assert.Equal("1.0K", ui._coinNumShow.text);
        Assert.Equal("1.0K", ui._resultCoinNum.text);
        Assert.Equal(1001, AppData.Instance.coinNum);
        ui.ChangeCoinNum(-2);
        Assert.Equal("999", ui._coinNumShow.text);
        Assert.Equal(999, AppData.Instance.coinNum);
    }

    /// <summary>Starts a run of the level and waits until the player shoots at the first pillar.</summary>
    static Player StartRun(int lvId, int coins = 0)
    {
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.lvId = save.m_lvId = save.lvIdMax = lvId; save.coinNum = coins; });
        Assert.True(GameBuilder.Click("StartBtn"));
        Assert.True(TestGame.RunUntil(() => Player.Instance.shooting));
        return Player.Instance;
    }

    /// <summary>Shoots the bricks frame by frame until all are back in their pool.</summary>
    static void Clear(List<CubeItem> bricks)
    {
        Assert.True(TestGame.RunUntil(() =>
        {
            var left = bricks.Where(b => b.state().InPool == Pool_Type.Work).ToList();
            left.ForEach(b => TestGame.Hit(b.cubeObj0));
            return left.Count == 0;
        }, 60));
    }
}
