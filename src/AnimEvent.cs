/*
 * Two parameterless public hooks: one plays the BoxPoen2 sound through SoundManager, the other
 * activates CubePool's jinBiTeXiao object.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour
{
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void BoxAnimSound2()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.BoxPoen2);
    }

    public void ShowJinBi()
    {
        CubePool._instance.jinBiTeXiao.SetActive(true);
    }
}
