/*
 * A pooled hit or explosion effect that counts its own update ticks, leaves HitPool's active list
 * after 120 ticks and restores itself; Initialize rearms it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class HitItem : JalveTia.Pool.Pooled_BehaviorUnit
{

    private int time1 = 0;
    public List<GameObject> bombList;

    bool go = true;

    protected override void OnInitFirst()
    {
    
    }
    
    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        if(go)
        {
            time1++;

            // time1 is incremented before the test, so restore runs on tick 120, and go stops it
            // from running again.
            if(time1 % 120 == 0)
            {
                go = false;
                time1 = 0;
                HitPool._instance.hitItemList.Remove(this);
                restore();
            }
        }
    }

    //初始化
    public void Initialize(bool change = false, int colorId = 0)
    {
        time1 = 0;
     
        go = true;
      
        if (change)
        {
            // HitPool passes change = true only for Bomb effects, which tints both particle
            // systems with the cube colour at colorId.
            bombList[0].GetComponent<ParticleSystem>().startColor = CubePool._instance.cubeColorList[colorId];
            bombList[1].GetComponent<ParticleSystem>().startColor = CubePool._instance.cubeColorList[colorId];
        }
    }




}
