/*
 * Runs the HUD during a level. When shown, it resets the run state and fills a stage progress bar
 * from the brick pools on every frame. On the first level it also plays a finger-path tutorial. It
 * handles death, the paid revive, the 3-2-1 restart and the blinking invincibility after a revive.
 * Its public methods StartTeach, ShowAgainBtn, ShowTipsAnim, ShowOrHide and GameOver start those
 * phases, and Awake sets the static _instance. Timed steps are counted in frames inside
 * LateUpdate, with 60 frames per counted second. Completion callbacks come from UIMgr.AnimBack,
 * which runs an action once a named clip stops playing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RunIngLayer : BaseLayer
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static RunIngLayer _instance;

    [Header("教学UI动画位置点数组")] public Transform[] pos;
    /// <summary>
    /// Looping path tween created by StartTeach and killed in LateUpdate two seconds after isMove
    /// turns true.
    /// </summary>
    public Tweener tweenPath;

    [Header("是否开始动画")] public bool isTeachStart;

    /// <summary>
    /// Seconds counted after isMove turns true; at 2 the tutorial tween is killed and TeachObj
    /// hidden.
    /// </summary>
    [Header("教学UI动画销毁计时器")] public float rTimer;

    [Header("教学UI动画父节点")] public GameObject TeachObj;

    [Header("教学UI提示语")] public GameObject teachTip;

    /// <summary>
    /// Seconds counted after isMove turns true; at 2 the tip text is hidden.
    /// </summary>
    [Header("教学UI提示语显示计时器")] public float showTimer;

    [Header("是否手指滑动")] public bool isMove;

    /// <summary>
    /// Frame counter while teachT is active in the hierarchy; each time it reaches 10 a trail dot
    /// is spawned and it restarts at 0.
    /// </summary>
    [Header("手指生成点计时器")] public int timer1;

    [Header("给生成的点父节点")] public Transform dian_Pos;

    /// <summary>
    /// Guards UIPool.RestoreTeachUI so it runs once per tutorial; StartTeach clears it.
    /// </summary>
    [Header("是否释放教学UI对象列表")] private bool isRestore;

    [Header("教学动画移动的对象")] public Transform teachT;


    [Header("本局金币获得数量显示")] public Text getCoinNum;

    [Header("boos出现红色闪烁")] public Animation tipAnima;

    [Header("金币生成位置")] public Transform coinPos;
    public Transform sightingImg;

    [Header("重新开始321Go倒计时动画")] public Animation go321;
    
    [Header("黑色的背景")]public GameObject bg;
    public Text test22;
    private bool changeTime = false;
    private int time1 = 0;
    private int time2 = 0;

    [Header("关卡进度条信息")] public GamgeSliderInfo gamgeSliderInfo;

    [Header("成功过关后背景")]
    public GameObject successBG;
    private int lvNum;
    /// <summary>
    /// Horizontal gap between stage markers on the 380-unit bar, set in OnShow.
    /// </summary>
    private float markerSpacing;
    /// <summary>
    /// Overall level progress from 0 to 1, recomputed in Update.
    /// </summary>
    public float sliderValue = 0;
    /// <summary>
    /// Share of the bar for one stage, 1 / lvNum.
    /// </summary>
    public float average;
    private bool gameOverBool = false;
    [Header("出场提示语")]public Animation tipsAnim;
    [Header("提示语背景图片")]public List<Sprite> tipsSpriteBG;
    [Header("提示语图片")]public List<Sprite> tipsSpriteList;
    [Header("提示语背景")]public Image tipsBg;
    [Header("提示语文字")]public Image tipsImg;
    [Header("开始倒计时")]public bool countDownBool = false;
    /// <summary>
    /// Frames since the last countdown tick; a tick happens at 60.
    /// </summary>
    private int countDownFrames = 0;
    /// <summary>
    /// Seconds still shown on the revive countdown.
    /// </summary>
    private int countDownLeft;
    [Header("倒计时动画")]public GameObject countDownAnima;
    [Header("倒计时Text")]public Text countDownText;
    [Header("复活按钮")]public GameObject againBtn;
    [Header("复活倒计时")]public int countDownNum = 5;
    [Header("复活按钮的呼吸动画")]public Animation againBtnAnim;
    [Header("是否复活无敌")]public bool invincibleBool = false;
    [Header("复活无敌时间")]public int invincibleTime = 3;
    /// <summary>
    /// Frames since the last invincibility second; a blink toggle happens every 30.
    /// </summary>
    private int invincibleFrames = 0;
    /// <summary>
    /// Whole invincibility seconds elapsed, compared against invincibleTime.
    /// </summary>
    private int invincibleSeconds = 0;
    [Header("Boss血量信息")] public BossSliderInfo bossSliderInfo;
    [Header("复活界面背景动画")]public Animation fuhuoAnim;
    [Header("倒计时数字动画")]public Animation againNumAnim;

    [Header("赞叹语")] public TipsInfo tipsInfo;
    private void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        // The pools are re-initialised on every show, before any tutorial dots or praise tips are
        // created from them.
        UIPool._instance.Initialize();
        BoxPool._instance.Initialize();
        MonoSingleton<UserData>.Instance.isBoss = false;
        MonoSingleton<Player>.Instance.isDeath = false;
        showTimer = 0f;
        isMove = false;
        teachTip.SetActive(false);
        TeachObj.SetActive(false);
        // isFirstT counts shows of this layer. StartTeach only runs the tutorial when the count
        // equals exactly 1.
        AppData.Instance.isFirstT++;
        getCoinNum.text = "0";
        tipAnima.gameObject.SetActive(false);
        base.OnShow(obj);
        go321.gameObject.SetActive(false);
        bg.SetActive(false);
        successBG.SetActive(false);
        // The labels are one-based: m_lvId 0 shows 1 on the current label and 2 on the next.
        gamgeSliderInfo.nowLv.text = (AppData.Instance.m_lvId + 1).ToString();
        gamgeSliderInfo.nextLv.text = (AppData.Instance.m_lvId + 2).ToString();
        GameLvConfig lvConfig = MonoSingleton<ConfigManager>.Instance.gameLvConfig;
        lvNum = lvConfig.GetInfo(AppData.Instance.lvId).LvNum;
        // With lvNum 3 this gives 126.67, so the markers sit on the stage boundaries. lvNum of zero
        // gives infinity here.
        markerSpacing = 380f / lvNum;
        // InitSlider reads markerSpacing, so it must follow the line above.
        InitSlider();
        // sliderValue is set to 1 here only to derive average = 1 / lvNum (lvNum 4 gives 0.25).
        // Update overwrites it on the next frame.
        sliderValue = 1f;
        average = sliderValue / lvNum;
        gamgeSliderInfo.infoAnim.Play("GamgeSliderInfoIn");

        gameOverBool = false;
        countDownFrames = 0;
        countDownBool = false;
        // Turning the countdown object off and on re-runs its enable-time behaviour. The label is
        // then reset to countDownNum.
        countDownAnima.SetActive(false);
        countDownAnima.SetActive(true);
        countDownText.text = countDownNum.ToString();
        againBtn.SetActive(false);
        countDownLeft = countDownNum;
        invincibleBool = false;
        bg.SetActive(false);

    }

    /// <summary>
    /// 开始教学
    /// </summary>
    public void StartTeach()
    {
        // Runs only on level id 0, and only when OnShow has raised isFirstT to exactly 1.
        if (AppData.Instance.lvId == 0 && AppData.Instance.isFirstT == 1)
        {
            TeachObj.SetActive(true);
            teachTip.SetActive(true);
            isMove = false;
            rTimer = 0f;
            isRestore = false;
            isTeachStart = true;
            // The waypoints are copied as local positions because the tween moves teachT in local
            // space.
            Vector3[] vec3Arr = new Vector3[pos.Length];
            for (int i = 0; i < pos.Length; i++)
            {
                vec3Arr[i] = pos[i].localPosition;
            }

            // A 3-second Catmull-Rom path at resolution 10. SetOptions(true, …) closes the path
            // back to the first point, and SetLoops(-1) repeats it until LateUpdate kills it.
            tweenPath = teachT.DOLocalPath(vec3Arr, 3f, PathType.CatmullRom, PathMode.Full3D, 10)
                             .SetOptions(true, AxisConstraint.None, AxisConstraint.None)
                             .SetLoops(-1).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// 游戏过关和失败的时候执行
    /// </summary>
    public void GameOver()
    {
        // Freezes progress: while gameOverBool is set, Update pins sliderValue to 1, and OnShow
        // clears the flag for the next run.
        gameOverBool = true;
        gamgeSliderInfo.infoAnim.Play("GamgeSliderInfoOut");
    }

    private void InitSlider()
    {
        // All markers are hidden first, so ones left over from a level with more stages do not
        // stay visible.
        for (int i = 0; i < gamgeSliderInfo.hangGangList.Count; i++)
        {
            gamgeSliderInfo.hangGangList[i].gameObject.SetActive(false);
        }

        // With one stage or fewer there is no boundary, so no marker is shown.
        if (lvNum <= 1)
        {
            return;
        }
        else
        {
            float step = 0f;
            // One marker per boundary between stages, so lvNum - 1 markers; with lvNum 4 and
            // markerSpacing 95 they sit at x = 95, 190, 285. hangGangList must hold at least lvNum - 1 entries.
            for (int i = 0; i < lvNum - 1; i++)
            {
                step = (i + 1) * markerSpacing;
                gamgeSliderInfo.hangGangList[i].localPosition = new Vector3(step, 1.2f, 0f);
                gamgeSliderInfo.hangGangList[i].gameObject.SetActive(true);
            }
        }
    }

    private void Update()
    {
       
        // Bricks lost after the player has died do not count: the progress stays where it stood.
        if (!gameOverBool && !MonoSingleton<Player>.Instance.isDeath)
        {
            // (zhuZhiIndex - 1) finished stages each add average. The first term adds the removed
            // share of allWork in the current stage, scaled to one stage's share. With lvNum 4 and
            // zhuZhiIndex 3, the finished stages alone give 0.5.
            sliderValue = (CubePool._instance.allWork - CubePool._instance.colorWork.childCount) / CubePool._instance.allWork * average + (CubePool._instance.zhuZhiIndex - 1) * average;
        }else if (gameOverBool)
        {
            sliderValue = 1;
        }
        // Pushed to UIMgr.sliderValue and the fill image every frame, including while dead, when
        // the last value is kept.
        MonoSingleton<UIMgr>.Instance.sliderValue = sliderValue;
        gamgeSliderInfo.imgSlider.fillAmount = sliderValue;
    }

    private void FixedUpdate()
    {

    }



    private void LateUpdate()
    {

        if (isTeachStart)
        {
            // The timers below only advance after isMove turns true, and nothing in this class
            // sets it to true. Until then the finger keeps looping along the path.
            if (isMove)
            {
                showTimer += Time.deltaTime;
                if (showTimer >= 2f)
                {
                    teachTip.SetActive(false);
                }

                rTimer += Time.deltaTime;
                if (rTimer >= 2f)
                {
                    if (tweenPath != null)
                        tweenPath.Kill(false);
                    // Restores the pooled teach UI once, even though this branch runs on every
                    // frame after the 2-second mark.
                    if (!isRestore)
                    {
                        isRestore = true;
                        UIPool._instance.RestoreTeachUI();
                    }

                    TeachObj.SetActive(false);
                }
            }

            // While the finger is visible, a dot is taken from pool id 1 at teachT every 10 frames
            // and moved under dian_Pos, leaving a trail behind it.
            if (teachT.gameObject.activeInHierarchy)
            {
                timer1++;
                if (timer1 >= 10)
                {
                    timer1 = 0;
                    UIItem dian = UIPool._instance.Create(1, teachT);
                    // The Transform.parent setter keeps the dot's world position, so it stays
                    // where the finger was.
                    dian.transform.parent = dian_Pos;
                }
            }
        }
        // The death countdown and invincibility run every frame, whether or not the tutorial is
        // active.
        OnCountDown();
        Invincible();
    }

    public void OnBtnListener(GameObject btn)
    {
        // Only the object named "AgainBtn" is handled; any other button passed in does nothing.
        if (btn.gameObject.name == "AgainBtn")
        {
            SDKTool._instan.FirebaseStatistics(3);

            fuhuoAnim.Play("TipsAnimOut");
            againBtn.SetActive(false);
            // ShowGo321Anim also stops the death countdown, so the result layer does not open
            // after the player has paid to revive.
            ShowGo321Anim();
            // The revive costs 120 coins, deducted through UIMgr.ChangeCoinNum, which also
            // refreshes both coin labels and saves the total.
            MonoSingleton<UIMgr>.Instance.ChangeCoinNum(0-120);
        }
    }

    public void ShowGo321Anim()
    {
        // Clears the death countdown state so that OnCountDown stops ticking.
        countDownLeft = countDownNum;
        countDownFrames = 0;
        countDownBool = false;
        go321.gameObject.SetActive(true);
        go321.Play("Go321");
        changeTime = true;
        // AnimBack polls the Go321 clip every frame and runs this revive action once the clip
        // stops playing.
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(go321, "Go321", () => 
        {
            MonoSingleton<Player>.Instance.isDeath = false;
            // rebornNum is set to 0 on every revive.
            MonoSingleton<UIMgr>.Instance.rebornNum = 0;

            MonoSingleton<Player>.Instance.countDownBool = true;
            MonoSingleton<Player>.Instance.shooting = true;
            MonoSingleton<Player>.Instance.gogo = true;

            MonoSingleton<Player>.Instance.startGame = true;
            MonoSingleton<PlayerTrigger>.Instance.ShowOrHide(true);
            // weiQiList must hold at least two entries.
            MonoSingleton<Player>.Instance.playerEffects.weiQiList[0].SetActive(true);
            MonoSingleton<Player>.Instance.playerEffects.weiQiList[1].SetActive(true);
            // Starts the invincibility window counted in Invincible; the shield zhaozi stays
            // visible until that window ends.
            invincibleBool = true;
            MonoSingleton<PlayerTrigger>.Instance.zhaozi.SetActive(true);
            go321.gameObject.SetActive(false);
            bg.SetActive(false);
            return;
        }));
    }

    /// <summary>
    /// 展示提示语图片
    /// </summary>
    /// <param name="show"></param>
    /// <param name="index"></param>
    public void ShowTipsAnim(bool show,int index=0)
    {
        // Index 0 is the boss warning, and index 3 uses fixed background 4. Indices 1 and 2 share
        // a background chosen by ChangeWaterColor.id1. Any other index falls through with both
        // indices at 0, so tipsSpriteBG must hold at least five sprites.
        int bgIndex = 0;
        int textIndex = 0;
        switch (index)
        {
            case 0:
                bgIndex = 2;
                textIndex = 0;
                break;
            case 1:
                bgIndex = ChangeWaterColor.Instance.id1;
                textIndex = 1;
                break;
            case 2:
                bgIndex = ChangeWaterColor.Instance.id1;
                textIndex = 2;
                break;
            case 3:
                bgIndex = 4;
                textIndex = 3;
                break;
            default:
                break;
        }

        // The sprites are assigned even when show is false.
        tipsBg.sprite = tipsSpriteBG[bgIndex];
        tipsImg.sprite = tipsSpriteList[textIndex];
        // Resizes the image to its sprite, so each text sprite appears at its own size.
        tipsImg.SetNativeSize();
        if (show)
        {
            tipsAnim.gameObject.SetActive(true);
            if (index == 0)
            {
                // The boss tip also starts the red flash and plays the out sound after 2.2 s. The
                // flash is hidden once the boss clip stops.
                tipsAnim.Play("TipsAnimBossIn");
                tipAnima.gameObject.SetActive(true);
                tipAnima.Play("tipAnima");
                StartCoroutine(UIOutSound(2.2f));
                StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(tipsAnim, "TipsAnimBossIn", () => 
                  {
                      tipAnima.gameObject.SetActive(false);
                      return;
                  }));
            }else
            {
                // Other tips only play their clip and the out sound after 1 s.
                tipsAnim.Play("TipsAnimIn");
                StartCoroutine(UIOutSound(1f));
            }
            
        }
        else
        {
            tipsAnim.gameObject.SetActive(false);
        }
    }

    IEnumerator UIOutSound(float delay)
    {
        // WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(delay);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UiOut);
    }

    /// <summary>
    /// 死亡后倒计时
    /// </summary>
    private void OnCountDown()
    {
        // Counted in frames: every 60th frame removes one from countDownLeft. countDownNum 5
        // reaches 0 after 300 frames, about five seconds at 60 fps. At 0 the revive button is
        // hidden and ResultLayer is shown.
        if (countDownBool)
        {
            countDownFrames++;
            if (countDownFrames % 60 == 0)
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.countDown);
                countDownFrames = 0;
                countDownLeft -= 1;
                // Toggling the object restarts its animation on every tick.
                countDownAnima.SetActive(false);
                countDownAnima.SetActive(true);
                countDownText.text = countDownLeft.ToString();
                if (countDownLeft <= 0)
                {
                    countDownLeft = 0;
                    againBtn.SetActive(false);
                    MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.ResultLayer);
                }

            }
        }
    }

    /// <summary>
    /// 玩家死亡后展示复活按钮
    /// </summary>
    public void ShowAgainBtn()
    {
        // Reports statistic 2, shows the dark backdrop and the revive button, and starts
        // OnCountDown from countDownNum.
        SDKTool._instan.FirebaseStatistics(2);

        bg.SetActive(true);
        countDownLeft = countDownNum;
        countDownFrames = 0;
        againBtn.SetActive(true);
        countDownBool = true;

        againNumAnim.Play("AgainNumAnim");
        

    }

    /// <summary>
    /// 复活无敌时间
    /// </summary>
    public void Invincible()
    {
        // Every 30 frames the hit colour toggles, which makes the player blink. On frame 60 both
        // checks fire, and the second one counts a second and resets the frames. With
        // invincibleTime 3, after 180 frames the player's BoxCollider is enabled again and the
        // shield is hidden.
        if (invincibleBool)
        {
            invincibleFrames++;
            if (invincibleFrames % 30==0)
            {
                MonoSingleton<PlayerTrigger>.Instance.hitChangeColor.ChangeBool();
            }
            if (invincibleFrames%60==0)
            {
                invincibleFrames = 0;
                invincibleSeconds++;
               
                if (invincibleSeconds >= invincibleTime)
                {
                    invincibleFrames = 0;
                    invincibleSeconds = 0;
                    MonoSingleton<Player>.Instance.playerObj.GetComponent<BoxCollider>().enabled = true;
                    invincibleBool = false;
                    MonoSingleton<PlayerTrigger>.Instance.zhaozi.SetActive(false);
                }
                
            }
        }
    }

    /// <summary>
    /// 显示隐藏Boss页面显示
    /// </summary>
    /// <param name="show"></param>
    public void ShowOrHide(bool show)
    {
        // Swaps the stage bar for the boss bar. When hiding, the boss bar is deactivated only
        // after its out clip stops, and then the stage bar's in clip plays.
        if (show)
        {
            gamgeSliderInfo.infoAnim.Play("GamgeSliderInfoOut");
            bossSliderInfo.obj.SetActive(true);
            bossSliderInfo.bossSliderAnim.Play("GamgeSliderInfoIn");
        }else
        {
            bossSliderInfo.bossSliderAnim.Play("GamgeSliderInfoOut");
            StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(bossSliderInfo.bossSliderAnim, "GamgeSliderInfoOut", () =>
            {
                Debug.Log("播放完了....");
                bossSliderInfo.obj.SetActive(false);
                gamgeSliderInfo.infoAnim.Play("GamgeSliderInfoIn");
            }));
        }
    }
    private void OnDisable()
    {
        // Stops every clip and hides the boss and tip panels, so none of them is mid-animation
        // when the layer is shown again.
        bossSliderInfo.obj.SetActive(false);
        tipAnima.Stop();
        go321.Stop();
        tipsAnim.Stop();
        againBtnAnim.Stop();
        fuhuoAnim.Stop();
        againNumAnim.Stop();
        tipsAnim.gameObject.SetActive(false);
    }

    //显示随机小赞语
    private int tipId;
    private int index4;
    public void ShowTipsInfo()
    {
        // Random.Range with int arguments excludes the maximum, so tipId is 2 or 3. It is used as
        // the pool id, and 2 spawns under leftRihtList[0] while 3 spawns under leftRihtList[1].
        tipId = Random.Range(2,4);
        if (tipId == 2)
        {
            
            UIPool._instance.Create(tipId, tipsInfo.leftRihtList[0]);
           
        }
        else
        {
            UIPool._instance.Create(tipId, tipsInfo.leftRihtList[1]);
            
        }
    }
}
