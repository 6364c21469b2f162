using UnityEngine;
using UnityEngine.UI;

public class RankDlg : BaseDlg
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
    /// Only a button named CloseBtn reacts; any other button wired here is ignored.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            case "CloseBtn":
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.RankDlg);
                break;
        }
    }

}
