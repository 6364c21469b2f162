using UnityEngine;
using UnityEngine.UI;

public class DailyDlg : BaseDlg
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Dispatches on the button's GameObject name, so a renamed button matches no case and does
    /// nothing. GetBtn and CloseBtn both just close.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            case "GetBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.DailyDlg);

                break;
            case "CloseBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.DailyDlg);

                break;
        }
    }
}
