/*
 * First-run dialog that types out its Text one character at a time once the entry animation
 * finishes, then reveals the OK image and button. Pressing OK records that the dialog has been
 * seen and closes it through UIMgr.
 */
using UnityEngine;
using UnityEngine.UI;
public class FirstTimeDlg : BaseDlg
{
    [Header("进场动画")]
    public Animation firstTimeAnimIn;

    [Header("说话的动画")]
    public Animation zhujie2;

    /// <summary>
    /// 总文本
    /// </summary>
    private string content;

    public Text textTest;

    /// <summary>
    /// 计时器
    /// </summary>
    private float timer = 0;

    /// <summary>
    /// 字间隔
    /// </summary>
    private float secondsPerChar = 0.05f;

    private int currentPos = 0;

    /// <summary>
    /// 是否激活
    /// </summary>
    private bool isActive = false;

    public GameObject okImg;
    public GameObject OkBtn;
    private void OnEnable()
    {

        OkBtn.SetActive(false);
        okImg.SetActive(false);
        // The text set on the component is taken as the full message and the component is cleared,
        // so typing starts from empty.
        content = textTest.text;
        textTest.text = string.Empty;
        // Starting at one full interval makes the first character appear on the first typing
        // frame.
        timer = secondsPerChar;
        currentPos = 0;

        firstTimeAnimIn.Play("FirstTimeAnimIn");
        // isActive turns true only in UIMgr's completion callback, so Update types nothing while
        // the entry animation plays.
        StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimBack(firstTimeAnimIn, "FirstTimeAnimIn", () =>
        {
            zhujie2.Play("Zhujie2");
            isActive = true;
        }));
    }

    void Update()
    {
        if (isActive)
        {
            StartTyperEffect();
        }
    }

    private void StartTyperEffect()
    {
        timer += Time.deltaTime;
        // Subtracting the interval instead of zeroing keeps leftover time, with at most one
        // character per frame: timer 0.07 becomes 0.02 and needs just over 0.03 s more.
        if (timer > secondsPerChar)
        {
            timer -= secondsPerChar;
            currentPos += 1;
            textTest.text = content.Substring(0, currentPos);

            if (currentPos >= content.Length)
            {
                FinishTyperEffect();
                okImg.SetActive(true);
                OkBtn.SetActive(true);
               
            }
        }
    }

    /// <summary>
    /// Stops typing, resets the counters and writes the whole message so the Text ends complete.
    /// </summary>
    private void FinishTyperEffect()
    {
        isActive = false;
        timer = secondsPerChar;
        currentPos = 0;
        textTest.text = content;
    }

    /// <summary>
    /// Setting firtTimeBool stops MainLayer.Start from opening this dialog again.
    /// </summary>
    public void OkBtnClick()
    {
        AppData.Instance.firtTimeBool = true;
        MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.FirtTime);
    }
}
