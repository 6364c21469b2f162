/*
 * Hands out missile effects from one named Pool_Comp. Create fetches and parents the pool, takes a
 * unit, places it at the first transform with the second transform's rotation, and starts it.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;

public class ArtilleryEffectsPool : BaseBehavior
{
    public static ArtilleryEffectsPool _instance;


    [Tooltip("组件对象池")]
    private Pool_Comp m_ArtilleryPool;


    [Header("预制")]
    public GameObject artilleryEffectsPrefab;

    [Header("生成的导弹列表")]
    public List<ArtilleryEffectsItem> artilleryEffectsList;

    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1f, 1f, 1f);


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
    }

    public void Initialize()
    {
        // m_ArtilleryPool is null until the first Create, so an enable before any shot skips the
        // restore; after that, every unit under m_work is restored.
        if (m_ArtilleryPool != null && m_ArtilleryPool.m_work.childCount != 0)
        {
            for (int i = 0; i < m_ArtilleryPool.m_work.childCount; i++)
            {
                m_ArtilleryPool.m_work.GetChild(i).GetComponent<ArtilleryEffectsItem>().restore();
            }
        }
    }

    /// <summary>
    /// Artillery passes its launcher as effectsPoint1 and its own transform as effectsPoint2. The
    /// effect therefore starts at the launcher but faces along the Artillery object's rotation.
    /// </summary>
    public void Create(Transform effectsPoint1,Transform effectsPoint2)
    {
        m_ArtilleryPool = Singletons.Get<Pool_Comp>("pool_artilleryEffectsPrefab");
        m_ArtilleryPool.getList<ArtilleryEffectsItem>().setTemplate(artilleryEffectsPrefab);
        m_ArtilleryPool.transform.parent = transform;

        var effectsItem = m_ArtilleryPool.takeUnit<ArtilleryEffectsItem>();

        m_ArtilleryPool.transform.localPosition = position;
        m_ArtilleryPool.transform.localScale = scale;
        effectsItem.transform.localScale = scale;

        effectsItem.transform.position = effectsPoint1.position;
        effectsItem.transform.rotation = effectsPoint2.rotation;
        
        effectsItem.GetComponent<ArtilleryEffectsItem>().Initialize();
    }
}
