/*
 * Manages pooled UI tip items with one Pool_Comp singleton per prefab, named Pool_ followed by the
 * prefab name. On enable it hands back the items already listed, then prewarms 50 items of every
 * prefab and restores them at once. Create takes a unit from the matching pool, parents it under a
 * target and records it for later restore. Hidden units go in uiItemList2 and shown ones in
 * uiItemList; prefab 0 and prefab 1 units also go in upAnimaList and teachUIList. Each Restore
 * method hands its units back and starts a fresh list.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;

public class UIPool : BaseBehavior
{
    public static UIPool _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp m_UIItemPool;

    [Header("预制")]
    public List<GameObject> uiItemPrefab;

    [Header("生成的列表")]
    public List<UIItem> uiItemList;

    [Header("生成的列表2，只用一次")]
    public List<UIItem> uiItemList2;

    [Header("保存升级动画的专用列表")]
    public List<UIItem> upAnimaList;

    [Header("保存教学动画的专用列表")]
    public List<UIItem> teachUIList;

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
    }

    private void OnEnable()
    {
        // Initialize runs first, so items made during an earlier enable are handed back before new
        // ones are created.
        Initialize();
        StartCreate();
    }

    public void Initialize()
    {
        //清除当前生成的预制体
        if (uiItemList.Count != 0)
        {
            for (int i = 0; i < uiItemList.Count; i++)
            {
                uiItemList[i].restore();
            }
        }
        uiItemList = new List<UIItem>();
    }

    /// <summary>
    /// 开始生成对象
    /// </summary>
    private void StartCreate()
    {
        for (int j = 0; j < uiItemPrefab.Count; j++)
        {
            // For example, three prefabs give 150 Create calls. All of them are hidden, so
            // StartRestore below hands every one back to its pool.
            for (int i = 0; i < 50; i++)
            {
                Create(j, this.transform, true);
            }
        }

        StartRestore();
    }

    /// <summary>
    /// 开始清除所有生成的飘字
    /// </summary>
    public void StartRestore()
    {
        RestoreTeachUI();

        RestoreUpAnima();

        //可以清空的列表2
        if (uiItemList2.Count != 0)
        {
            for (int i = 0; i < uiItemList2.Count; i++)
            {
                uiItemList2[i].restore();
            }
        }
        uiItemList2 = new List<UIItem>();
    }

    public UIItem Create(int _id, Transform target, bool hide = false)
    {
        // Pools are keyed by prefab name, so prefabs with the same name share one pool.
        string samplePoolName = "Pool_" + uiItemPrefab[_id].name;

        // Singletons.Get creates the pool's GameObject on its first use. The template is set again
        // on every call.
        m_UIItemPool = Singletons.Get<Pool_Comp>(samplePoolName);
        m_UIItemPool.getList<UIItem>().setTemplate(uiItemPrefab[_id]);

        // Reparenting on every call keeps each pool's GameObject under UIPool, and the two lines
        // after the take reset it to zero local position and unit scale.
        m_UIItemPool.transform.parent = this.transform;
        var unit = m_UIItemPool.takeUnit<UIItem>();
        m_UIItemPool.transform.localPosition = Vector3.zero;
        m_UIItemPool.transform.localScale = new Vector3(1, 1, 1);

        // Resetting the local transform places the item exactly on the target's origin.
        unit.transform.parent = target;
        unit.transform.localScale = new Vector3(1, 1, 1);
        unit.transform.localPosition = Vector3.zero;
        unit.transform.localRotation = Quaternion.identity;

        if (hide)
        {
            // Hidden units move under the pool's m_idle object instead of the target and are not
            // activated.
            unit.transform.SetParent(m_UIItemPool.m_idle.transform);
            uiItemList2.Add(unit.GetComponent<UIItem>());
        }
        else
        {
            uiItemList.Add(unit.GetComponent<UIItem>());
            unit.gameObject.SetActive(true);
        }

        //生成如果是升级动画，则将之加到一个专用的列表中
        if (_id == 0)
        {
            upAnimaList.Add(unit);
        }

        //生成如果为教学UI，则将之加到一个专用的列表中
        if (_id == 1)
        {
            teachUIList.Add(unit);
        }

        return unit;
    }

    /// <summary>
    /// 清除掉所有已生成的升级动画
    /// </summary>
    public void RestoreUpAnima()
    {
        // The Count check only skips the loop; an empty list is still replaced by a new one.
        if (upAnimaList.Count != 0)
        {
            for (int i = 0; i < upAnimaList.Count; i++)
            {
                upAnimaList[i].restore();
            }
        }
        upAnimaList = new List<UIItem>();
    }

    /// <summary>
    /// 清除所有已生成教学UI
    /// </summary>
    public void RestoreTeachUI()
    {
        if (teachUIList.Count != 0)
        {
            for (int i = 0; i < teachUIList.Count; i++)
            {
                teachUIList[i].restore();
            }
        }
        teachUIList = new List<UIItem>();
    }
}
