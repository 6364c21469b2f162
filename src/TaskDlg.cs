/*
 * Task dialog whose button handler routes by the clicked Button's name.
 */
using UnityEngine;
using UnityEngine.UI;
public class TaskDlg : BaseDlg
{
    void Start()
    {

    }


    void Update()
    {

    }

    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            // Plays the button sound, then closes this dialog through UIMgr by its DlgId.
            case "CloseBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);

                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.TaskDlg);
                break;
        }
    }
}
