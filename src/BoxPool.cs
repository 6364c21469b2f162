/*
 * Pools box markers in one shared pool keyed pool_BoxItemPool. Create places a unit under the
 * given transform on a fixed ground height and copies that transform's rotation. Boxes created
 * normally are tracked in boxItemList, and Initialize, run on enable, returns all of them to the
 * pool. Boxes created as hidden are parked in the idle container and tracked in boxItemList2 until
 * StartRestore returns them.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class BoxPool : BaseBehavior
{
    //对象池
    public static BoxPool _instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_BoxItemPool;

    /// <summary>
    /// 预制
    /// </summary>
    [Header("预制")]
    public GameObject boxItemPrefab;//"工厂"

    /// <summary>
    /// 当前生成的列表
    /// </summary>
    [Header("生成的列表")]
    public List<BoxItem> boxItemList;

    [Header("生成的列表2，只用一次")]
    public List<BoxItem> boxItemList2;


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

    protected override void OnUpdate()
    {
    }

    private void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        // Returns every tracked box to the pool before the list is replaced.
        if (boxItemList.Count != 0)
        {
            for (int i = 0; i < boxItemList.Count; i++)
            {
                boxItemList[i].restore();
            }
        }
        boxItemList = new List<BoxItem>();
    }

    public void StartRestore()
    {
        for (int i = 0; i < boxItemList2.Count; i++)
        {
            boxItemList2[i].restore();
        }
        boxItemList2 = new List<BoxItem>();
    }

    public void Create(Transform otherObj,bool hide = false)
    {
        // The pool is looked up and its template set on every call, so all boxes share one pool.
        m_BoxItemPool = Singletons.Get<Pool_Comp>("pool_BoxItemPool");
        m_BoxItemPool.getList<BoxItem>().setTemplate(boxItemPrefab);
        m_BoxItemPool.transform.parent = transform;
        BoxItem objs = m_BoxItemPool.takeUnit<BoxItem>();

        m_BoxItemPool.transform.localPosition = position;
        m_BoxItemPool.transform.localScale = scale;
        objs.transform.localScale = scale;
        // x and z follow the target while y is fixed at -0.51. For example, a target at (3, 2, 8)
        // yields a box at (3, -0.51, 8).
        objs.transform.position = new Vector3(otherObj.position.x, -0.51f, otherObj.position.z);
        objs.transform.rotation = otherObj.rotation;
        if (hide)
        {
            objs.gameObject.SetActive(false);
            objs.transform.SetParent(m_BoxItemPool.m_idle.transform);
            // Box pools do not reset this list on enable, so hidden boxes stay here until
            // StartRestore runs.
            boxItemList2.Add(objs.GetComponent<BoxItem>());
        }
        else
        {
            objs.GetComponent<BoxItem>().Initialize();
            boxItemList.Add(objs.GetComponent<BoxItem>());
            objs.gameObject.SetActive(true);
        }
    }
}
