/*
 * Spawns player bullets from one shared pool keyed pool_Bullet. Every bullet starts at the
 * player's bullet origin with the given world rotation. A visible bullet is initialized with its
 * type and roll value, tracked in bulletItemList and plays the shooting sound. BulletItem removes
 * list entries as bullets expire or hit. Initialize, run on enable, returns all tracked bullets to
 * the pool. Hidden bullets are tracked in bulletItemList2 until StartRestore returns them.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : BaseBehavior
{
    //对象池
    public static BulletPool _instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_bulletPool;

    /// <summary>
    /// 预制
    /// </summary>
    [Header("预制")]
    public GameObject bulletPrefab;//"工厂"

    /// <summary>
    /// 当前生成的子弹的列表
    /// </summary>
    [Header("生成的子弹的列表")]
    public List<BulletItem> bulletItemList;

    [Header("生成的子弹的列表2，只用一次")]
    public List<BulletItem> bulletItemList2;


    Vector3 position = Vector3.zero;
    Vector3 scale = new Vector3(1, 1, 1);
    Vector3 scale2 = new Vector3(0.2f, 0.2f, 0.2f);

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
        // Returns every tracked bullet before the list is replaced, so none stay active untracked.
        if (bulletItemList.Count != 0)
        {
            for (int i = 0; i < bulletItemList.Count; i++)
            {
                bulletItemList[i].restore();
            }
        }
        bulletItemList = new List<BulletItem>();
    }

    public void StartRestore()
    {
        for (int i = 0; i < bulletItemList2.Count; i++)
        {
            bulletItemList2[i].restore();
        }
        bulletItemList2 = new List<BulletItem>();
    }


    public BulletItem Create(Vector3 bulletRota, float z,int _id=0,bool hide = false)
    {

        // The pool is looked up and its template set on each call.
        m_bulletPool = Singletons.Get<Pool_Comp>("pool_Bullet");
        m_bulletPool.getList<BulletItem>().setTemplate(bulletPrefab);
        m_bulletPool.transform.parent = transform;
        BulletItem objs = m_bulletPool.takeUnit<BulletItem>();

        m_bulletPool.transform.localPosition = position;
        m_bulletPool.transform.localScale = scale;
        // Visible bullets have this scale reset to zero by BulletItem.Initialize, so only hidden
        // bullets keep 0.2.
        objs.transform.localScale = scale2;
        objs.transform.position = Player.Instance.bulletTransform.position;
        objs.transform.rotation = Quaternion.Euler(bulletRota);
        if (hide)
        {
            objs.gameObject.SetActive(false);
            objs.transform.SetParent(m_bulletPool.m_idle.transform);
            bulletItemList2.Add(objs.GetComponent<BulletItem>());
        }
        else
        {
            // Passes the rotation and z through. BulletItem rereads position and rotation from the
            // player itself.
            objs.GetComponent<BulletItem>().Initialize(_id, bulletRota, z);
            bulletItemList.Add(objs.GetComponent<BulletItem>());
            objs.gameObject.SetActive(true);
            SoundManager.Instance.Play(Enums.SoundId.Shooting);
        }
        // Returned in both modes so the caller can adjust the bullet further.
        return objs;
    }
}
