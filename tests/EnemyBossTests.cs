using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 10 and 11: enemies from the level table, their bullets and the wingmen; the boss levels.
public class EnemyBossTests
{
    [Fact]
    public void EnemiesComeByTheLevelTableFlyFireAndDieFromBulletsAndTheWingmenDieWithTheCountdown()
    {
        const int lv = 10; // the table's CDtime gaps differ from the first spawn's 120 frames
        var p = StartRun(lv);
        var row = ConfigManager.Instance.gameLvConfig.GetInfo(lv);
        var wingmen = p.aiPlayerList.Select(a => a.GetComponent<AIPlayer>()).ToList();
        Assert.All(wingmen, w => Assert.True(w.aiObj.activeSelf && !w.bomb.activeSelf));

        var spawns = new List<(EnemyType enemy, int frame, Vector3 at)>();
        for (int i = 0; i < 4; i++)
        {
            var e = NextSpawn(200);
            Assert.NotNull(e);
            spawns.Add((e, Time.frameCount, e.transform.localPosition));
            Assert.Contains(e.id, row.Enemys);
            Assert.Equal(1 * Mathf.Pow(2, lv), e.lifeValue2);
            if (i > 0) Assert.Equal(row.CDtime[row.Enemys.IndexOf(spawns[i - 1].enemy.id)], spawns[i].frame - spawns[i - 1].frame);
        }
        Assert.NotEqual(spawns[0].at, spawns[0].enemy.transform.localPosition);
        var aiBullets = AiBulletPool._instance.bulletItemList.Where(b => b.gameObject.activeSelf).ToList();
        Assert.NotEmpty(aiBullets);
        Assert.All(aiBullets, b => Assert.Contains(b.id, row.Enemys));

        var enemy = spawns[3].enemy;
        int fire = ConfigManager.Instance.upLVConfig.GetInfo(AppData.Instance.fireGrade - 1).FireValue;
        float life = enemy.lifeValue2;
        Shoot(enemy);
        Assert.Equal(life - fire, enemy.lifeValue2);
        while (!enemy.dieBool)
        {
            Assert.True(enemy.lifeValue2 > 0);
            Shoot(enemy);
        }
        Assert.True(enemy.lifeValue2 <= 0);
        Assert.DoesNotContain(enemy, EnemyPool._instance.enemyTypes);
        Assert.False(enemy.boxCollider.enabled);
        Assert.True(enemy.boomEffect.activeSelf && !enemy.enemyModel.activeSelf);
        GameBuilder.RunFrames(61);
        Assert.False(enemy.gameObject.activeSelf);

        Assert.True(TestGame.RunUntil(() => !p.countDownBool));
        Assert.All(wingmen, w => Assert.True(!w.aiObj.activeSelf && w.bomb.activeSelf && !w.xuetiao.activeSelf));
        Assert.Null(NextSpawn(2 * row.CDtime.Max()));
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void NoEnemiesComeOnLevelZero()
    {
        var p = StartRun(0);
        Assert.Null(NextSpawn(3000, () => !p.countDownBool));
        Assert.False(p.countDownBool);
    }

    [Fact]
    public void BossLevelWarnsSinksTheTowerBringsTheBossWhoseBarFollowsItsBloodUntilItDies()
    {
        const int lv = 4; // lvId + 1 is a multiple of 5
        var p = StartRun(lv);
        var row = ConfigManager.Instance.gameLvConfig.GetInfo(lv);
        var cubes = CubePool._instance;
        var run = RunIngLayer._instance;
        Assert.True(TestGame.RunUntil(() => p.shooting));
        Assert.Equal(1, cubes.zhuZhiIndex);
        Assert.False(run.bossSliderInfo.obj.activeSelf);

        // Strip coloured bricks of the first pillar until the warning comes, at 30 or fewer.
        while (cubes.colorWork.childCount > 30)
        {
            Assert.False(ShowBoss.Instance.showBossBool);
            Shoot(cubes.colorWork.GetComponentsInChildren<CubeItem>().First(c => c.colorId != 0 && c.cubeObj.gameObject.activeSelf).cubeObj0.transform);
            GameBuilder.RunFrames(2);
        }
        Assert.True(TestGame.RunUntil(() => ShowBoss.Instance.showBossBool, 10));
        Assert.Contains(SoundManager.Instance.GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name == "Warning");
        Assert.Same(run.tipsSpriteList[0], run.tipsImg.sprite);
        var camera = p.mainCamera.transform;
        var shake = new List<Vector3> { camera.localPosition };
        for (int i = 0; i < 100; i++) { StandIn.RunFrame(); shake.Add(camera.localPosition); }
        Assert.Equal(90, shake.Count(v => v != shake[^1]));

        float baseY = cubes.noShowDiZuo.localPosition.y;
        BossItem boss = null;
        Assert.True(TestGame.RunUntil(() => (boss = BossPool._instance.GetComponentsInChildren<BossItem>().FirstOrDefault()) != null, 300));
        Assert.True(cubes.noShowDiZuo.localPosition.y < baseY && !cubes.moveEndBool && !cubes.moveBox);
        Assert.All(cubes.colorWork.GetComponentsInChildren<CubeItem>(), c => Assert.True(c.boolMove));
        Assert.Equal(Mathf.Pow(2, lv) * boss.blood1, boss.blood3);
        Assert.True(run.bossSliderInfo.obj.activeSelf);
        Shoot(boss); // still entering: not on the Boss layer yet
        Assert.Equal(boss.blood3, boss.blood2);

        Assert.True(TestGame.RunUntil(() => UserData.Instance.isBoss, 300));
        Assert.True(p.countDownBool && p.shooting);
        var first = NextSpawn(300);
        int firstFrame = Time.frameCount;
        Assert.NotNull(NextSpawn(600));
        Assert.Equal(2 * row.CDtime[row.Enemys.IndexOf(first.id)], Time.frameCount - firstFrame);

        int fire = ConfigManager.Instance.upLVConfig.GetInfo(AppData.Instance.fireGrade - 1).FireValue;
        Shoot(boss);
        Assert.Equal(boss.blood3 - fire, boss.blood2);
        StandIn.RunFrame();
        Assert.Equal(boss.blood2 / boss.blood3, run.bossSliderInfo.bossSlider.fillAmount);
        while (boss.blood2 > 0) Shoot(boss);
        Assert.False(UserData.Instance.isBoss);
        Assert.False(p.shooting || p.countDownBool);
        Assert.Empty(AiBulletPool._instance.bulletItemList);
        Assert.NotEmpty(EnemyPool._instance.enemyTypes);
        Assert.All(EnemyPool._instance.enemyTypes, e => Assert.True(e.isPass));
        Assert.True(TestGame.RunUntil(() => !run.bossSliderInfo.obj.activeSelf, 120));

        // A second later the boss goes back to its pool and the level's last pillar comes, all gold and free of enemies.
        Assert.True(TestGame.RunUntil(() => !boss.gameObject.activeInHierarchy, 120));
        Assert.Same(run.tipsSpriteList[3], run.tipsImg.sprite);
        Assert.True(TestGame.RunUntil(() => cubes.zhuZhiIndex == row.LvNum, 30));
        Assert.Equal(4, cubes.colorId);
        Assert.True(TestGame.RunUntil(() => p.shooting && p.countDownBool, 600));
        Assert.Null(NextSpawn(2 * row.CDtime.Max()));
        Assert.True(p.countDownBool);

        // The boss died in its rage, at half the volley interval; its next life starts at the full one.
        var interval = typeof(BossItem).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(60, interval.GetValue(boss));
        BossPool._instance.Create(0);
        Assert.Same(boss, BossPool._instance.bossItemList[^1]);
        Assert.Equal(120, interval.GetValue(boss));
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void ChargersAndSpentHomingBulletsAreReleasedAndHoveringEnemiesMoveOnBeforeTheyLeave()
    {
        StartRun(0); // no enemies come by themselves
        var pool = EnemyPool._instance;
        EnemyType Spawn(int id, int variant)
        {
            EnemyType e;
            do { pool.Create(id); e = pool.enemyTypes[^1]; } while (e.randomNum != variant);
            return e;
        }
        bool Flag(EnemyType e, string name) => (bool)typeof(EnemyType).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e);

        // Chargers go back to the pool 360 ticks after they came, homing bullets after 3 s.
        var chargers = Enumerable.Range(0, 4).Select(_ => Spawn(5, 3)).ToList();
        var homing = AiBulletPool._instance.Create(3, Player.Instance.playerObj.transform);
        Assert.False(TestGame.RunUntil(() => chargers.Except(pool.enemyTypes).Any(), 355));
        Assert.True(TestGame.RunUntil(() => !chargers.Intersect(pool.enemyTypes).Any(), 100));
        Assert.False(homing.gameObject.activeSelf);
        Assert.DoesNotContain(homing, AiBulletPool._instance.bulletItemList);

        var hover = Spawn(2, 0);
        Assert.True(TestGame.RunUntil(() => !Flag(hover, "isMoveIn"), 400));
        // 120 ticks at its first hover point, then another point; it leaves at 480.
        Assert.True(TestGame.RunUntil(() => Flag(hover, "isMove") || Flag(hover, "isMoveOut"), 130));
        Assert.True(Flag(hover, "isMove"));
        Assert.True(TestGame.RunUntil(() => Flag(hover, "isMoveOut"), 370));
        Assert.Empty(TestGame.Exceptions());
    }

    /// <summary>
    /// Starts level lv from the main menu with firepower bought up to the table's last row, as a
    /// player who reached it would have. Returns once the countdown runs.
    /// </summary>
    static Player StartRun(int lv)
    {
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.lvId = save.lvIdMax = save.m_lvId = lv; save.coinNum = 1000000; });
        while (GameBuilder.Click("PowerUpBtn")) { }
        Assert.True(GameBuilder.Click("StartBtn"));
        Assert.True(TestGame.RunUntil(() => Player.Instance.countDownBool));
        return Player.Instance;
    }

    /// <summary>Runs frames until an enemy joins EnemyPool's list (null if none within max frames or once stop holds).</summary>
    static EnemyType NextSpawn(int max, System.Func<bool> stop = null)
    {
        var list = EnemyPool._instance;
        var seen = list.enemyTypes.ToList();
        EnemyType found = null;
        TestGame.RunUntil(() =>
        {
            found = list.enemyTypes.Except(seen).FirstOrDefault();
            seen = list.enemyTypes.ToList();
            return found != null || (stop != null && stop());
        }, max);
        return found;
    }

    /// <summary>A live player bullet's collider enters target's collider, as physics would report it.</summary>
    static void Shoot(Component target)
    {
        BulletItem bullet = null;
        Assert.True(TestGame.RunUntil(() => (bullet = BulletPool._instance.GetComponentsInChildren<BulletItem>().FirstOrDefault()) != null, 60));
        bullet.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
    }
}
