/*
 * Drives whole runs of the game one frame at a time and checks what each stage leaves behind: the
 * tower built from the level row, takeoff, climb and countdown, the bullet volleys, steering, and
 * the death, revive and results paths. Each test first resets the game through TestGame with a
 * lambda that edits the save, then takes the singletons it watches and clicks buttons by name
 * through GameBuilder. Time is counted in frames, with a second taken as 60 of them, and private
 * fields are read by reflection where no public member shows the value. Every test checks at its
 * end that no exception was logged.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 8 and 13: a run from StartBtn (takeoff, tower, climb, countdown, volleys, steering) and death
// (the revive offer, AgainBtn, invincibility, or the countdown to the results).
public class RunTests
{
    [Fact]
    public void StartTakesOffBuildsTheRowsTowerClimbsCountsDownFiresAndSteers()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        var p = Player.Instance;
        var cubes = CubePool._instance;
        // The row is read before StartBtn for the level the save holds, so the brick counts below
        // can be checked against it right after the click.
        var row = ConfigManager.Instance.gameLvConfig.GetInfo(AppData.Instance.lvId);
        Assert.True(GameBuilder.Click("StartBtn"));
        Assert.NotNull(TestGame.Shown<RunIngLayer>());
        Assert.Null(TestGame.Shown<MainLayer>());

        // Level 0: shape 10, whose top floor keeps only every other brick; HeiSei 0 makes no black ones.
        Assert.Equal(10, row.ShapeId);
        Assert.Equal(row.LvFloor[0], cubes.mCubeItemList.Count);
        // With shape 10 every floor holds ten coloured bricks and the top one five fewer: for
        // example LvFloor[0] of 5 gives 5 * 10 - 10 / 2 = 45 bricks under colorWork.
        Assert.Equal(row.LvFloor[0] * row.ShapeId - row.ShapeId / 2, cubes.colorWork.childCount);
        Assert.Equal(0, row.HeiSei);
        Assert.DoesNotContain(cubes.cubeItemList, c => c.colorId == 0);

        // Takeoff is over when moveBool falls; 600 frames is only a cap, and RunUntil returns
        // false if the condition never holds within it.
        Assert.True(TestGame.RunUntil(() => !p.moveBool, 600));
        // endPoint is private, so it is read by reflection; only x and z are compared because the
        // height is still to be climbed and is checked against cubes.des below.
        var end = (Vector3)typeof(Player).GetField("endPoint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p);
        Assert.Equal((end.x, end.z), (p.transform.localPosition.x, p.transform.localPosition.z));
        Assert.False(p.hangMu.startHuangMu.gameObject.activeSelf);

        Assert.True(TestGame.RunUntil(() => p.shooting, 300));
        var bullets = BulletPool._instance.bulletItemList;
        // The first volley must come within one bulletTime of shooting starting, so bulletTime is
        // counted in frames here.
        Assert.True(TestGame.RunUntil(() => bullets.Count > 0, (int)p.bulletTime));
        Assert.Equal(UserData.Instance._upLvInfo2.RateNum, bullets.Count);
        Assert.EndsWith("_0", bullets[0].name); // one of the fifty made up front
        GameBuilder.RunFrames((int)p.bulletTime);
        // Another bulletTime frames adds a second volley of the same size while the list still
        // holds the first, so it is twice RateNum long.
        Assert.Equal(2 * UserData.Instance._upLvInfo2.RateNum, bullets.Count);
        // Exact float equality: the climb must end on des itself, not merely near it.
        Assert.True(TestGame.RunUntil(() => p.transform.localPosition.y == cubes.des, 60));

        // After the countdown's first step, 59 more frames keep the number and the 60th drops it,
        // so each number lasts 60 frames.
        Assert.True(TestGame.RunUntil(() => p.countDownText.text == (p.countDownNum - 1).ToString(), 60));
        GameBuilder.RunFrames(59);
        Assert.Equal((p.countDownNum - 1).ToString(), p.countDownText.text);
        StandIn.RunFrame();
        Assert.Equal((p.countDownNum - 2).ToString(), p.countDownText.text);

        var plane = p.playerObj.transform;
        float x = plane.localPosition.x;
        Drag(10);
        // The move is deltaTime * dx * _speed * 100; with dx 10 the plane shifts by deltaTime *
        // 1000 * _speed, compared to four decimal places.
        Assert.Equal(x + Time.deltaTime * 10 * p._speed * 100, plane.localPosition.x, 4);
        // Twenty drags of 100 go far past either edge, so the position must be clamped to exactly
        // -border, then to border.
        for (int i = 0; i < 20; i++) Drag(-100);
        Assert.Equal(-p.border, plane.localPosition.x);
        for (int i = 0; i < 20; i++) Drag(100);
        Assert.Equal(p.border, plane.localPosition.x);
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void TowersOfTheOtherShapesFollowTheirRowsAndHeiSeiMakesBlackBricks()
    {
        TestGame.Start();
        var rows = ConfigManager.Instance.gameLvConfig._gameLvInfo.ToList();
        foreach (var shape in new[] { 8, 6 })
        {
            // Seeding by the shape makes the random black bricks the same on each run of the test.
            UnityEngine.Random.InitState(shape);
            var row = rows.First(r => r.ShapeId == shape && r.HeiSei > 0);
            // All three level fields are set to the row's ID so the main menu builds that level's
            // tower before any click.
            TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.lvId = save.lvIdMax = save.m_lvId = row.ID; });
            var cubes = CubePool._instance;
            Assert.Equal(row.LvFloor[0], cubes.mCubeItemList.Count);
            // Shapes 8 and 6 keep full top floors, unlike shape 10 in the run test.
            Assert.Equal(row.LvFloor[0] * shape, cubes.colorWork.childCount);
            int black = cubes.cubeItemList.Count(c => c.colorId == 0);
            // The upper bound is HeiSei * 3 percent of all bricks with integer division: 200
            // bricks with HeiSei 2 allow at most 12 black ones.
            Assert.InRange(black, 1, cubes.cubeItemList.Count * row.HeiSei * 3 / 100);
            // Black bricks never count toward clearing their floor.
            Assert.Equal(cubes.cubeItemList.Count - black, cubes.mCubeItemList.Sum(f => f.cubrItem.Count));
            Assert.Empty(TestGame.Exceptions());
        }
    }

    [Fact]
    public void EachRateRowsRateNumFiresThatManyBulletsAtTheirOwnAngles()
    {
        TestGame.Start();
        var rows = ConfigManager.Instance.upLVConfig._upLvInfo.ToList();
        // Grade 1 (RateNum 1) is the run test's; here the first grade of every other RateNum.
        foreach (var row in rows.GroupBy(r => r.RateNum).Select(g => g.First()).Skip(1))
        {
            // The save's rateGrade is the row's ID plus one, the offset the test takes between
            // grade and row.
            TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.rateGrade = row.ID + 1; });
            Assert.True(GameBuilder.Click("StartBtn"));
            var bullets = BulletPool._instance.bulletItemList;
            Assert.True(TestGame.RunUntil(() => bullets.Count > 0, 600));
            Assert.Equal(row.RateNum, bullets.Count);
            // Angles are compared in tenths of a degree, so RateNum distinct values mean no two
            // bullets of the volley share a direction at that precision.
            Assert.Equal(row.RateNum, bullets.Select(b => MathF.Round(b.model.localRotation.eulerAngles.z * 10)).Distinct().Count());
            Assert.Empty(TestGame.Exceptions());
        }
    }

    [Fact]
    public void DieOffersAReviveAndAgainBtnTakes120CoinsAndShieldsForInvincibleTime()
    {
        // 500 coins is more than the 120 a revive costs, so the offer can be taken.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 500; });
        Assert.True(GameBuilder.Click("StartBtn"));
        var p = Player.Instance;
        var run = RunIngLayer._instance;
        var collider = p.playerObj.GetComponent<BoxCollider>();
        Assert.True(TestGame.RunUntil(() => p.shooting, 600));

        // Die is called directly rather than through a collision; it stops shooting and turns off
        // the plane's collider at once.
        PlayerTrigger.Instance.Die();
        Assert.True(p.isDeath);
        Assert.False(p.shooting);
        Assert.False(collider.enabled);
        Assert.True(run.againBtn.activeInHierarchy);
        Assert.True(GameBuilder.Click("AgainBtn"));
        Assert.Equal(500 - 120, AppData.Instance.coinNum);
        Assert.False(run.againBtn.activeSelf);
        Assert.False(p.isDeath);
        Assert.True(p.shooting && p.startGame);
        Assert.True(PlayerTrigger.Instance.zhaozi.activeSelf);
        // invincibleTime is in seconds; the collider stays off for all but the last of its frames
        // and comes back on that last one.
        GameBuilder.RunFrames(run.invincibleTime * 60 - 1);
        Assert.False(collider.enabled);
        StandIn.RunFrame();
        Assert.True(collider.enabled);
        Assert.False(PlayerTrigger.Instance.zhaozi.activeSelf);

        // One revive a run: the next death goes to the results.
        PlayerTrigger.Instance.Die();
        Assert.False(run.againBtn.activeSelf);
        // 121 frames bound the wait for the results after the second death.
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null, 121));
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void CountdownDeathLeftAloneOrShortOfCoinsOpensTheResults()
    {
        // 120 coins is exactly the revive's cost, which is still enough for AgainBtn to be
        // offered.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 120; });
        Assert.True(GameBuilder.Click("StartBtn"));
        var p = Player.Instance;
        var run = RunIngLayer._instance;
        Assert.True(TestGame.RunUntil(() => p.shooting, 600));
        // Hitting 40 bricks gives progress within the range checked below before the countdown
        // runs out and kills the plane.
        foreach (var brick in CubePool._instance.cubeItemList.Take(40).ToList()) TestGame.Hit(brick.cubeObj0);
        Assert.True(TestGame.RunUntil(() => p.isDeath, (p.countDownNum + 5) * 60));
        Assert.False(SelfDestruction.Instance.bombObj.activeSelf);
        // sliderValue at the death frame is kept to compare with what the results panel shows
        // later.
        float progress = run.sliderValue;
        Assert.InRange(progress, 0.3f, 0.49f);
        Assert.Equal("0", p.countDownText.text);
        Assert.True(run.againBtn.activeInHierarchy);
        // The frame of the death is the countdown's first.
        GameBuilder.RunFrames(run.countDownNum * 60 - 2);
        Assert.Null(TestGame.Shown<ResultLayer>());
        StandIn.RunFrame();
        // The blast's bricks do not count: the loss panel shows the progress made up to the death.
        var result = TestGame.Shown<ResultLayer>();
        // value is private in ResultLayer and read by reflection.
        Assert.Equal(progress, (float)typeof(ResultLayer).GetField("value", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(result));
        Assert.True(result.failed.activeSelf);
        Assert.True(result.RestartBtn.gameObject.activeSelf);
        Assert.False(result.NextPassBtn.gameObject.activeSelf);
        Assert.True(SelfDestruction.Instance.bombObj.activeSelf); // the scene is reset behind the results
        Assert.True(AppData.Instance.coinNum >= 120); // nothing spent; the wingmen's coins may add
        Assert.Empty(TestGame.Exceptions());

        // One coin short of the cost: the revive button stays hidden and the results follow.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.coinNum = 119; });
        Assert.True(GameBuilder.Click("StartBtn"));
        Assert.True(TestGame.RunUntil(() => Player.Instance.shooting, 600));
        PlayerTrigger.Instance.Die();
        Assert.False(RunIngLayer._instance.againBtn.activeSelf);
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null, 121));
        Assert.Empty(TestGame.Exceptions());
    }

    /// <summary>The start's `drag DX 0`: a one-frame sideways touch move.</summary>
    static void Drag(float dx)
    {
        // One sideways move of dx with no vertical part, then a single frame so the move is taken
        // up.
        Input.SetTouch(TouchPhase.Moved, new Vector2(dx, 0));
        StandIn.RunFrame();
    }
}
