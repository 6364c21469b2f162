/*
 * Pooled coin with empty hooks; CoinPool moves it and returns it.
 */
using JalveTia.Pool;
using UnityEngine;
public class CoinItem : Pooled_BehaviorUnit
{

    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
        //加载完成前，由管理器调用进行初始化
    }

    protected override void OnUpdate()
    {
        //更新控制


    }

    private void FixedUpdate()
    {
    }

}
