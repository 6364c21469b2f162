/*
 * Spawns bullet-hit and cube-vanish effects from component pools keyed by prefab name and tracks
 * the live ones. On enable it restores any effects still listed, then takes 30 of each type hidden
 * and restores them at once, so units are built before play. Visible effects go into hitItemList,
 * which each HitItem leaves when it expires; hidden ones go into hitItemList2 and are released
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitPool : JalveTia.Comp.BaseBehavior
{
    public static HitPool _instance;

    [Tooltip("组件对象池")]
    JalveTia.Pool.Pool_Comp m_hitPool;

    [Header("子弹打到砖块特效")]
    public GameObject hitPrefab;
    [Header("砖块消失特效")]
    public GameObject cubeEffectsPrefab;

    [Header("生成的特效的列表")]
    public List<HitItem> hitItemList;
    [Header("生成的特效的列表2,只用一次")]
    public List<HitItem> hitItemList2;

    Vector3 position = Vector3.zero;
    Vector3 scale = new Vector3(1f, 1f, 1f);
    bool change = false;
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
        Initialize();
        StattCreate();
    }

    /// <summary>/// 初始化/// </summary>
    public void Initialize()
    {
        if (hitItemList.Count != 0) 
        {
            for (int i = 0; i < hitItemList.Count; i++)
            {
                hitItemList[i].restore();
            }
        } 
        // Restored effects are dropped by replacing the list instead of waiting for each to
        // expire.
        hitItemList = new List<HitItem>();
      
    }

    //开始生成
    void StattCreate()
    {
        // Placement does not matter here, since every unit is hidden and restored right after.
        for (int i = 0; i < 30; i++)
        {
            Create(Enums.EffectsId.Bomb, transform.localPosition, 0, true);
            Create(Enums.EffectsId.HitItem, transform.localPosition, 0, true);
        }

        StartRestore();
        
    }

    /// <summary>/// 创建生成对象/// </summary>
    public void Create(Enums.EffectsId effectsId ,Vector3 worldPos,int colorId = 0, bool hide = false)
    {
        GameObject go = null;
        if(effectsId == Enums.EffectsId.HitItem)
        {
            go = hitPrefab;
            change = false;
        }
        if(effectsId == Enums.EffectsId.Bomb)
        {
            go = cubeEffectsPrefab;
            change = true;
        }

        // Each call looks up the pool by prefab name and sets that prefab as its template, so
        // prefabs with distinct names draw from separate pools.
        m_hitPool = JalveTia.Comp.Singletons.Get<JalveTia.Pool.Pool_Comp>(go.name);
        // 只有一个模板时不用包括名字
        m_hitPool.getList<HitItem>().setTemplate(go);

        m_hitPool.transform.parent = this.transform;

        HitItem item = m_hitPool.takeUnit<HitItem>();

        m_hitPool.transform.localPosition = position;
        m_hitPool.transform.localScale = scale;

        item.transform.localScale = scale;
        item.transform.position = worldPos;
        // World position is set first and local z is then cut by 0.3, which offsets the effect 0.3
        // local units along the parent's z axis from the hit point.
        item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, item.transform.localPosition.z - 0.3f);
        

        item.GetComponent<HitItem>().Initialize(change, colorId);
        
        if (hide)
        {
            item.gameObject.SetActive(false);
            hitItemList2.Add(item.GetComponent<HitItem>());
           
        }
        else
        {
            item.gameObject.SetActive(true);
            hitItemList.Add(item.GetComponent<HitItem>());
           
        }


    }

    /// <summary>/// 开始释放/// </summary>
    void StartRestore()
    {
        for (int i = 0; i < hitItemList2.Count; i++)
        {
            hitItemList2[i].restore();
        }

        hitItemList2 = new List<HitItem>();
    }



}
