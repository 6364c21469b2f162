/*
 * Gives a GameObject three parameterless methods, each playing one fixed voice clip through the
 * SoundManager singleton; it keeps no state.
 */
using UnityEngine;

public class GOSound : MonoBehaviour
{
   
    void Start()
    {
        
    }

   
    void Update()
    {
        
    }

    public void Sound3()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.VO_3);
    }

    public void Sound2()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.VO_2);
    }

    public void Sound1()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.VO_Go);
    }
}
