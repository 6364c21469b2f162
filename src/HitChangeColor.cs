/*
 * Flashes a set of models on a hit: ChangeBool starts a flash, and Update keeps materialList[1] on
 * every renderer in obj for a set number of frames before putting back materialList[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class HitChangeColor : MonoBehaviour
{
    [Header("模型")]
    public List<GameObject> obj;
    [Header("材质球")]
    public List<Material> materialList;

    [Header("改变")]
    public bool change = false;
    [Header("被击中一次闪烁的时间")]
    public int time1 = 3;

    [Header("颜色ID")]
    private int colorId = 0;
    private int time2 = 0;
    private int index ;

    private void OnEnable()
    {
        index = obj.Count;
        colorId = 0;
        changeColor2();
       
    }

    void Update()
    {
        ChangeColor();
    }

    void ChangeColor()
    {
        if (change)
        {
            
            colorId = 1;
            changeColor2();
           
            // Time is counted in frames, not seconds: with time1 = 3 the flash material is set on
            // frames 1 to 3 but reset within frame 3, so it is drawn for two frames.
            time2++;
            if (time2 >= time1)
            {
                colorId = 0;
                changeColor2();
                time2 = 0;
                change = false;
            }
        }
    }

    public void ChangeBool()
    {
        if (!change)
        {
            colorId = 0;
            changeColor2();
            time2 = 0;
            change = true;
        }
    }

    void changeColor2()
    {
        for (int i = 0; i < obj.Count; i++)
        {
            obj[i].GetComponent<Renderer>().material = materialList[colorId];
        }
    }

   
}
