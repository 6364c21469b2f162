/*
 * Owns the enemy bullet pools and the list of live bullets. On enable it restores and empties
 * bulletItemList. It then pre-creates 280 hidden bullets of twelve kinds, records them in
 * bulletItemList2 and calls restore on each before replacing that list. Create looks up one named
 * Pool_Comp per prefab, takes a unit, places it at the given transform and aims it at the player
 * object through AIBulletItem.Initialize. Bullets remove themselves from bulletItemList when they
 * recycle.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;

public class AiBulletPool : BaseBehavior
{

    /// <summary>
    /// Set in OnInitFirst. Bullets, enemies and the player reach the pool through this field, so it
    /// stays null until this component has initialised.
    /// </summary>
    public static AiBulletPool _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp m_aiBulletPool;

    [Header("子弹预制")]
    public List<GameObject> bulletPrefabList;

    [Header("生成的子弹的列表")]
    public List<AIBulletItem> bulletItemList;
    [Header("生成的子弹的列表2,只用一次")]
    public List<AIBulletItem> bulletItemList2;

    [Header("子弹颜色材质数组")]
    public List<Material> AIbulletMaterials;

    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1f, 1f, 1f);
    private Vector3 scale2 = new Vector3(0.2f, 0.2f, 0.2f);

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
		StartCreate();
	}

	public void Initialize()
    {
        for (int i = 0; i < bulletItemList.Count; i++)
        {
            bulletItemList[i].restore();
        }
        bulletItemList.Clear();
        bulletItemList = new List<AIBulletItem>();
    }

    public void StartCreate()
    {
        // The counts are 20 each of ids 2, 3, 4, 6, 10, 21, 11, 15, 16, 17 and 18, plus 60 of id
        // 5, for 280 bullets.
        for (int i = 0; i < 20; i++)
        {
            Create(2, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(3, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(4, transform, true);
        }
        for (int i = 0; i < 60; i++)
        {
            Create(5, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(6, transform, true);
        }
       
        for (int i = 0; i < 20; i++)
        {
            Create(10, transform, true);
            Create(21, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(11, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(15, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(16, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(17, transform, true);
        }
        for (int i = 0; i < 20; i++)
        {
            Create(18, transform, true);
        }

        for (int i = 0; i < bulletItemList2.Count; i++)
        {
            bulletItemList2[i].restore();
        }
        bulletItemList2 = new List<AIBulletItem>();
    }

    /// <summary>
    /// id indexes bulletPrefabList, so it must be below that list's count. The pool name is built
    /// from the prefab name, so prefabs with the same name share a pool, and the template is
    /// reassigned on every call. Hidden units are deactivated and go to bulletItemList2; visible
    /// ones are activated and join bulletItemList. Initialize runs in both cases, so
    /// Player.Instance must already exist.
    /// </summary>
    public AIBulletItem Create(int id, Transform targetPos, bool hide = false)
    {
        var poolName = "pool_AiBullet" + bulletPrefabList[id].name;
        m_aiBulletPool = Singletons.Get<Pool_Comp>(poolName);
        m_aiBulletPool.getList<AIBulletItem>().setTemplate(bulletPrefabList[id]);
        m_aiBulletPool.transform.parent = transform;

        var item = m_aiBulletPool.takeUnit<AIBulletItem>();

        m_aiBulletPool.transform.localPosition = position;
        m_aiBulletPool.transform.localScale = scale;
        item.transform.localScale = scale;

        item.transform.position = targetPos.position;
        item.transform.rotation = targetPos.rotation;
        if (hide)
        {
            item.gameObject.SetActive(false);
            bulletItemList2.Add(item);
        }
        else
        {
            bulletItemList.Add(item);
            item.gameObject.SetActive(true);
        }
        item.GetComponent<AIBulletItem>().Initialize(id, Player.Instance.playerObj.transform);
        return item;
    }

}
