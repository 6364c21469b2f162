using UnityEngine;
using UnityEngine.UI;
public class SetDlg : BaseDlg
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
    /// Only a button named exactly CloseBtn reacts; it closes through DlgId.DlgSet.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        switch (button.name)
        {
            case "CloseBtn":
               MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
                MonoSingleton<UIMgr>.Instance.DelDlg(Enums.DlgId.DlgSet);
                break;
        }
    }
}
