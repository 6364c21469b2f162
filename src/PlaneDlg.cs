using UnityEngine;
using UnityEngine.UI;
public class PlaneDlg : BaseDlg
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
    /// Both GetBtn and ReturnBtn play the click sound and close this dialog. The names must match
    /// the scene buttons exactly.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            case "GetBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.PlaneDlg);
                break;

            case "ReturnBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.PlaneDlg);
                break;
        }
    }
}
