/*
 * Main menu layer. Each time it is enabled it fills a strip of level labels, restores the tab view
 * from the toggles and picks an entry animation from the saved level and a first-logo flag. While
 * that flag is pending, Update waits 1.2 seconds before swapping to the main UI. The toggle
 * handler switches the tab panel and highlight image by GameObject name. The button handler opens
 * dialogs or starts a run. StartGame hides three AI players, can set up take-off, and sets the
 * player collider from the invincible flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MainLayer : BaseLayer
{
    /// <summary>
    /// Assigned in Awake, so the instance that woke last is the one referenced.
    /// </summary>
    public static MainLayer Instance;
    [Header("点击升级教学UI")]
    public GameObject upTeachUI;

    [Header("Toggle为选中时需要隐藏的底层图片")]
    public List<GameObject> toHideObjs;

    [Header("Toggle")]

    public List<Toggle> toggles;

    [Header("对应Toggle需要显示的UI")]
    public List<GameObject> showUIs;

    /// <summary>
    /// stopTime counts seconds for the first-logo delay in Update. isShow marks that an entry path
    /// has already run, so Update stops counting.
    /// </summary>
    private float stopTime = 0;
    private bool isShow = false;

    [Header("需要显示的任务UI等")]
    public GameObject UIobj;
    public Animation mainLayerAnim;

    [Header("关卡显示")]
    public List<Text> Lv_Show;

    [Header("boss关卡显示")]
    public List<GameObject> Lv_boss;

    /// <summary>
    /// Copied from AppData in OnEnable and advanced once per label, so afterwards it holds the
    /// start level plus Lv_Show.Count.
    /// </summary>
    [Header("当前显示的假关卡")]
    public int m_LvId;
    private void Awake()
    {
        Instance = this;
    }
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
    }

    [Header("第一关时不显示的对象")]
    public List<GameObject> firstObjs;

    private void OnEnable()
    {
        m_LvId = AppData.Instance.m_lvId;
        // Objects in firstObjs are hidden only when the saved level is 0 and shown for every other
        // level.
        if (m_LvId == 0)
        {
            foreach (var item in firstObjs)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in firstObjs)
            {
                item.SetActive(true);
            }
        }

        // Labels show consecutive numbers from the saved level, and the boss marker at the same
        // index is on when that number is a multiple of 5. Starting at 4 with three labels gives
        // 4, 5 (boss), 6. Lv_boss needs at least as many entries as Lv_Show.
        for (int i = 0; i < Lv_Show.Count; i++)
        {
            if (m_LvId % 5 == 0)
            {
                Lv_boss[i].SetActive(true);
            }
            else
            {
                Lv_boss[i].SetActive(false);
            }
            Lv_Show[i].text = (m_LvId).ToString();
            m_LvId++;
        }

        MonoSingleton<UIMgr>.Instance.SuccessGame = false;

        // Load reads lvId after its short wait, so the value set here decides its branch.
        AppData.Instance.lvId = AppData.Instance.lvIdMax;
        // The main UI starts hidden. It is revealed either by Load or after the first-logo delay
        // in Update.
        UIobj.SetActive(false);
        stopTime = 0;
        isShow = false;
        StartCoroutine(Load());
        // Restores the tabs by index, unlike OnBtnListener(Toggle), which matches by name. Each
        // toggle that is on shows its showUIs panel and keeps only the toHideObjs entry with the
        // same index. Panels of toggles that are off are hidden. If more than one toggle is on,
        // the last one decides toHideObjs.
        for (int i = 0; i < toggles.Count; i++)
        {
            if (toggles[i].isOn)
            {
                showUIs[i].SetActive(true);
                for (int j = 0; j < toHideObjs.Count; j++)
                {
                    if (i == j)
                    {
                        toHideObjs[j].SetActive(true);
                    }
                    else
                    {
                        toHideObjs[j].SetActive(false);
                    }
                }

            }
            else
            {
                showUIs[i].SetActive(false);
            }
        }

        ChangeWaterColor.Instance.ChangePoint(true);
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.01f);
        // lvId 0 plays MainLayerIn and sets isShow, so Update's delayed swap never starts.
        // Otherwise a pending first logo plays MainLayerIn and leaves the swap to Update, and
        // without it UIobj is shown at once with MainUI_In.
        if (AppData.Instance.lvId == 0)
        {
            mainLayerAnim.Play("MainLayerIn");

            isShow = true;
        }
        else
        {
            if (MonoSingleton<UserData>.Instance.isFirstLogo)
            {
                mainLayerAnim.Play("MainLayerIn");
            }
            else
            {
                UIobj.SetActive(true);
                mainLayerAnim.Play("MainUI_In");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only while the first logo is pending and nothing has been shown. After 1.2 s of
        // accumulated frame time it plays MainLayerOut, and when that finishes it reveals UIobj
        // with MainUI_In. Clearing the flag and setting isShow first keeps this from starting
        // twice.
        if (MonoSingleton<UserData>.Instance.isFirstLogo && !isShow)
        {

            stopTime += Time.deltaTime;
            if (stopTime >= 1.2f)
            {
                MonoSingleton<UserData>.Instance.isFirstLogo = false;
                isShow = true;
                stopTime = 0;
                mainLayerAnim.Play("MainLayerOut");
                StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(mainLayerAnim, "MainLayerOut", () =>
                {
                    UIobj.SetActive(true);
                    mainLayerAnim.Play("MainUI_In");
                }));
            }
        }
    }
    /// <summary>
    /// Unity calls Start once per component, unlike OnEnable, so the menu music and the first-time
    /// dialog start only on the first enable. The dialog opens while firtTimeBool is still false,
    /// which FirstTimeDlg sets on OK.
    /// </summary>
    void Start()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBG, true);
        if (!AppData.Instance.firtTimeBool)
        {
            MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.FirtTime);
        }
    }



    /// <summary>
    /// Shows the highlight image and panel whose names match the toggle and hides every other entry
    /// in toHideObjs and showUIs. A toggle with any other name changes nothing, not even the sound.
    /// </summary>
    public void OnBtnListener(Toggle toggle)
    {
        switch (toggle.name)
        {
            case "TaskToggle":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                foreach (var item in toHideObjs)
                {
                    if (item.name == "taskImage")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                foreach (var item in showUIs)
                {
                    if (item.name == "TaskUI")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);

                    }
                }

                break;
            case "FireToggle":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                foreach (var item in toHideObjs)
                {
                    if (item.name == "fireImage")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                foreach (var item in showUIs)
                {
                    if (item.name == "FireUI")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);

                    }
                }
                break;
            case "PlaneToggle":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                foreach (var item in toHideObjs)
                {
                    if (item.name == "planeImage")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                foreach (var item in showUIs)
                {
                    if (item.name == "PlaneUI")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);

                    }
                }
                break;
            case "RoleToggle":

                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                foreach (var item in toHideObjs)
                {
                    if (item.name == "roleImage")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                foreach (var item in showUIs)
                {
                    if (item.name == "RoleUI")
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Routes by the Button's GameObject name. Every branch plays the button sound, and every
    /// branch except StartBtn opens the matching dialog through UIMgr.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            case "StartBtn":
                {              

                    // Resets pre-run state and plays the diamond and main UI exit animations. Only
                    // after MainUI_Out finishes does it log the statistics event and call
                    // StartGame with take-off.
                    UIPool._instance.RestoreUpAnima();
                    MonoSingleton<UIMgr>.Instance.getCoinNum = 0;
                    ChangeWaterColor.Instance.ChangePoint(true);

                    MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                    MonoSingleton<DiamondInfo>.Instance.diamondInfoAnim.Play("DiamondInfoOut");
                    mainLayerAnim.Play("MainUI_Out");
                    StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(mainLayerAnim, "MainUI_Out", () =>
                    {
                        SDKTool._instan.FirebaseStatistics(1);
                        StartGame();
                    }));
                }
                break;

            case "TaskBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.TaskDlg);
                break;

            case "PlayerBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.PlayerDlg);
                break;

            case "PlaneBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.PlaneDlg);
                break;

            case "RankBtn":

                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.RankDlg);
                break;

            case "DailyBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DailyDlg);
                break;


        }
    }

    /// <summary>
    /// skipTakeOff true skips the take-off setup and applies only the shared reset below.
    /// aiPlayerList needs at least three entries.
    /// </summary>
    public void StartGame(bool skipTakeOff = false)
    {
        // The AI players are hidden on both paths, before the take-off branch.
        MonoSingleton<Player>.Instance.aiPlayerList[0].SetActive(false);
        MonoSingleton<Player>.Instance.aiPlayerList[1].SetActive(false);
        MonoSingleton<Player>.Instance.aiPlayerList[2].SetActive(false);
        // Only the default path switches to LayerRunIng and calls PlayTakeOff. With skipTakeOff
        // true the current layer and movement flags are left as they are.
        if (skipTakeOff == false)
        {
            MonoSingleton<Player>.Instance.moveStep = 0;
            MonoSingleton<UIMgr>.Instance.ShowDiamondInfo(false);
            MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.LayerRunIng);
            MonoSingleton<Player>.Instance.moveBool = true;
            MonoSingleton<Player>.Instance.rotationBoolUp = true;
            MonoSingleton<UIMgr>.Instance.PlayTakeOff();
        }

        MonoSingleton<Player>.Instance.GameYes = false;
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.BG_1, true);
        MonoSingleton<Player>.Instance.hangMu.endHuangMu.gameObject.SetActive(false);
        // The collider is set on every call, off while invincible so it registers no collisions
        // and on otherwise, so no earlier state carries over.
        if (!MonoSingleton<Player>.Instance.invincible)
        {
            MonoSingleton<Player>.Instance.playerObj.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            MonoSingleton<Player>.Instance.playerObj.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void ChangeSize()
    {

    }


}
