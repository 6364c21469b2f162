/*
 * Manages boss instances from per-prefab pools and spawns them at bossPoint. Each frame bossPoint
 * copies the player's rotation. On enable it returns any tracked bosses to the pool. It then
 * creates one hidden instance of every prefab and returns those right away, so each prefab's pool
 * holds an idle unit. A normal Create takes a unit, places it at bossPoint, initializes it with
 * the prefab index as its boss id and tracks it in bossItemList.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossPool : BaseBehavior
{
    [Header("boss出生的点")]
    public Transform bossPoint;

    //对象池
    public static BossPool _instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_BossItemPool;

    /// <summary>
    /// 预制
    /// </summary>
    [Header("预制")]
    public List<GameObject> bossItemPrefab;//"工厂"

    /// <summary>
    /// 当前生成的列表
    /// </summary>
    [Header("生成的列表")]
    public List<BossItem> bossItemList;

    [Header("生成的列表2，只用一次")]
    public List<BossItem> bossItemList2;

    [Header("Boss的ID")]
    public int id;


    Vector3 position = Vector3.zero;
    Vector3 scale = new Vector3(1, 1, 1);


    /// <summary>
    /// 初始化第一次阶段方法，让子类实现初始化
    /// </summary>
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    /// <summary>
    /// 初始化第二次阶段方法，让子类实现初始化
    /// </summary>
    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()//根据飞机转动而转为保持平稳
    {
        bossPoint.rotation = Player.Instance.transform.rotation;
    }

    private void OnEnable()
    {
        Initialize();
        StartCreate();
    }

    public void Initialize()
    {
        // Each tracked boss is returned before the list is replaced, so none stay active without
        // being tracked.
        if (bossItemList.Count != 0)
        {
            for (int i = 0; i < bossItemList.Count; i++)
            {
                bossItemList[i].restore();
            }
        }
        bossItemList = new List<BossItem>();
    }

    void StartCreate()
    {
        for (int i = 0; i < bossItemPrefab.Count; i++)
        {
            Create(i,true);
        }
        StartRestore();
    }

    public void StartRestore()
    {
        for (int i = 0; i < bossItemList2.Count; i++)
        {
            bossItemList2[i].restore();
        }
        bossItemList2 = new List<BossItem>();
    }

    /// <summary>
    /// 根据id生成
    /// </summary>
    /// <param name="_id"></param>
    public void Create(int _id, bool hide=false)
    {
        // Each prefab gets its own pool keyed by its name. A prefab named Boss0 would use
        // Pool_Boss0.
        String uName = "Pool_" + bossItemPrefab[_id].name;
        m_BossItemPool = Singletons.Get<Pool_Comp>(uName);
        m_BossItemPool.getList<BossItem>().setTemplate(bossItemPrefab[_id]);
        m_BossItemPool.transform.parent = transform;
        BossItem objs = m_BossItemPool.takeUnit<BossItem>();

        m_BossItemPool.transform.localPosition = position;
        m_BossItemPool.transform.localScale = scale;
        objs.transform.localScale = scale;
        objs.transform.position = bossPoint.position;
        objs.transform.rotation = bossPoint.rotation;
        if (hide)
        {
            objs.gameObject.SetActive(false);
            // Hidden units are parked under the pool's idle container, and StartRestore returns
            // them.
            objs.transform.SetParent(m_BossItemPool.m_idle.transform);
            bossItemList2.Add(objs.GetComponent<BossItem>());
        }
        else
        {
            // The prefab index becomes the boss id, so the prefab order must match BossItem's
            // movement cases 0 to 4.
            objs.GetComponent<BossItem>().Initialize(_id);
            bossItemList.Add(objs.GetComponent<BossItem>());
            objs.gameObject.SetActive(true);
        }
    }
}
