/*
 * Drives the whole game through GameBuilder clicks and StandIn frames to check the Fire tab's
 * upgrades, the results screen after a won or lost run, the finger tutorial on the first run of
 * level 0 and the upgrade tutorial on the first results. Each test starts from a fresh save set up
 * through TestGame.ToMainMenu and then reads the shared AppData.Instance, UIMgr.Instance and the
 * shown layers. Row and Price turn the upgrade table into the values the panel should show, and
 * ReopenFireTab rebuilds the panel after a test changes saved grades or coins. EndRun forces the
 * results without playing, while WinLevel0 shoots through level 0 as a player would.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7, 14 and 15: upgrades on the Fire tab, the results screen, and the two tutorials.
public class UpgradeResultTests
{
    /// <summary>The upgrade table's row for a grade (grades start at 1, rows at 0).</summary>
    static UpLvInfo Row(int grade) => ConfigManager.Instance.upLVConfig.GetInfo(grade - 1);

    /// <summary>A price as the panel writes it: in thousands with up to two decimals above 1000.</summary>
    static string Price(int coins) => coins > 1000 ? (coins / 1000f).ToString("0.##") + "K" : coins.ToString();

    /// <summary>
    /// Returns each object's activeSelf in order, so a row of stars can be compared with an
    /// expected array; with only the first two of three stars lit it gives {true, true, false}.
    /// </summary>
    static bool[] Active(System.Collections.Generic.IEnumerable<GameObject> objs) => objs.Select(o => o.activeSelf).ToArray();

    /// <summary>Back on the Fire tab, which builds the panel again from the saved grades and coins.</summary>
    static FireUI ReopenFireTab()
    {
        // The Task tab is opened first so that the Fire toggle click is a switch back to the Fire
        // tab and not a click on the tab already shown.
        Assert.True(GameBuilder.Click("TaskToggle"));
        Assert.True(GameBuilder.Click("FireToggle"));
        return TestGame.Shown<FireUI>();
    }

    /// <summary>
    /// A true flag means that upgrade is greyed out: its "no" marker is shown, its button is
    /// disabled and its upgrade animation is hidden; false means the reverse for all three.
    /// </summary>
    static void AssertGreyed(FireUI fire, bool power, bool rate)
    {
        Assert.Equal(power, fire.NoUp.activeSelf);
        Assert.Equal(!power, fire.powerUpBtn.enabled);
        Assert.Equal(!power, fire.upPowerAnima.activeSelf);
        Assert.Equal(rate, fire.NoRate.activeSelf);
        Assert.Equal(!rate, fire.rateUpBtn.enabled);
        Assert.Equal(!rate, fire.upRateAnima.activeSelf);
    }

    [Fact]
    public void UpgradesTakeTheTablesPriceShowTheNextOneAndGreyOutWhenCoinsRunShort()
    {
        // Coins are left at the fresh save's value, which the greyed checks below expect to be
        // short of both prices.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.fireGrade = 10; save.rateGrade = 11; });
        var fire = TestGame.Shown<FireUI>();
        // The panel shows the price of the current grade's row: grade 10 reads row index 9 through
        // Row.
        Assert.Equal(Price(Row(10).FirePrice), fire._fireNumT.text);
        Assert.Equal(Price(Row(11).RatePrice), fire._rateNumT.text);
        // RateNum counts from 1, while rateSprites counts from 0.
        Assert.Same(fire.rateSprites[Row(11).RateNum - 1], fire.rateLVimage.sprite);
        AssertGreyed(fire, true, true);
        // A click on a greyed button must not go through.
        Assert.False(GameBuilder.Click("PowerUpBtn"));
        Assert.False(GameBuilder.Click("RateUpBtn"));

        // Coins for exactly both upgrades: after the first, the coins left equal the second's price.
        UIMgr.Instance.ChangeCoinNum(Row(10).FirePrice + Row(11).RatePrice);
        // The panel is rebuilt here so that it greys its buttons from the new coin total.
        fire = ReopenFireTab();
        AssertGreyed(fire, false, false);
        Assert.True(GameBuilder.Click("PowerUpBtn"));
        Assert.Equal(11, AppData.Instance.fireGrade);
        Assert.Equal(Row(11).FireValue, AppData.Instance.fireValue);
        // Buying firepower at grade 10 costs that row's FirePrice, so what is left is exactly the
        // rate upgrade's price.
        Assert.Equal(Row(11).RatePrice, AppData.Instance.coinNum);
        Assert.Equal("LV 11", fire._fireGradeT.text);
        Assert.Equal(Price(Row(11).FirePrice), fire._fireNumT.text);
        // Together with the check three lines up, this holds only while grade 11's fire and rate
        // prices are equal in the table.
        Assert.Equal(Row(11).FirePrice, AppData.Instance.coinNum);
        // Coins equal to a price are enough for that upgrade, so neither button is greyed yet.
        AssertGreyed(fire, false, false);

        Assert.True(GameBuilder.Click("RateUpBtn"));
        Assert.Equal(12, AppData.Instance.rateGrade);
        Assert.Equal(0, AppData.Instance.coinNum);
        Assert.Equal("LV 12", fire._rateGradeT.text);
        Assert.Equal(Price(Row(12).RatePrice), fire._rateNumT.text);
        // Grade 12 must use a different rate sprite, or the sprite check below could pass without
        // the sprite having changed.
        Assert.NotEqual(Row(11).RateNum, Row(12).RateNum);
        Assert.Same(fire.rateSprites[Row(12).RateNum - 1], fire.rateLVimage.sprite);
        // With no coins left both upgrades grey out.
        AssertGreyed(fire, true, true);
        Assert.False(GameBuilder.Click("PowerUpBtn"));
        Assert.Equal(11, AppData.Instance.fireGrade);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void FirepowerStopsAtTheTablesRowCountAndFireRateAtGrade42()
    {
        // A million coins keep the price from ever blocking a click, and rate grade 41 is one
        // below its cap.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 1000000; save.rateGrade = 41; });
        int rows = ConfigManager.Instance.upLVConfig._upLvInfo.Count;
        // The fire grade is set after the save loads and before the tab is rebuilt, so the panel
        // reads it as one below the table's row count.
        AppData.Instance.fireGrade = rows - 1;
        var fire = ReopenFireTab();
        Assert.True(GameBuilder.Click("PowerUpBtn"));
        Assert.True(GameBuilder.Click("RateUpBtn"));
        // The coins are taken after both buys so the last check shows that the greyed clicks spend
        // nothing.
        int coins = AppData.Instance.coinNum;

        // Firepower stops at a grade equal to the row count, the grade whose row is the table's
        // last.
        Assert.Equal(rows, AppData.Instance.fireGrade);
        Assert.Equal(42, AppData.Instance.rateGrade);
        Assert.True(fire.maxFireShow.activeSelf);
        Assert.True(fire.maxRateShow.activeSelf);
        AssertGreyed(fire, true, true);
        Assert.False(GameBuilder.Click("PowerUpBtn"));
        Assert.False(GameBuilder.Click("RateUpBtn"));
        Assert.Equal(coins, AppData.Instance.coinNum);
    }

    /// <summary>A player bullet that is in flight hits the target's collider.</summary>
    static void Shoot(Collider target)
    {
        BulletItem bullet = null;
        // The lambda stores the newest active bullet in bullet as it tests; it waits at most 60
        // frames for one to be in flight.
        Assert.True(TestGame.RunUntil(() => (bullet = BulletPool._instance.bulletItemList.LastOrDefault(b => b.gameObject.activeInHierarchy)) != null, 60));
        bullet.SendMessage("OnTriggerEnter", target);
    }

    /// <summary>Wins level 0 as a player does: every brick shot, then the box, until the results show; returns the run's coins.</summary>
    static int WinLevel0()
    {
        var cubes = CubePool._instance;
        Assert.True(TestGame.RunUntil(() => Player.Instance.shooting));
        // Child 0 is shot again until it leaves colorWork, so a brick that needs several hits
        // takes several passes of this loop.
        while (cubes.colorWork.childCount > 0)
        {
            var brick = cubes.colorWork.GetChild(0);
            Shoot(brick.GetComponent<CubeItem>().cubeObj0.GetComponent<Collider>());
            Assert.True(TestGame.RunUntil(() => brick.parent != cubes.colorWork, 10));
        }
        // The box can be shot only once it has risen, its move has ended and the player is
        // shooting again.
        Assert.True(TestGame.RunUntil(() => cubes.boxBool && !cubes.moveEndBool && !cubes.moveBox && Player.Instance.shooting));
        var box = cubes.boxAnim.GetComponent<BoxCollider>();
        while (box.enabled) Shoot(box);
        int coins = 0;
        // The run's coin count is read on every frame before the results show, so the last value
        // seen before the results is returned.
        Assert.True(TestGame.RunUntil(() => { if (TestGame.Shown<ResultLayer>() != null) return true; coins = UIMgr.Instance.getCoinNum; return false; }));
        return coins;
    }

    /// <summary>Ends the run as the game does at its end: the run's coins and progress are set, then the results show.</summary>
    static ResultLayer EndRun(float progress, int coins = 0)
    {
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<RunIngLayer>() != null, 300));
        // The run's coins and progress are written straight to UIMgr before the results layer is
        // shown, in place of a played run.
        UIMgr.Instance.getCoinNum = coins;
        UIMgr.Instance.sliderValue = progress;
        UIMgr.Instance.ShowLayer(Enums.LayerId.ResultLayer);
        return TestGame.Shown<ResultLayer>();
    }

    [Fact]
    public void WinningLevel0ShowsThreeStarsTheRunsCoinsTheStripMovedOnAndNextStartsLevel1()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        Assert.True(GameBuilder.Click("StartBtn"));
        int earned = WinLevel0();
        var result = TestGame.Shown<ResultLayer>();
        // The stars light over several frames, so the test waits for the third.
        Assert.True(TestGame.RunUntil(() => result.stars[2].activeSelf, 200));
        Assert.Equal(new[] { true, true, true }, Active(result.sliderStars));
        Assert.True(result.scusses.activeSelf);
        Assert.False(result.failed.activeSelf);
        Assert.False(result.RestartBtn.gameObject.activeSelf);
        Assert.True(earned > 0);
        // The three digit texts together spell the coins padded to three places; 57 coins read
        // "0", "5", "7".
        Assert.Equal(earned.ToString("000"), result.num_baiwei.text + result.num_shiwei.text + result.num_gewei.text);
        Assert.Equal(earned, AppData.Instance.coinNum);
        // Winning level 0 raises the highest level reached to 1.
        Assert.Equal(1, AppData.Instance.lvIdMax);
        Assert.Equal(Enumerable.Range(0, result.Lv_T.Count).Select(l => l.ToString()), result.Lv_T.Select(t => t.text));
        // After a win the level strip has slid left.
        Assert.True(result._Lv_pos.localPosition.x < 0);
        Assert.Equal(Vector3.one, result.Lv_shows[2].transform.localScale);
        // The log must hold no report of a throwing callback, which the Exceptions check would not
        // catch.
        Assert.DoesNotContain("a callback threw", TestGame.Log.ToString());

        Assert.True(GameBuilder.Click("NextPassBtn"));
        Assert.Null(TestGame.Shown<ResultLayer>());
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<RunIngLayer>() != null, 120));
        Assert.Equal(1, AppData.Instance.lvId);
        Assert.Equal(ConfigManager.Instance.gameLvConfig.GetInfo(1).ShapeId, CubePool._instance.shapeId);
        // The run screen shows the level id plus one, so id 1 reads "2".
        Assert.Equal("2", RunIngLayer._instance.gamgeSliderInfo.nowLv.text);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void StarsLightAtThreeTenthsAndHalfOfTheProgressAndTheRunsCoinsShowAsThreeDigits()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        Assert.True(GameBuilder.Click("StartBtn"));
        var progresses = new[] { 0f, 0.29f, 0.3f, 0.49f, 0.5f, 0.99f };
        for (int i = 0; i < progresses.Length; i++)
        {
            // The coins run 7, 156, 305, 454, 603 and 752, so every value fills all three digits.
            int coins = 7 + 149 * i;
            var result = EndRun(progresses[i], coins);
            GameBuilder.RunFrames(120);
            // The thresholds are inclusive: 0.29 lights no star, 0.3 lights the first, 0.5 the
            // second; the third never lights on a loss.
            var stars = new[] { progresses[i] >= 0.3f, progresses[i] >= 0.5f, false };
            Assert.Equal(stars, Active(result.stars));
            Assert.Equal(stars, Active(result.sliderStars));
            Assert.Equal(coins.ToString("000"), result.num_baiwei.text + result.num_shiwei.text + result.num_gewei.text);
            Assert.True(result.failed.activeSelf);
            Assert.False(result.scusses.activeSelf);
            Assert.False(result.NextPassBtn.gameObject.activeSelf);
            // The tip reflects whether the saved coins cover the price of the current fire grade's
            // row.
            bool short_ = AppData.Instance.coinNum < Row(AppData.Instance.fireGrade).FirePrice;
            Assert.Equal(short_, result.NoCoinTip.activeSelf);
            Assert.Equal(!short_, result.HaveCoinTip.activeSelf);
            Assert.True(GameBuilder.Click("RestartBtn"));
        }
    }

    [Fact]
    public void TheLevelStripCountsFromTheLevelPlayedAndMarksEveryFifthAsBoss()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        Assert.True(GameBuilder.Click("StartBtn"));
        // Each of levels 0 to 9 is lost once and then won once on the same run.
        for (int lv = 0; lv < 10; lv++)
        {
            foreach (bool won in new[] { false, true })
            {
                // After a win the run has already moved every level id on by one.
                int id = won ? lv + 1 : lv;
                Assert.True(TestGame.RunUntil(() => TestGame.Shown<RunIngLayer>() != null, 300));
                // All three level ids are forced to the same value so the strip reads only from
                // it.
                AppData.Instance.lvIdMax = AppData.Instance.lvId = AppData.Instance.m_lvId = id;
                var result = EndRun(won ? 1f : 0.4f);
                GameBuilder.RunFrames(30);
                var labels = result.Lv_T.Select(t => int.Parse(t.text)).ToArray();
                // The labels count up from the level played; for lv 3 they read 3, 4, 5 and on.
                Assert.Equal(Enumerable.Range(lv, labels.Length), labels);
                // A slot is a boss slot when its label is a positive multiple of 5; label 0 is
                // not.
                Assert.Equal(labels.Select(l => l > 0 && l % 5 == 0), Active(result.Lv_boss));
                // The slot before the level played is hidden when there is no earlier level to show.
                bool first = won ? id != 1 : id > 1;
                Assert.Equal(first, result.Lv_shows[0].activeSelf);
                Assert.Equal(first, result.image_1.activeSelf);
                // The highlight sits on the level played, or on the next one after sliding a slot on a win.
                int centre = won ? 2 : 1;
                Assert.Equal(won, result._Lv_pos.localPosition.x < 0);
                // The highlighted slot is drawn at full scale and the other three at 0.8.
                Assert.Equal(Enumerable.Range(0, 4).Select(i => i == centre ? 1f : 0.8f), result.Lv_shows.Select(s => s.transform.localScale.x));
                Assert.True(GameBuilder.Click(won ? "NextPassBtn" : "RestartBtn"));
            }
        }
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void BackReturnsToTheMenuAndRestartReplaysTheLevelSteppingBackAfterAWin()
    {
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.lvIdMax = save.lvId = save.m_lvId = 2; });
        var levels = ConfigManager.Instance.gameLvConfig;
        Assert.True(GameBuilder.Click("StartBtn"));
        EndRun(0.4f);
        Assert.True(GameBuilder.Click("BackMainBtn"));
        Assert.Null(TestGame.Shown<ResultLayer>());
        var main = TestGame.Shown<MainLayer>();
        Assert.NotNull(main);
        Assert.True(UIMgr.Instance.diamondInfo.activeSelf);
        // The menu's first level label reads "2" for these saved ids, while the run screen reads
        // "3" below.
        Assert.Equal("2", main.Lv_Show[0].text);

        Assert.True(GameBuilder.Click("StartBtn"));
        EndRun(0.4f);
        Assert.True(GameBuilder.Click("RestartBtn"));
        Assert.Null(TestGame.Shown<ResultLayer>());
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<RunIngLayer>() != null, 120));
        Assert.Equal(2, AppData.Instance.lvId);
        Assert.Equal(levels.GetInfo(2).ShapeId, CubePool._instance.shapeId);
        Assert.Equal("3", RunIngLayer._instance.gamgeSliderInfo.nowLv.text);

        // A win moves every level id on; Restart then replays the level just won.
        Assert.True(TestGame.RunUntil(() => Player.Instance.startGame));
        // SuccessGame is called directly to win the level without shooting it down.
        CubePool._instance.SuccessGame();
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null));
        Assert.Equal(3, AppData.Instance.lvIdMax);
        Assert.True(GameBuilder.Click("RestartBtn"));
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<RunIngLayer>() != null, 120));
        Assert.Equal(3, AppData.Instance.lvIdMax);
        // Restart after a win steps lvId and m_lvId back to the level just played, while lvIdMax
        // keeps the win.
        Assert.Equal(2, AppData.Instance.lvId);
        Assert.Equal(2, AppData.Instance.m_lvId);
        Assert.Equal(levels.GetInfo(2).ShapeId, CubePool._instance.shapeId);
        Assert.Equal("3", RunIngLayer._instance.gamgeSliderInfo.nowLv.text);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void TheFirstRunOfLevel0ShowsTheFingerAndItsDotsUntil2sAfterTheFirstMove()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        Assert.True(GameBuilder.Click("StartBtn"));
        var run = RunIngLayer._instance;
        // The finger shows on the first run of level 0 from a fresh save.
        Assert.True(TestGame.RunUntil(() => run.TeachObj.activeSelf));
        Assert.True(run.teachTip.activeSelf);

        // Two laps of 3 s: each passes every point of the path; a dot drops every 10 frames where
        // the finger is and stays there.
        int lap = (int)Math.Round(3f / StandIn.FrameTime);
        // For each lap and each path point, the nearest the finger came to that point; every one
        // must end within 10 units.
        var closest = new float[2, run.pos.Length];
        for (int l = 0; l < 2; l++) for (int i = 0; i < run.pos.Length; i++) closest[l, i] = float.MaxValue;
        UIItem last = null;
        Vector3 lastAt = default;
        int lastFrame = -1, drops = 0;
        for (int f = 0; f < 2 * lap; f++)
        {
            // The finger's position is taken before the frame because the new dot is placed where
            // the finger was.
            var finger = run.teachT.position;
            int made = UIPool._instance.teachUIList.Count;
            StandIn.RunFrame();
            for (int i = 0; i < run.pos.Length; i++)
                closest[f / lap, i] = Math.Min(closest[f / lap, i], Vector3.Distance(run.teachT.localPosition, run.pos[i].localPosition));
            // Frames that drop no dot are skipped.
            if (UIPool._instance.teachUIList.Count == made) continue;
            var dot = UIPool._instance.teachUIList[made];
            Assert.Same(run.dian_Pos, dot.transform.parent);
            Assert.True(Vector3.Distance(finger, dot.transform.position) < 0.01f);
            if (last != null)
            {
                // Dots fall exactly 10 frames apart, and the previous dot has not moved.
                Assert.Equal(10, f - lastFrame);
                Assert.Equal(lastAt, last.transform.position);
            }
            (last, lastAt, lastFrame) = (dot, dot.transform.position, f);
            drops++;
        }
        // The count uses integer division of both laps' frames by 10.
        Assert.Equal(2 * lap / 10, drops);
        Assert.All(closest.Cast<float>(), d => Assert.InRange(d, 0f, 10f));

        // A touch moved 20 units along x counts as the player's first move.
        Input.SetTouch(TouchPhase.Moved, new Vector2(20, 0));
        StandIn.RunFrame();
        Assert.True(run.isMove);
        int frames = 0;
        // The loop stops after 200 frames so a finger that never hides cannot hang the test.
        while (run.TeachObj.activeSelf && frames < 200)
        {
            Assert.True(run.teachTip.activeSelf);
            StandIn.RunFrame();
            frames++;
        }
        // The finger hides about 2 seconds after the first move, within two frames either way.
        Assert.InRange(frames * StandIn.FrameTime, 2f - 2 * StandIn.FrameTime, 2f + 2 * StandIn.FrameTime);
        Assert.False(run.teachTip.activeSelf);
        Assert.Equal(0, run.dian_Pos.childCount);
        var stopped = run.teachT.localPosition;
        GameBuilder.RunFrames(60);
        Assert.Equal(stopped, run.teachT.localPosition);
        Assert.Equal(0, run.dian_Pos.childCount);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void TheFingerShowsNeitherOnALaterRunOfLevel0NorOnAnotherLevel()
    {
        // Level 0 with a run already recorded in isFirstT, then level 1 on a fresh count; neither
        // may show the finger.
        foreach (var (level, runs) in new[] { (0, 1), (1, 0) })
        {
            TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.lvIdMax = save.lvId = save.m_lvId = level; save.isFirstT = runs; });
            Assert.True(GameBuilder.Click("StartBtn"));
            var run = RunIngLayer._instance;
            Assert.True(TestGame.RunUntil(() => Player.Instance.startGame));
            GameBuilder.RunFrames(30);
            Assert.False(run.TeachObj.activeSelf);
            Assert.False(run.teachTip.activeSelf);
            Assert.Empty(UIPool._instance.teachUIList);
        }
    }

    [Fact]
    public void TheFirstResultTeachesTheUpgradeAndCloseTeachBtnBuysFirepower()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        // The run's coins are set to exactly the current grade's price, so the upgrade empties the
        // coins.
        int price = Row(AppData.Instance.fireGrade).FirePrice;
        Assert.True(GameBuilder.Click("StartBtn"));
        var result = EndRun(0.4f, price);
        Assert.True(result.upTeachUI.activeSelf);
        Assert.True(GameBuilder.Click("CloseTeachBtn"));
        Assert.False(result.upTeachUI.activeSelf);
        // One click raises firepower by one grade, from the fresh save's grade to 2, taking the
        // new row's value.
        Assert.Equal(2, AppData.Instance.fireGrade);
        Assert.Equal(Row(2).FireValue, AppData.Instance.fireValue);
        Assert.Equal(0, AppData.Instance.coinNum);

        Assert.True(GameBuilder.Click("RestartBtn"));
        // The upgrade tutorial shows only on the first results.
        Assert.False(EndRun(0.4f).upTeachUI.activeSelf);
        Assert.Empty(TestGame.Exceptions());
    }
}
