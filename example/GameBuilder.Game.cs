// The "Game" scene: the player with its cameras, carriers and wingmen, the tower's CubePool, the
// other pools with their prefab placeholders, and the scenery.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameBuilder
{
    static void BuildGame()
    {
        BeginScene();
        var p = Add<Player>("Player");
        p.mainCamera.gameObject.AddComponent<CameraMove>();
        p.playerObj.layer = LayerId.Player; // AIBulletItem.OnTriggerEnter hits the player by layer
        p.playerObj.AddComponent<BoxCollider>();
        p.playerObj.AddComponent<PlayerTrigger>().hitChangeColor = Flash(p.playerObj);
        p.playerEffects.weiQiList = BlankObjs("weiQi", 2, p.transform);
        p.playerEffects.weiQiList2 = Blanks<ParticleSystem>("weiQi2_", 2, p.transform);
        // Player.LateUpdate circles cube and MoveEndGame lands on endPoint: both stay put while it flies.
        // CubePool.OnUpdate moves the next tower to cubePoolPoint and Player.info flies to endHuangMuPoint, ahead.
        p.cube.SetParent(null);
        p.hangMu.startHuangMu.SetParent(null);
        p.hangMu.endHuangMu.SetParent(null);
        p.hangMu.endPoint.SetParent(p.hangMu.endHuangMu, false);
        p.hangMu.cubePoolPoint.localPosition = new Vector3(0, 0, 40);
        p.hangMu.endHuangMuPoint.localPosition = new Vector3(0, 0, 28);
        p.aiStartListV3 = new List<Vector3> { new Vector3(-2, 0, -1), new Vector3(2, 0, -1), new Vector3(0, 0, -2) };
        for (int i = 0; i < 3; i++)
        {
            var ai = Add<AIPlayer>("AIPlayer" + i, p.transform);
            ai.id = i;
            ai.hitChangeColor = Flash(ai.aiObj);
            p.aiPlayerList.Add(ai.gameObject);
            p.bulletTransformList.Add(Obj("bulletPos", ai.transform).transform);
        }

        var water = Add<ChangeWaterColor>("ChangeWaterColor");
        water.waterColorList = Colors(5);
        water.fogColorList = Colors(5);
        water.materialList = BlankObjs("water", 5, water.transform);
        var stone = Add<Stone>("Stone");
        stone.stoneList = BlankObjs("stone", 3, stone.transform);
        stone.colorList = Colors(5);
        Add<SelfDestruction>("SelfDestruction");
        Add<ShowBoss>("ShowBoss");
        Add<Boos>("Boos");
        var caidai = Add<SuccessCaidai>("SuccessCaidai");
        caidai.obj1 = BlankObjs("left", 3, caidai.transform);
        caidai.obj2 = BlankObjs("right", 3, caidai.transform);
        Add<ShowFPS>("ShowFPS");

        // Roots wake in this order: the pools' pre-warm in OnEnable reads Player and CubePool (HitItem.Initialize).
        var cubes = p.cubePool = Add<CubePool>("CubePool");
        cubes.cubeItemPrefab = Brick("CubeItem").gameObject;
        var gun = Brick("Artillery");
        gun.artillery = gun.gameObject.AddComponent<Artillery>();
        gun.artillery.artillery = gun.cubeObj0.transform; // Artillery.Update reads its Rigidbody
        cubes.artilleryPrefab = gun.gameObject;
        cubes.colorList = Colors(2);
        cubes.cubeColorList = Colors(6);
        cubes.materialList = Assets<Material>("brick", 6);
        cubes.boxAnim.gameObject.AddComponent<BoxCollider>();
        cubes.boxAnim.tag = "Box"; // BulletItem.OnTriggerEnter hits the box by tag

        Add<BulletPool>("BulletPool").bulletPrefab = Unit<BulletItem>("Bullet").gameObject;
        var aiBullets = Add<AiBulletPool>("AiBulletPool");
        aiBullets.AIbulletMaterials = Assets<Material>("aiBullet", 3);
        for (int i = 0; i < 22; i++)
        {
            var bullet = Unit<AIBulletItem>("AiBullet" + i);
            bullet.changeColorObjs.Add(Add<Renderer>("shell", bullet.transform).gameObject);
            aiBullets.bulletPrefabList.Add(bullet.gameObject);
        }
        var bosses = Add<BossPool>("BossPool");
        for (int i = 0; i < 4; i++)
        {
            var boss = Unit<BossItem>("Boss" + i);
            boss.gameObject.AddComponent<BoxCollider>();
            boss.objList.Add(boss.gameObject); // put on the Boss layer on arrival, where BulletItem finds the BossItem
            boss.hit = Flash(boss.obj);
            boss.moveList0 = new List<Vector3> { new Vector3(0, 6, 20), new Vector3(0, 0, 15) };
            bosses.bossItemPrefab.Add(boss.gameObject);
        }
        var enemies = Add<EnemyPool>("EnemyPool");
        for (int i = 0; i < 7; i++)
        {
            var enemy = Unit<EnemyType>("Enemy" + i);
            enemy.gameObject.layer = LayerId.AiPlayer; // BulletItem and PlayerTrigger find the EnemyType on the collider they hit
            enemy.boxCollider = enemy.gameObject.AddComponent<BoxCollider>();
            enemy.lifeValue = 1; // EnemyType.Initialize: its life is lifeValue * 2^lvId
            enemy.hitChangeColor = Flash(enemy.enemyModel);
            enemies.enemyPrefab.Add(enemy.gameObject);
        }
        Add<EnemyBoomPool>("EnemyBoomPool").enemyBoomPrefab.Add(Unit<EnemyBoomItem>("EnemyBoom").gameObject);
        Add<BoxPool>("BoxPool").boxItemPrefab = Unit<BoxItem>("BoxItem").gameObject;
        var coins = Add<CoinPool>("CoinPool");
        coins.MainCamera = p.mainCamera;
        coins.coinPrefab = Unit<CoinItem>("Coin").gameObject;
        var hits = Add<HitPool>("HitPool");
        hits.hitPrefab = Unit<HitItem>("Hit").gameObject;
        var cubeBomb = Unit<HitItem>("CubeEffects");
        cubeBomb.bombList = BlankObjs("bomb", 2, cubeBomb.transform);
        cubeBomb.bombList.ForEach(b => b.AddComponent<ParticleSystem>());
        hits.cubeEffectsPrefab = cubeBomb.gameObject;
        var tips = Add<UIPool>("UIPool");
        for (int i = 0; i < 4; i++)
        {
            var tip = Unit<UIItem>("UIItem" + i);
            tip._id = i;
            if (i >= 2) tip.anim.AddClip(new AnimationClip(), i == 2 ? "TipObjLeft" : "TipObjRigth"); // the side tips' clips, which UIItem waits on
            tips.uiItemPrefab.Add(tip.gameObject);
        }
        tips.uiItemPrefab[1].AddComponent<Image>(); // UIItem id 1 fades its own Image
        Add<ArtilleryEffectsPool>("ArtilleryEffectsPool").artilleryEffectsPrefab = Unit<ArtilleryEffectsItem>("ArtilleryEffects").gameObject;
        EndScene();
    }

    /// <summary>A pool's unit: a prefab placeholder with the unit's component.</summary>
    static T Unit<T>(string name) where T : Component => Prefab(name).AddComponent<T>();

    /// <summary>A brick: CubeItem > cubeObj0 (Rigidbody, Renderer, BoxCollider, hit flash) > cubeObj (CubeObj, BoxCollider).</summary>
    static CubeItem Brick(string name)
    {
        var brick = Unit<CubeItem>(name);
        brick.cubeRigidbody = brick.cubeObj0.AddComponent<Rigidbody>();
        brick.cubeObj0.AddComponent<BoxCollider>();
        brick.hitChangeColor = Flash(brick.cubeObj0);
        brick.cubeObj = Add<CubeObj>("cubeObj", brick.cubeObj0.transform);
        brick.cubeObj.gameObject.AddComponent<BoxCollider>();
        return brick;
    }

    /// <summary>A hit flash: HitChangeColor swaps model's Renderer between two materials.</summary>
    static HitChangeColor Flash(GameObject model)
    {
        var flash = model.AddComponent<HitChangeColor>();
        model.AddComponent<Renderer>();
        flash.obj.Add(model);
        flash.materialList = Assets<Material>("flash", 2);
        return flash;
    }

    static List<Color> Colors(int count) => Enumerable.Range(0, count).Select(i => new Color((float)i / count, 1 - (float)i / count, 0.5f)).ToList();
}
