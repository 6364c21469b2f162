/*
 * A pooled box marker that copies CubePool's boxObj rotation every frame and returns itself to the
 * pool after 30 updates.
 */
using JalveTia.Pool;
using UnityEngine;

public class BoxItem : Pooled_BehaviorUnit
{
    public Color startColor;
    int time1;

    Vector3 s3 = new Vector3(0.03f, 0.03f, 0.03f);
    Color color2;

    public void Initialize()
    {
    }

    protected override void OnInitFirst()
    {
        time1 = 0;
    }

    /// <summary>
    /// 初始化第二次阶段方法，让子类实现初始化
    /// </summary>
    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
        transform.rotation = CubePool._instance.boxObj.rotation;
        time1 += 1;
        if (time1 % 30 == 0)
        {
            // Zeroed before restore so a reused box lives 30 frames again.
            time1 = 0;
            restore();
        }
    }
}
