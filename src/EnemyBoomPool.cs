/*
 * Places enemy effect objects taken from prefab-specific component pools, which are fetched by
 * name and kept under this object. Items that are created shown are tracked in enemyBooms, and
 * items created hidden are tracked in enemyBooms2. OnInitFirst publishes the component through
 * _instance. OnEnable runs Initialize, which calls restore on each shown item and then starts an
 * empty list. Create selects the pool from the prefab id and takes a unit. It then either
 * deactivates that unit or places it at the target and turns it toward the main camera.
 */
using JalveTia.Comp;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///  敌机对象池
/// </summary>
public class EnemyBoomPool : BaseBehavior
{
    public static EnemyBoomPool _instance;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    JalveTia.Pool.Pool_Comp m_enemyBoomPool;
    [Header("预制")]
    public List<GameObject> enemyBoomPrefab;
    [Header("保存创建的所有敌机的数组")]
    public List<EnemyBoomItem> enemyBooms;  //保存创建的所有敌机的数组
    [Header("保存创建的所有敌机的数组2,只用一次")]
    public List<EnemyBoomItem> enemyBooms2;  //保存创建的所有敌机的数组2,只用一次
    public int index = 0;                                      //当前计数;
    private string _name = string.Empty;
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
        index = 0;
        // Each shown item gets restore before the list is dropped. Items in enemyBooms2 are left
        // untouched here.
        for (int i = 0; i < enemyBooms.Count; i++)
        {
            enemyBooms[i].restore();
        }
        enemyBooms.Clear();
        enemyBooms = new List<EnemyBoomItem>();
    }
    /// <summary>
    /// 创建敌机
    /// </summary>
    /// <param name="target">位置所属</param>
    public void Create(Transform target, int id, bool hide = false)
    {
        // The pool key is "pool" followed by the prefab's name, so prefabs that share a name share
        // one pool. For example, a prefab named Boom maps to "poolBoom".
        _name = "pool" + enemyBoomPrefab[id].gameObject.name;
        m_enemyBoomPool = JalveTia.Comp.Singletons.Get<JalveTia.Pool.Pool_Comp>(_name);
        // The template is set again on every call, before a unit is taken.
        m_enemyBoomPool.getList<EnemyBoomItem>().setTemplate(enemyBoomPrefab[id]);
        m_enemyBoomPool.transform.parent = this.transform;

        EnemyBoomItem boomItem = m_enemyBoomPool.takeUnit<EnemyBoomItem>();


        // The pool's transform is reset to zero offset, unit scale and no rotation relative to
        // this object.
        m_enemyBoomPool.transform.localPosition = new Vector3(0, 0, 0);
        m_enemyBoomPool.transform.localScale = new Vector3(1, 1, 1);
        m_enemyBoomPool.transform.localRotation = Quaternion.Euler(0, 0, 0);
        boomItem.transform.rotation = Quaternion.Euler(0, 0, 0);

        // Hidden items are only deactivated and listed. Shown items are first moved to target's
        // position and faced toward the camera, then activated.
        if (hide)
        {
            enemyBooms2.Add(boomItem);
            boomItem.gameObject.SetActive(false);
        }
        else
        {
            boomItem.transform.position = target.position;
            boomItem.transform.LookAt(Player.Instance.mainCamera.transform);//朝向主摄像机

            enemyBooms.Add(boomItem);
            boomItem.gameObject.SetActive(true);
        }

    }
}
