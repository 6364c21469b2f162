using UnityEngine;
using UnityEngine.UI;
public class PlayerLayer : BaseLayer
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
    /// The case string must match the button's name exactly; the button returns to the main layer.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        switch (btn.name)
        {
            case "RetrrnMainBtn":
                MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.LayerMain);

                break;
        }
    }
}
