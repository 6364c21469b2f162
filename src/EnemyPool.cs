/*
 * Spawns enemies on a timer from prefab-specific component pools that are fetched by name.
 * OnInitFirst first runs StartCreate, which takes five hidden units for each non-null prefab and
 * restores them, and only then sets _instance. On each update, Create0 runs while CubePool reports
 * boxBool false and a colorId other than 4. While the player's countdown flag is set, it counts
 * ticks. Every _CDtime ticks, it shows a random enemy from the current level's list and sets the
 * next interval from that level's CDtime. Shown enemies are tracked in enemyTypes. Initialize
 * restores them and Initialize2 calls Die on them.
 */
using JalveTia.Comp;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///  敌机对象池
/// </summary>
public class EnemyPool : BaseBehavior
{
    public static EnemyPool _instance;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    JalveTia.Pool.Pool_Comp m_enemyPool;
    [Header("预制")]
    public List<GameObject> enemyPrefab;
    /// <summary>
    /// Ticks counted by Create0 since the last spawn. The count goes back to 0 after each spawn.
    /// </summary>
    int time0 = 0;
    [Header("保存创建的所有敌机的数组")]
    public List<EnemyType> enemyTypes;  //保存创建的所有敌机的数组
    [Header("保存创建的所有敌机的数组2,只用一次")]
    public List<EnemyType> enemyTypes2;  //保存创建的所有敌机的数组2,只用一次
    public int index = 0;                                      //当前计数;
    private int enemyIndex;
    Vector3 v0 = new Vector3(0, 0, 0);
    Vector3 v1 = new Vector3(1, 1, 1);
    /// <summary>
    /// Spawn interval in update ticks. It starts at 120 and is replaced after every spawn.
    /// </summary>
    private int _CDtime = 120;
    private string _name = string.Empty;
    protected override void OnInitFirst()
    {
        StartCreate();
        _instance = this;
    }
    protected override void OnInitSecond()
    {

    }
    protected override void OnUpdate()
    {
        if (!CubePool._instance.boxBool && CubePool._instance.colorId != 4)
        {
            Create0();
        }
    }
    private void OnEnable()
    {
        Initialize();
    }
    public void Initialize()
    {
        index = 0;
        for (int i = 0; i < enemyTypes.Count; i++)
        {
            enemyTypes[i].restore();
        }
        enemyTypes.Clear();
        enemyTypes = new List<EnemyType>();
    }
    public void Initialize2()
    {
        for (int i = 0; i < enemyTypes.Count; i++)
        {
            // Unlike Initialize, this calls Die rather than restore on each enemy.
            enemyTypes[i].Die();
            Debug.LogError("释放");
        }
        enemyTypes = new List<EnemyType>();
    }
    /// <summary>
    /// 每种预制预先创建5个
    /// </summary>
    void StartCreate()
    {
        for (int k = 0; k < enemyPrefab.Count; k++)
        {
            // Null entries are skipped, but k still indexes enemyPrefab, so ids stay aligned with
            // the prefab list.
            if (enemyPrefab[k] != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    Create(k, true);
                }
            }

        }

        // Every unit taken hidden above is restored, and the list is then replaced.
        for (int i = 0; i < enemyTypes2.Count; i++)
        {
            enemyTypes2[i].restore();
        }
        enemyTypes2 = new List<EnemyType>();
    }
    public void Create0()
    {
        if (Player.Instance.countDownBool)
        {
            // The counter advances even on level id 0, but the return that follows means nothing
            // spawns there.
            time0++;

            if(AppData.Instance.lvId==0)
            {
                return;
            }

            // With _CDtime at 120, the first spawn comes on tick 120 and time0 then restarts from
            // 0.
            if (time0 % _CDtime == 0)
            {
                // Random.Range with ints excludes the upper bound, so any index of Enemys can be
                // chosen. The same index then reads CDtime, so CDtime needs at least as many
                // entries as Enemys.
                enemyIndex = Random.Range(0, UserData.Instance._LvInfo.Enemys.Count);
                Create(UserData.Instance._LvInfo.Enemys[enemyIndex], false);
                if(UserData.Instance.isBoss)
                {
                    // In a boss stage the interval doubles, so a CDtime of 90 becomes 180 ticks.
                    _CDtime = UserData.Instance._LvInfo.CDtime[enemyIndex] * 2;
                }
                else
                {
                    _CDtime = UserData.Instance._LvInfo.CDtime[enemyIndex];
                }
                time0 = 0;
            }

        }
    }
    /// <summary>
    /// 创建敌机
    /// </summary>
    /// <param name="id">预制索引</param>
    public void Create(int id, bool hide = false)
    {

        _name = "pool" + enemyPrefab[id].gameObject.name;
        m_enemyPool = JalveTia.Comp.Singletons.Get<JalveTia.Pool.Pool_Comp>(_name);
        m_enemyPool.getList<EnemyType>().setTemplate(enemyPrefab[id]);
        m_enemyPool.transform.parent = this.transform;

        EnemyType _enemyObj = m_enemyPool.takeUnit<EnemyType>();


        m_enemyPool.transform.localPosition = v0;
        m_enemyPool.transform.localScale = v1;
        m_enemyPool.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // The enemy's local rotation is set to 180 degrees about Y inside the reset pool
        // transform.
        _enemyObj.transform.localRotation = Quaternion.Euler(0, 180, 0);

        if (hide)
        {
            enemyTypes2.Add(_enemyObj);
            _enemyObj.gameObject.SetActive(false);
        }
        else
        {
            enemyTypes.Add(_enemyObj);
            _enemyObj.gameObject.SetActive(true);
            // Only shown enemies receive Initialize, and they get the prefab index as id.
            _enemyObj.GetComponent<EnemyType>().Initialize(id);
        }
    }
}
