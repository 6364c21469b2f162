/*
 * Runs the end-of-round result screen. OnEnable reads the coins and the bar fill that UIMgr
 * gathered during the round, shows the coins as three digits, and then zeroes both UIMgr fields. A
 * fill below 1 takes the failure branch and anything else the success branch; each branch sets the
 * buttons, tips, level number labels and boss markers. Update then grows the result slider by a
 * fixed step each frame toward that fill and lights stars as it passes thresholds. OnBtnListener
 * resets the scene and changes level ids before it returns to the main menu or starts a new game.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultLayer : BaseLayer
{
    public Button BackMainBtn;
    public Button RestartBtn;
    public Button NextPassBtn;
    public Button TeachBtn;
    public FireUI fireUI;
    [Header("达成的大星星数量")]
    public List<GameObject> stars;
    [Header("进度条上显示的小星星数量")]
    public List<GameObject> sliderStars;
    [Header("结算进度条")]
    public Slider resultSlider;
    [Header("成功显示")]
    public GameObject scusses;
    [Header("失败显示")]
    public GameObject failed;
    [Header("失败时金币不足提示击毁堡垒赚取更多金币")]
    public GameObject NoCoinTip;
    [Header("失败时金币足够提示升级火力")]
    public GameObject HaveCoinTip;
    /// <summary>
    /// Target fill copied from UIMgr.sliderValue in OnEnable. Update stops growing the slider once
    /// it reaches this value.
    /// </summary>
    private float value = 0;
    /// <summary>
    /// Per-frame slider step, set to value / fillFrames in OnEnable.
    /// </summary>
    private float everyNum = 0;
    /// <summary>
    /// These flags make each star's sound and activation fire only once per showing. OnEnable
    /// clears them.
    /// </summary>
    bool isAdd1 = false;
    bool isAdd2 = false;
    bool isAdd3 = false;
    [Header("关卡显示父节点")]
    public Transform _Lv_pos;
    [Header("关卡显示")]
    public List<GameObject> Lv_shows;
    [Header("boss关卡显示")]
    public List<GameObject> Lv_boss;
    [Header("关卡数字显示")]
    public List<Text> Lv_T;
    [Header("当前为第一关时隐藏箭头")]
    public GameObject image_1;
    [Header("本局获得金币数量显示--->百位")]
    public Text num_baiwei;
    [Header("本局获得金币数量显示--->十位")]
    public Text num_shiwei;
    [Header("本局获得金币数量显示--->个位")]
    public Text num_gewei;
    [Header("升级教学UI")]
    public GameObject upTeachUI;
    [Header("结算界面点击教学按钮显示的UI")]
    public GameObject TeachUIshow;

    /// <summary>
    /// Number of frames the bar fill is split across. Update adds value/fillFrames per frame, so a
    /// fill of 1.0 takes 100 frames, e.g. 0.6 adds 0.006 per frame.
    /// </summary>
    private int fillFrames = 100;
    [Header("当前关卡---->此为通关已增加的关卡----假关卡")]
    public int _Lv=1;
    [Header("当前关卡----真关卡")]
    public int r_Lv = 1;
    /// <summary>
    /// Position that the cube pool and the player cube are moved to on every button press.
    /// </summary>
    Vector3 startV3 = new Vector3(0, 0, 3);
    private void OnEnable()
    {
        TeachUIshow.SetActive(false);
        MonoSingleton<UserData>.Instance.isBoss = false;
        // The counter goes up on every enable, so the upgrade tutorial panel appears only when
        // this increment makes it exactly 1.
        AppData.Instance.teachTimes += 1;
        BackMainBtn.enabled = true;
        RestartBtn.enabled = true;
        NextPassBtn.enabled = true;
        upTeachUI.SetActive(false);
        if (AppData.Instance.teachTimes == 1)
        {
            SDKTool._instan.FirebaseStatistics(0);
            upTeachUI.SetActive(true);
        }
        RestartBtn.gameObject.SetActive(false);
        NextPassBtn.gameObject.SetActive(false);
        _Lv_pos.localPosition = Vector3.zero;
        MonoSingleton<UIMgr>.Instance.ChangeCoinNum(MonoSingleton<UIMgr>.Instance.getCoinNum);
        // Splits the round's coins into digits, e.g. 257 gives 2, 5 and 7. A total of 1000 or more
        // puts several digits in the hundreds label, e.g. 1234 shows "12".
        int num_baiwei1 = MonoSingleton<UIMgr>.Instance.getCoinNum / 100;
        int num_shiwei1 = (MonoSingleton<UIMgr>.Instance.getCoinNum%100)/10;
        int num_gewei1 = MonoSingleton<UIMgr>.Instance.getCoinNum % 10;
        num_baiwei.text = num_baiwei1.ToString();
        num_shiwei.text = num_shiwei1.ToString();
        num_gewei.text = num_gewei1.ToString();
        // Zeroed after it has been displayed and passed to ChangeCoinNum, so the next round counts
        // from zero.
        MonoSingleton<UIMgr>.Instance.getCoinNum = 0;
        fireUI.RefreshLv();
        failed.SetActive(false);
        NoCoinTip.SetActive(false);
        HaveCoinTip.SetActive(false);
        scusses.SetActive(false);
        everyNum = 0;
        isAdd1 = false;
        isAdd2 = false;
        isAdd3 = false;
        resultSlider.value = 0;
        value = MonoSingleton<UIMgr>.Instance.sliderValue;
        everyNum = value / fillFrames;
        // Cleared once it has been read, so enabling the screen again without a new round gives an
        // empty bar and no stars.
        MonoSingleton<UIMgr>.Instance.sliderValue = 0;
        // The loop uses stars.Count to index sliderStars, so sliderStars needs at least as many
        // entries. Update also indexes 0 to 2 in both lists.
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].SetActive(false);
            sliderStars[i].SetActive(false);
        }
        // A fill below 1 counts as a failure and shows Restart. A full bar counts as a success and
        // shows Next.
        if (value < 1)
        {
            RestartBtn.gameObject.SetActive(true);
            NextPassBtn.gameObject.SetActive(false);
            // NoCoinTip shows only when the fire upgrade costs more than the coins held. Equal
            // amounts count as enough and show HaveCoinTip.
            if (MonoSingleton<UserData>.Instance._upLvInfo1.FirePrice> AppData.Instance.coinNum)
            {
                NoCoinTip.SetActive(true);
            }
            else
            {
                HaveCoinTip.SetActive(true);
            }
            scusses.SetActive(false);
            failed.SetActive(true);

            //失败显示--进度条
            _Lv_pos.localPosition=Vector3.zero;
            
            // _Lv, taken from m_lvId, drives the label numbers. r_Lv, taken from lvId, drives the
            // boss markers and whether the first slot is visible.
            _Lv = AppData.Instance.m_lvId+1;
            r_Lv = AppData.Instance.lvId;
            // On the failure path, both level 0 and level 1 hide the arrow and the first slot.
            if (r_Lv==1||r_Lv==0)
            {
                image_1.SetActive(false);
                Lv_shows[0].SetActive(false);
            }
            else
            {
                image_1.SetActive(true);
                Lv_shows[0].SetActive(true);
            }
            // Failure mapping from r_Lv % 5 to the one active Lv_boss index: 0→0, 1→none, 2→3,
            // 3→2, 4→1. For example, r_Lv 7 gives 2, so Lv_boss[3] is shown.
            if (r_Lv%5 == 0)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==0)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            else if (r_Lv%5 == 1)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    Lv_boss[i].SetActive(false);
                }
            }else if (r_Lv%5 == 2)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==3)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            else if (r_Lv%5 == 3)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==2)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            else if (r_Lv%5 == 4)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==1)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }

            // Overrides the mapping above so that levels 0 and 1 show no boss marker, even though
            // 0 % 5 == 0 would light index 0.
            if (r_Lv==1||r_Lv==0)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    Lv_boss[i].SetActive(false);
                }
            }
            
            // Labels start one below _Lv. For example, m_lvId 4 gives _Lv 5 and labels 4, 5, 6…,
            // so Lv_T[1] shows m_lvId + 1.
            _Lv--;
            for (int i = 0; i < Lv_T.Count; i++)
            {
                    Lv_T[i].text = _Lv.ToString();
                    _Lv++;
            }

            // Slot 1 is drawn at full size and the others at 0.8, which highlights the slot whose
            // label is m_lvId + 1.
            for (int i = 0; i < Lv_shows.Count; i++)
            {
                if (i==1)
                {
                    Lv_shows[i].transform.localScale = new Vector3(1f, 1f, 1f);

                }
                else
                {
                    Lv_shows[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                
                
            }
        }
        else
        {
            RestartBtn.gameObject.SetActive(false);
            NextPassBtn.gameObject.SetActive(true);
            scusses.SetActive(true);
            failed.SetActive(false);
            NoCoinTip.SetActive(false);
            HaveCoinTip.SetActive(false);
            _Lv = AppData.Instance.m_lvId+1;
            r_Lv = AppData.Instance.lvId;
            // On the success path only level 1 hides the arrow and first slot; level 0 keeps them.
            if (r_Lv==1)
            {
                image_1.SetActive(false);
                Lv_shows[0].SetActive(false);
            }
            else
            {
                image_1.SetActive(true);
                Lv_shows[0].SetActive(true);
            }
            // Success mapping: 0→1, 1→0, 2→none, 3→3, 4→2. For example, r_Lv 8 gives 3, so
            // Lv_boss[3] is shown.
            if (r_Lv%5 == 0)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==1)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            else if (r_Lv%5 == 1)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==0)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }else if (r_Lv%5 == 2)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    Lv_boss[i].SetActive(false);
                }
            }
            else if (r_Lv%5 == 3)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==3)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            else if (r_Lv%5 == 4)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    if (i==2)
                    {
                        Lv_boss[i].SetActive(true);
                    }
                    else
                    {
                        Lv_boss[i].SetActive(false);
                    }
                }
            }
            
            // Suppresses all boss markers for level 1 only.
            if (r_Lv==1)
            {
                for (int i = 0; i < Lv_boss.Count; i++)
                {
                    Lv_boss[i].SetActive(false);
                }
            }
            
            
            
            // Labels start two below _Lv. For example, m_lvId 4 gives 3, 4, 5…, so the label
            // m_lvId + 1 sits in Lv_shows[2], which the slide below brings into focus.
            _Lv-=2;
            for (int i = 0; i < Lv_T.Count; i++)
            {
                    Lv_T[i].text = _Lv.ToString();
                    _Lv++;
            }
            for (int i = 0; i < Lv_shows.Count; i++)
            {
                if (i==1)
                {
                    Lv_shows[i].transform.localScale = new Vector3(1f, 1f, 1f);

                }
                else
                {
                    Lv_shows[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                
            }
            // Stops the scale sequence from starting again while one is still running. The
            // sequence's last callback clears it.
            bool isScaleCoin = false;
            Vector3[] path = new Vector3[2];
            path[0]=new Vector3(0, 0f, 0f);
            path[1]=new Vector3(-131, 0f, 0f);
            // Slides the label row 131 units left over 0.2 s. When the slide completes, slot 1
            // shrinks to 0.8 and then slot 2 grows to full size, 0.1 s each, moving the highlight
            // onto the next level.
            Tweener tweenPath = _Lv_pos.DOLocalPath(path, 0.2f);
            tweenPath.OnComplete(() =>
            {
                if (!isScaleCoin)
                {
                    isScaleCoin = true;
                    Sequence s = DOTween.Sequence();
                    
                    s.Append(Lv_shows[1].transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.1f));
                    s.Append(Lv_shows[2].transform.DOScale(new Vector3(1, 1, 1), 0.1f));
                    s.AppendCallback(() => { isScaleCoin = false; });
                }
                tweenPath.onPause?.Invoke();
            });
            // The ease is set on the same tweener right after it is created, before it starts
            // playing.
            tweenPath.SetEase(Ease.Linear);
        } 
        // Statistics event 4 is sent on every enable, after either branch.
        SDKTool._instan.FirebaseStatistics(4);
    }
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        // Marks the player as dead and stopped. gogo is set false again after Info(), so it is
        // false when OnShow returns no matter what Info does.
        MonoSingleton<Player>.Instance.isDeath = true;
        MonoSingleton<Player>.Instance.gogo = false;
        // Replaces the global physics gravity with a fixed downward value that stays in effect
        // after this screen closes.
        Physics.gravity = new Vector3(0,-39.8f,0);
        MonoSingleton<SelfDestruction>.Instance.Initialize();
        MonoSingleton<PlayerTrigger>.Instance.ShowOrHide(true);
        MonoSingleton<Player>.Instance.Info();
        MonoSingleton<Player>.Instance.gogo = false;
        MonoSingleton<Player>.Instance.GameYes = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Stops once the slider has reached the target. With a target of 0 this returns at once,
        // and no stars or sounds appear.
        if (resultSlider.value>=value)
        {
            return;
        }
        resultSlider.value += everyNum;
        // Thresholds 0.3, 0.5 and 1.0 each light star 0, 1 or 2 once, with a sound. For example, a
        // target of 0.6 lights only the first two stars.
        if (resultSlider.value >= 0.3f&&isAdd1==false)
        {
            isAdd1 = true;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Star);
            stars[0].SetActive(true);
            sliderStars[0].SetActive(true);
        }
        if (resultSlider.value >= 0.5f&&isAdd2==false)
        {
            isAdd2 = true;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Star);
            stars[1].SetActive(true);
            sliderStars[1].SetActive(true);
        }
        if (resultSlider.value >= 1f&&isAdd3==false)
        {
            isAdd3 = true;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Star);
            stars[2].SetActive(true);
            sliderStars[2].SetActive(true);
        }
    }
    /// <summary>
    /// 结算界面教学关闭按钮
    /// </summary>
    public void CloseTeachBtn()
    {
        // Raising teachTimes here means the next OnEnable increment lands past 1, so the tutorial
        // panel stays hidden on later result screens.
        fireUI.UpPower();
        upTeachUI.SetActive(false);
        AppData.Instance.teachTimes += 1;
    }

    /// <summary>
    /// 结算界面显示教学UI
    /// </summary>
    public void ShowTeachUI()
    {
        UIPool._instance.RestoreUpAnima();
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        TeachUIshow.SetActive(true);
    }

    /// <summary>
    /// 关闭教学UI的关闭按钮
    /// </summary>
    public void CloseTeachUI()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        TeachUIshow.SetActive(false);
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="btn"></param>
    public void OnBtnListener(GameObject btn)
    {
        // This common reset runs before the name check, so it happens for any button, including
        // one whose name matches no branch below.
        UIPool._instance.RestoreUpAnima();
        ChangeWaterColor.Instance.ChangePoint(true);
        ChangeWaterColor.Instance.ChangeColor();
        CubePool._instance.transform.position = startV3;
        MonoSingleton<Player>.Instance.cube.position = startV3;
        MonoSingleton<Player>.Instance.RestorePool();
        if (btn.gameObject.name == "BackMainBtn")
        {
            // Returning to the menu sets the current level to the highest level reached before the
            // main layer is shown.
            AppData.Instance.lvId = AppData.Instance.lvIdMax;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
            MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.LayerMain);
            BackMainBtn.enabled = false;
            
            MonoSingleton<Player>.Instance.OnAgain(true);
            MonoSingleton<UIMgr>.Instance.ShowDiamondInfo(true);
        }

        if (btn.gameObject.name == "NextPassBtn")
        {
            SDKTool._instan.FirebaseStatistics(7);
            AppData.Instance.lvId = AppData.Instance.lvIdMax;
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
            MonoSingleton<UIMgr>.Instance.HideLayer(Enums.LayerId.ResultLayer);
            BackMainBtn.enabled = false;
            MonoSingleton<Player>.Instance.OnAgain(true);
            MonoSingleton<UIMgr>.Instance.ShowDiamondInfo(false);
            MainLayer.Instance.StartGame(true);
            MonoSingleton<UIMgr>.Instance.StatGame();
            
        }
        if (btn.gameObject.name == "RestartBtn")
        {
            SDKTool._instan.FirebaseStatistics(8);
            // After a success, Restart steps lvId back to lvIdMax - 1 and decrements m_lvId to
            // replay the level just cleared. For example, lvIdMax 6 gives lvId 5. After a failure
            // lvId is left unchanged, and lvIdMax 0 forces lvId to 0.
            if (AppData.Instance.lvIdMax != 0)
            {
                if (MonoSingleton<UIMgr>.Instance.SuccessGame)
                {
                    AppData.Instance.lvId = AppData.Instance.lvIdMax-1;
                    AppData.Instance.m_lvId--;
                }
                
                
            }
            else
            {
                AppData.Instance.lvId = 0;
            }
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
            MonoSingleton<UIMgr>.Instance.HideLayer(Enums.LayerId.ResultLayer);
            BackMainBtn.enabled = false;
            MonoSingleton<Player>.Instance.OnAgain(true);
            MonoSingleton<UIMgr>.Instance.ShowDiamondInfo(false);
            MainLayer.Instance.StartGame(true);
            MonoSingleton<UIMgr>.Instance.StatGame();
        }
        // Cleared after every press, after the Restart branch has read it.
        MonoSingleton<UIMgr>.Instance.SuccessGame = false;

    }
}
