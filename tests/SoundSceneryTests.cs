/*
 * Checks the sound manager and the scenery pieces by driving them directly, clicking named buttons
 * and stepping frames. The sound test follows one music source and the effect sources that gather
 * under EffectRoot through clip choice, restarts, finish callbacks, volume and the two toggles,
 * then reloads the save. The scenery test runs camera shake, hit flash, the FPS readout, confetti,
 * praise tips and a win that changes water, fog and stone. Paging and the circular stick are built
 * from bare GameObjects outside any scene layout, and each test checks that no exception was
 * logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 16 and 23: sound and settings; the scenery (water and stone after a win, camera shake,
// confetti, hit flash, FPS display, paging and circular scroll, praise tips).
public class SoundSceneryTests
{
    [Fact]
    public void MusicAndEffectsPlayOnTheirSourcesAndFollowTheSettingsDialog()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        var sound = SoundManager.Instance;
        // Music plays on the single source under MusicRoot, while effects get sources under
        // EffectRoot, none of which exist before the first effect.
        var music = GameObject.Find("MusicRoot").GetComponent<AudioSource>();
        var effectRoot = GameObject.Find("EffectRoot");
        AudioSource[] Effects() => effectRoot.GetComponentsInChildren<AudioSource>();
        Assert.Equal(nameof(Enums.SoundId.UIBG), music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Empty(Effects());

        var picked = new HashSet<string>();
        // Twenty seeds are enough for the BG_1 request to land on each of the three background
        // tracks.
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            sound.Play(Enums.SoundId.BG_1, true);
            picked.Add(music.clip.name);
        }
        Assert.Equal(new[] { "BG_1", "BG_2", "BG_3" }, picked.OrderBy(n => n));
        // A stopped source shows whether a request starts the track again.
        music.Stop();
        // The clip changes from a background track to UIBG, so the request starts the stopped
        // source; the same request again finds UIBG already loaded and leaves it stopped.
        sound.Play(Enums.SoundId.UIBG, true);
        Assert.True(music.isPlaying);
        music.Stop();
        sound.Play(Enums.SoundId.UIBG, true);
        Assert.False(music.isPlaying);

        bool called = false;
        float start = Time.time;
        // The callback fires when the clip has played out: no earlier than its length and within
        // one and a half frames after it.
        sound.Play(Enums.SoundId.Coin, false, () => called = true);
        var coin = Assert.Single(Effects());
        Assert.True(coin.isPlaying);
        Assert.True(TestGame.RunUntil(() => called, 120));
        Assert.InRange(Time.time - start, coin.clip.length, coin.clip.length + 1.5f * Time.deltaTime);

        Assert.True(GameBuilder.Click("SetBtn"));
        // The click sound reuses the finished coin source instead of making a new one.
        Assert.Same(coin, Assert.Single(Effects()));
        Assert.Equal(nameof(Enums.SoundId.Btn), coin.clip.name);
        Assert.True(GameBuilder.Click("CloseBtn"));
        Assert.True(GameBuilder.Click("SetBtn"));
        // SetBtn, CloseBtn and SetBtn again play three overlapping click sounds, which need three
        // sources.
        Assert.Equal(3, Effects().Count(a => a.isPlaying && a.clip.name == nameof(Enums.SoundId.Btn)));
        Assert.True(TestGame.RunUntil(() => !Effects().Any(a => a.isPlaying), 120));
        Assert.True(GameBuilder.Click("CloseBtn"));
        // Once they finish, the next click reuses one of them, so the count stays at three.
        Assert.Equal(3, Effects().Length);

        Assert.True(GameBuilder.Click("SetBtn"));
        Assert.True(GameBuilder.Slide("VolumeSlider", 0.5f));
        Assert.Equal(0.5f, AppData.Instance.volume);
        // The slider sets the saved volume and every existing source, music included.
        Assert.All(Effects().Append(music), a => Assert.Equal(0.5f, a.volume));

        Assert.True(GameBuilder.Click("MusicToggle"));
        Assert.False(AppData.Instance.isMusicOn);
        Assert.False(music.isPlaying);
        // With music off, a music request neither plays on the music source nor falls through as
        // an effect.
        sound.Play(Enums.SoundId.SoundMain, true);
        Assert.False(music.isPlaying);
        Assert.DoesNotContain(Effects(), a => a.isPlaying && a.clip.name == nameof(Enums.SoundId.SoundMain));
        // Sources made after the volume was set play at it.
        for (int i = 0; i < 4; i++) sound.Play(Enums.SoundId.Coin);
        Assert.True(Effects().Length > 3);
        Assert.All(Effects(), a => Assert.Equal(0.5f, a.volume));

        Assert.True(GameBuilder.Click("EffectToggle"));
        Assert.False(AppData.Instance.isEffectOn);
        // Turning effects off stops those already playing.
        Assert.True(TestGame.RunUntil(() => !Effects().Any(a => a.isPlaying), 120));
        Assert.True(GameBuilder.Click("CloseBtn"));
        sound.Play(Enums.SoundId.UIBG, true);
        Assert.DoesNotContain(Effects(), a => a.isPlaying);
        Assert.False(music.isPlaying);
        Assert.Empty(TestGame.Exceptions());

        // After a restart the music source plays at the saved volume.
        TestGame.ToMainMenu(save => { save.firtTimeBool = true; save.volume = 0.35f; });
        Assert.Equal(0.35f, GameObject.Find("MusicRoot").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void AWinSwapsWaterAndStoneAndTheSceneryShakesFlashesCountsAndPraises()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        var camera = Player.Instance.mainCamera.transform;
        var rest = camera.localPosition;
        // The shake set here lasts five frames with an offset of shakeRange on both axes, and the
        // sixth frame puts the camera back exactly at rest.
        CameraMove._instance.SetShake(5, 6);
        var shaken = new List<Vector3>();
        for (int i = 0; i < 6; i++) { StandIn.RunFrame(); shaken.Add(camera.localPosition - rest); }
        float range = CameraMove._instance.shakeRange;
        Assert.All(shaken.Take(5), d => { Assert.Equal(range, Mathf.Abs(d.x), 4); Assert.Equal(range, Mathf.Abs(d.y), 4); });
        Assert.Equal(rest, camera.localPosition);

        var flash = PlayerTrigger.Instance.hitChangeColor;
        var model = flash.obj[0].GetComponent<Renderer>();
        // The first frame after ChangeBool swaps in materialList[1]; the flash ends on frame time1
        // counted from that first call, 1 + (time1 - 2) + 1.
        flash.ChangeBool();
        StandIn.RunFrame();
        Assert.Same(flash.materialList[1], model.sharedMaterial);
        flash.ChangeBool(); // a hit during the flash does not lengthen it
        GameBuilder.RunFrames(flash.time1 - 2);
        Assert.Same(flash.materialList[1], model.sharedMaterial);
        StandIn.RunFrame();
        Assert.Same(flash.materialList[0], model.sharedMaterial);

        // The FPS text must match the real time of one frame: a frame of 0.02 s reads 50, give or
        // take 0.1.
        float before = Time.realtimeSinceStartup;
        StandIn.RunFrame();
        float fps = 1 / (Time.realtimeSinceStartup - before);
        Assert.InRange(float.Parse(GameObject.Find("ShowFPS").GetComponent<ShowFPS>().FPS.text), fps - 0.1f, fps + 0.1f);

        var caidai = SuccessCaidai.Instance;
        Assert.All(caidai.obj1.Concat(caidai.obj2), o => Assert.False(o.activeSelf));
        // The player's own collider does not set off the confetti; only a collider tagged
        // SuccessCaidaiBox does, lighting obj1's first piece at once and the rest within 60
        // frames.
        caidai.SendMessage("OnTriggerEnter", Player.Instance.playerObj.GetComponent<Collider>());
        GameBuilder.RunFrames(10);
        Assert.All(caidai.obj1.Concat(caidai.obj2), o => Assert.False(o.activeSelf));
        var box = new GameObject("SuccessCaidaiBox", typeof(BoxCollider)) { tag = "SuccessCaidaiBox" };
        caidai.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        Assert.Equal(new[] { true, false, false }, caidai.obj1.Select(o => o.activeSelf));
        Assert.True(TestGame.RunUntil(() => caidai.obj2.All(o => o.activeSelf), 60));
        Assert.All(caidai.obj1, o => Assert.True(o.activeSelf));

        Assert.True(GameBuilder.Click("StartBtn"));
        // Bricks that fall out are counted within CubePool's 120-frame window: the tenth shows one
        // praise tip, the eleventh no other, ten in the next window another.
        var cubes = CubePool._instance;
        Assert.True(TestGame.RunUntil(() => Player.Instance.shooting, 600));
        // Only bricks with go set are taken for dropping.
        var stripped = cubes.cubeItemList.Where(c => c.go).ToList();
        int Fall(int n)
        {
            // Each brick is dropped 1.1 units, enough to count as fallen in the next frame.
            foreach (var c in stripped.Take(n)) c.cubeObj0.transform.localPosition += Vector3.down * 1.1f;
            stripped.RemoveRange(0, n);
            StandIn.RunFrame();
            // Praise tips are the active UIItems whose _id is 2 or more, counted once each.
            return UIPool._instance.uiItemList.Distinct().Count(i => i._id >= 2 && i.gameObject.activeSelf);
        }
        Assert.Equal(1, Fall(10));
        Assert.Equal(0, Fall(1));
        // countNum going back to zero marks the start of CubePool's next window.
        Assert.True(TestGame.RunUntil(() => cubes.countNum == 0, 120));
        Assert.Equal(1, Fall(10));
        Win();
        var run = RunIngLayer._instance;
        // Seeded so the six tips below are the same on each run.
        Random.InitState(1);
        // Each praise tip shows on the side of its kind and goes back to its pool when its clip has played.
        var tips = new List<UIItem>();
        for (int i = 0; i < 6; i++)
        {
            run.ShowTipsInfo();
            var tip = UIPool._instance.uiItemList.Last();
            Assert.True(tip.gameObject.activeInHierarchy);
            // _id 2 and 3 map to the first and second entries of leftRihtList.
            Assert.Same(run.tipsInfo.leftRihtList[tip._id - 2], tip.transform.parent);
            Assert.Contains(tip.img.sprite, run.tipsInfo.spriteList);
            tips.Add(tip);
            StandIn.RunFrame();
            Assert.False(tip.gameObject.activeSelf);
        }
        // The six seeded tips land on both kinds.
        Assert.Equal(new[] { 2, 3 }, tips.Select(t => t._id).Distinct().OrderBy(id => id));

        var water = ChangeWaterColor.Instance;
        Assert.True(TestGame.RunUntil(() => TestGame.Shown<ResultLayer>() != null, 3000));
        int old = water.id1;
        // BackMainBtn may not be clickable at once, so the click is retried each frame until it
        // lands.
        Assert.True(TestGame.RunUntil(() => GameBuilder.Click("BackMainBtn"), 600));
        Assert.True(TestGame.RunUntil(() => !water.changeColor, 5));
        StandIn.RunFrame();
        int id = water.id1;
        Assert.NotEqual(old, id);
        // Exactly one water object is active, the one at id1, and the floor texts, fog and water
        // camera background take that entry's colours.
        Assert.Equal(water.materialList.Select((_, i) => i == id), water.materialList.Select(w => w.activeSelf));
        Assert.Equal(water.waterColorList[id], CubePool._instance.floorText.color);
        Assert.Equal(water.waterColorList[id], CubePool._instance.fText.color);
        Assert.Equal(water.fogColorList[id], RenderSettings.fogColor);
        Assert.Equal(water.fogColorList[id], Player.Instance.cubeWaterCamera.backgroundColor);
        var stone = Stone.Instance;
        // The stones follow the same rule with their own id, while the stone material takes the
        // colour for the water's id.
        Assert.Equal(stone.stoneList.Select((_, i) => i == stone.id), stone.stoneList.Select(s => s.activeSelf));
        Assert.Equal(stone.colorList[id], stone.materialStone.color);
        // Without a new win the next result button keeps the water.
        water.ChangeColor();
        // Three frames give any change time to run before id1 is compared.
        GameBuilder.RunFrames(3);
        Assert.Equal(id, water.id1);
        Assert.Empty(TestGame.Exceptions());
    }

    /// <summary>Clears the tower with hits on every coloured brick, then opens the box, as the volleys would.</summary>
    static void Win()
    {
        var cubes = CubePool._instance;
        Assert.True(TestGame.RunUntil(() =>
        {
            // Hits are given only while the player shoots: every remaining coloured brick first,
            // each frame, then the box while its collider is on.
            if (Player.Instance.shooting)
            {
                if (cubes.colorWork.childCount > 0)
                    foreach (Transform t in cubes.colorWork.Cast<Transform>().ToList()) TestGame.Hit(t.GetComponent<CubeItem>().cubeObj0);
                else if (cubes.boxAnim.GetComponent<BoxCollider>().enabled) TestGame.Hit(cubes.boxAnim.gameObject);
            }
            // changeColor turning on marks the win reaching the water; 5000 frames cap the wait.
            return ChangeWaterColor.Instance.changeColor;
        }, 5000));
    }

    [Fact]
    public void PagingSnapsToTheNearestPageAndItsButtonsStayWithinThePages()
    {
        TestGame.ToMainMenu(save => save.firtTimeBool = true);
        var view = new GameObject("Pages", typeof(ScrollRect));
        // The view stays inactive while its pages are added and is activated after them, so the
        // pager starts with all six pages in place.
        view.SetActive(false);
        var scroll = view.GetComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        scroll.content.SetParent(view.transform, false);
        scroll.content.sizeDelta = new Vector2(500, 100);
        var pager = view.AddComponent<ScrollRectHelper>();
        for (int i = 0; i < 6; i++) new GameObject("Page" + i).transform.SetParent(pager.listItem.transform, false);
        view.SetActive(true);
        // Six pages sit at 0, 0.2, ... 1 of the content's 500 wide scroll.
        void Drag(float dx)
        {
            // Each drag replays the calls an event system would make, with the pager's begin and
            // end around the scroll's own.
            var e = new PointerEventData { delta = new Vector2(dx, 0) };
            scroll.OnBeginDrag(e);
            pager.OnBeginDrag(e);
            scroll.OnDrag(e);
            scroll.OnEndDrag(e);
            pager.OnEndDrag(e);
        }
        void SettlesAt(float page) =>
            Assert.True(TestGame.RunUntil(() => Mathf.Abs(scroll.horizontalNormalizedPosition - page) < 0.001f, 300), page + " " + scroll.horizontalNormalizedPosition);

        Drag(-130); // to 0.26, nearer 0.2, but pushed on in the drag's direction it is nearer 0.4
        SettlesAt(0.4f);
        Drag(20); // a short swipe back, to 0.36, still turns the page
        SettlesAt(0.2f);
        // Eight presses past the five steps stop at the last page, 1, and eight to the left stop
        // at 0.
        for (int i = 0; i < 8; i++) pager.BtnRightGo();
        SettlesAt(1);
        pager.BtnLeftGo();
        SettlesAt(0.8f);
        for (int i = 0; i < 8; i++) pager.BtnLeftGo();
        SettlesAt(0);
        // A button's jump goes to its page, and the arrows go on from there.
        pager.StartCoroutine(pager.ToTarPage(3));
        SettlesAt(0.6f);
        pager.BtnRightGo();
        SettlesAt(0.8f);

        // Without its list of pages the pager wakes on the first page alone.
        var bare = new GameObject("Bare", typeof(ScrollRect));
        bare.SetActive(false);
        // listItem is cleared before the object wakes, and the right arrow must still not throw.
        bare.AddComponent<ScrollRectHelper>().listItem = null;
        bare.SetActive(true);
        bare.GetComponent<ScrollRectHelper>().BtnRightGo();
        Assert.Empty(TestGame.Exceptions());
    }

    [Fact]
    public void CircularScrollKeepsItsContentWithinItsRadius()
    {
        TestGame.Start();
        var circle = new GameObject("Stick").AddComponent<ScrollCircle>();
        // The stick is used with no layout of its own, so the content size is set by hand.
        circle.content.sizeDelta = new Vector2(100, 100);
        StandIn.RunFrame();
        // A move of (30, 40) is 50 long and passes unchanged.
        circle.OnDrag(new PointerEventData { delta = new Vector2(30, 40) });
        Assert.Equal((30f, 40f), (circle.content.anchoredPosition.x, circle.content.anchoredPosition.y));
        // The total (300, 400) is 500 long; brought back to 100 along the same line it becomes
        // (60, 80).
        circle.OnDrag(new PointerEventData { delta = new Vector2(270, 360) });
        Assert.Equal(60, circle.content.anchoredPosition.x, 3);
        Assert.Equal(80, circle.content.anchoredPosition.y, 3);
        Assert.Empty(TestGame.Exceptions());
    }
}
