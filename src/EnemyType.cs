/*
 * Drives one pooled enemy through its whole life. Initialize(id) scales its health by level, picks
 * a random variant randomNum from 0 to 3, and sets a start point and one or two targets. OnUpdate
 * then runs each tick and dispatches on id to a MoveN routine. That routine walks the enemy
 * between endPoint0 and endPoint1 using the isMoveIn, isMove and isMoveOut flags, fires
 * AiBulletPool bullets on time1 intervals, and eventually removes the enemy from EnemyPool's
 * enemyTypes and calls restore. Many firing branches set isShoot, which makes OnUpdate skip the
 * pattern for five ticks, and isPass overrides every pattern with a fast exit beside the screen.
 * DelLifeValue and a shield trigger both lead to Die, whose coroutine plays effects and restores
 * after one second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalveTia.Pool;
using UnityEngine;

/// <summary>
/// All per-enemy state lives in fields rather than locals, so each MoveN call resumes exactly where
/// the previous tick stopped. restore clears the flags and both counters, but it leaves dieBool,
/// the collider, health, id and position alone. Only Initialize clears dieBool and re-enables the
/// collider, so a reused instance must go through Initialize before it moves again.
/// </summary>
public class EnemyType : Pooled_BehaviorUnit
{
    /// <summary>
    /// Zmin and Zmax (5 and 23) bound the z of the random on-screen points that Initialize chooses
    /// and that the 120-tick hops in the shooting patterns choose. Move7 also uses them for its
    /// exit point. The float overload of UnityEngine.Random.Range can return either bound, so a
    /// point can sit exactly at z 5 or z 23.
    /// </summary>
    [Header("敌机移动的Z轴范围")]
    private float Zmin = 5f;

    private float Zmax = 23f;

    /// <summary>
    /// Acts as units per second only in branches that multiply it by Time.deltaTime: the Translate
    /// flights and the isPass exit. Each flight branch redraws it every tick from its own range, so
    /// the flight speed jitters from frame to frame. The isPass branch forces it to 20 while the
    /// exit runs.
    /// </summary>
    [Header("速度")]
    public float speed = 10f; //速度

    /// <summary>
    /// Chooses both the setup branch in Initialize and the MoveN routine that OnUpdate calls each
    /// tick. Ids 8 and 9 reach Move8 and Move9, which have no body. Ids 10 to 14, and any value
    /// outside 0 to 18, match no movement at all, so such an enemy stays where Initialize left it.
    /// </summary>
    public int id = 0; // 类型

    public bool timeGo;

    /// <summary>
    /// Set by a pattern right after it fires, usually together with an early return. While it is
    /// true, OnUpdate counts shootTime instead of calling the pattern, so the enemy holds still and
    /// time1 does not advance. That means firing intervals count pattern ticks, not frames.
    /// </summary>
    [Header("是否正在发射子弹")]
    public bool isShoot;

    /// <summary>
    /// Worked example: a shot on tick t sets shootTime to 0. On ticks t+1 to t+5 it rises to 1, 2,
    /// 3, 4, 5, and at 5 it and isShoot both reset without running the pattern that tick. The
    /// pattern resumes on tick t+6, so each volley costs five ticks of standing still.
    /// </summary>
    [Header("发射子弹暂停移动计时器")]
    public int shootTime;

    /// <summary>
    /// A tick counter used for both firing intervals and lifetimes. Some patterns reset it to 0 at
    /// 480, others let it run until the enemy is released.
    /// </summary>
    int time1;

    int time2;

    float sz; //发射子弹角度

    /// <summary>
    /// endPoint0 and endPoint1 are the two local-space targets that the patterns walk between.
    /// isMoveIn heads to endPoint1 in the back-and-forth variants and to endPoint0 in the
    /// entry-then-act variants. isMoveOut always heads to endPoint0. Several branches draw a new
    /// random value for the opposite end on each arrival.
    /// </summary>
    private Vector3 endPoint0 = Vector3.zero; //目标点

    private Vector3 endPoint1 = Vector3.zero; //目标点

    /// <summary>
    /// Exit target of the isPass branch. It lies at x in [-12, -9] or [9, 12] and z in [5, 30], and
    /// it is drawn once per pass while isGet is false.
    /// </summary>
    private Vector3 endPoint2 = Vector3.zero; //目标点

    /// <summary>
    /// Distance left to upPos or downPos during the rise out of the boss point in Move0 and Move1.
    /// Both legs compare it with 0.2. It is set back to 10 when the up leg ends and by Initialize
    /// for id 0.
    /// </summary>
    float des = 10; //两个向量间的距离

    private Vector3 v1 = new Vector3(1, 1, 1);

    [Header("停留时间")]
    private int stayTime = 10;

    private Vector3 vz = new Vector3(0, 0, 1);

    /// <summary>
    /// The three movement flags together form the state. isMoveIn is the entry or outward leg, and
    /// isMove is a hop to a new point inside the screen. isMoveOut is the return leg of a
    /// back-and-forth, or the final exit in the hover-and-shoot variants. When more than one is
    /// true, the blocks that test them run in source order within the same call.
    /// </summary>
    [Header("进入屏幕范围")]
    private bool isMoveIn = false;

    [Header("在屏幕中改变位置")]
    private bool isMove = false;

    [Header("离开屏幕范围")]
    private bool isMoveOut = false;

    /// <summary>
    /// Spawn transform passed to AiBulletPool.Create for single shots, for the centre bullet of
    /// Move4's fan and for all twelve bullets of Move5's ring. The two side bullets of the fan use
    /// the enemy's own transform instead.
    /// </summary>
    [Header("发射子弹的位置")]
    public Transform bulletPos;

    /// <summary>
    /// boomEffect and enemyModel swap visibility while LoadDie runs and swap back before it calls
    /// restore. OnInitFirst and the end of Initialize also force model on and effect off, so a
    /// spawn starts with the model visible whatever state the object was last left in.
    /// </summary>
    [Header("爆炸特效")]
    public GameObject boomEffect;
    [Header("模型")]
    public GameObject enemyModel;

    /// <summary>
    /// Die disables the collider, and only Initialize enables it again; both check it for null
    /// first, so an enemy without one still dies and respawns normally.
    /// </summary>
    [Header("碰撞盒子")]
    public BoxCollider boxCollider;

    /// <summary>
    /// While true, OnUpdate returns at once, so the enemy neither moves nor fires. DelLifeValue and
    /// Die set it, and only Initialize clears it.
    /// </summary>
    [Header("是否死亡")]
    public bool dieBool;

    /// <summary>
    /// lifeValue is the base health and lifeValue2 the live value. Initialize sets lifeValue2 to
    /// lifeValue × 2^lvId; for example, 10 at lvId 3 gives 10 × 8 = 80. LoadDie later resets
    /// lifeValue2 to the unscaled lifeValue, and the next Initialize rescales it.
    /// </summary>
    [Header("血量")]
    public float lifeValue = 0;

    [Header("实时血量")]
    public float lifeValue2 = 0;//实时血量

    /// <summary>
    /// Its ChangeBool is called at the start of every DelLifeValue call, before any health check.
    /// </summary>
    [Header("受击后改变颜色")]
    public HitChangeColor hitChangeColor;

    /// <summary>
    /// Variant chosen by Initialize through the int overload of Random.Range(0, 4), which excludes
    /// 4, so the value is 0, 1, 2 or 3 with equal chance. Each MoveN tests 0, 1 and 2 explicitly
    /// and sends every other value to its final else branch.
    /// </summary>
    public int randomNum = 0;

    /// <summary>
    /// When true, OnUpdate ignores id and the shooting pause and flies the enemy to endPoint2 at 20
    /// units per second. It releases the enemy through restore once the point is reached.
    /// </summary>
    [Header("是否过关需要跑出屏幕释放")]
    public bool isPass = false;

    /// <summary>
    /// Keeps endPoint2 fixed for the whole pass, so the exit target is not redrawn every tick.
    /// OnInitFirst, Initialize and restore all clear it.
    /// </summary>
    [Header("是否给出一个屏幕外的点")]
    public bool isGet = false;

    /// <summary>
    /// When true, Move0 and Move1 run a two-leg rise before their normal pattern: up to upPos, then
    /// on to downPos. Initialize sets it to true for ids 0 and 1 in every variant, so enemies of
    /// both ids always begin with the rise.
    /// </summary>
    [Header("是否从底座出来---创建0、1号下标反角时有50%的几率从底座出来")]
    public bool isOutDi = false;

    /// <summary>
    /// Objects whose layer Initialize switches to LayerId.Default as the rise begins. The rise
    /// switches them back to LayerId.AiPlayer when its up leg ends. OnInitFirst, restore and
    /// Initialize's own setup also write AiPlayer.
    /// </summary>
    [Header("需要修改渲染层级的对象")]
    public List<GameObject> maskObjs;

    /// <summary>
    /// Local-space target of the rise's first leg. It is approached at a fixed 0.15 units per call,
    /// and the leg ends within 0.2 units.
    /// </summary>
    [Header("往上移动的目标点")]
    public Vector3 upPos;

    /// <summary>
    /// True during the first leg of the rise; Initialize sets it for ids 0 and 1, and OnInitFirst
    /// and restore clear it.
    /// </summary>
    [Header("出场往上移动---1阶段")]
    bool moveEndBoolUp0;

    /// <summary>
    /// Local-space target of the rise's second leg. Reaching it within 0.2 clears isOutDi, and the
    /// randomNum pattern starts from here. It does not start from the spawn point Initialize
    /// picked, because that point was overwritten by the jump to the boss point.
    /// </summary>
    [Header("往下移动的目标点")]
    public Vector3 downPos;

    /// <summary>
    /// True during the second leg of the rise; set when the first leg ends and cleared on arrival
    /// at downPos.
    /// </summary>
    [Header("出场往下移动---2阶段")]
    bool moveEndBoolDown0;

    /// <summary>
    /// Scratch coordinates shared by every branch that builds a point. They keep their values
    /// between calls, but each branch assigns the components it reads before building its vector.
    /// </summary>
    float x = 0f;
    float y = 0f;
    float z = 0f;

    /// <summary>
    /// Resets the shield, shooting, pass and rise flags, the mask layers and the visibility of
    /// model and effect. id, randomNum, positions, time1 and health are left for Initialize to set.
    /// </summary>
    protected override void OnInitFirst()
    {
        foreach (GameObject item in maskObjs)
        {
            item.layer = LayerId.AiPlayer;
        }
        moveEndBoolUp0 = false;
        moveEndBoolDown0 = false;
        isOutDi = false;


        isShoot = false;
        shootTime = 0;
        isGet = false;
        isPass = false;

        boomEffect.SetActive(false);
        enemyModel.SetActive(true);
    }

    protected override void OnInitSecond()
    {
    }

    /// <summary>
    /// Priority per tick: a dead enemy does nothing, then the isPass exit, then the five-tick pause
    /// after a shot, and only then the pattern chosen by id.
    /// </summary>
    protected override void OnUpdate()
    {
        // dieBool stays true from death until the next Initialize, so the enemy also stays frozen
        // for the full second that LoadDie waits.
        if (dieBool) return;
        if (isPass)
        {
            speed = 20f;
            // The exit side follows the current x. Left of centre exits to x in [-12, -9],
            // otherwise to [9, 12]. z is drawn from [5, 30], and y is held at 0 like every other
            // point in this class.
            if (transform.localPosition.x < 0f)
            {
                if (!isGet)
                {
                    x = UnityEngine.Random.Range(-12f, -9f);
                    y = 0f;
                    z = UnityEngine.Random.Range(5f, 30f);
                    endPoint2 = new Vector3(x, y, z);
                    isGet = true;
                }
            }
            else
            {
                if (!isGet)
                {
                    x = UnityEngine.Random.Range(9f, 12f);
                    y = 0f;
                    z = UnityEngine.Random.Range(5f, 30f);
                    endPoint2 = new Vector3(x, y, z);
                    isGet = true;
                }
            }
            // LookAt turns the enemy toward the exit every tick. MoveTowards advances speed ×
            // deltaTime; for example, at 20 units per second and a deltaTime of 0.02 the enemy
            // moves 0.4 units per tick and cannot overshoot.
            transform.LookAt(endPoint2);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint2, speed * Time.deltaTime);

            // MoveTowards lands exactly on the target once the remaining distance is below one
            // step, so this 0.1 test passes on the arrival tick at the latest. restore then clears
            // isPass and isGet along with the other flags.
            float getDe = (transform.localPosition - endPoint2).magnitude;
            if (getDe <= 0.1f)
            {
                transform.localPosition = endPoint2;
                restore();
            }
        }
        else
        {
            if (isShoot)
            {
                // Counts the pause after a shot; see shootTime for the tick-by-tick trace.
                shootTime += 1;
                if (shootTime >= 5)
                {
                    shootTime = 0;
                    isShoot = false;
                }
            }
            else
            {
                // Ids 10 to 14 and unknown ids fall through with no movement, and Move8 and Move9
                // have no body. An enemy with one of those ids leaves only by death, by isPass or
                // by code outside this class.
                switch (id)
                {
                    case 0:
                        Move0();
                        break;

                    case 1:
                        Move1();
                        break;

                    case 2:
                        Move2();
                        break;

                    case 3:
                        Move3();
                        break;

                    case 4:
                        Move4();
                        break;

                    case 5:
                        Move5();
                        break;

                    case 6:
                        Move6();
                        break;

                    case 7:
                        Move7();
                        break;

                    case 8:
                        Move8();
                        break;

                    case 9:
                        Move9();
                        break;

                    case 10:
                        break;

                    case 11:
                        break;

                    case 12:
                        break;

                    case 13:
                        break;

                    case 14:
                        break;

                    case 15:
                        Move15();
                        break;

                    case 16:
                        Move16();
                        break;

                    case 17:
                        Move17();
                        break;

                    case 18:
                        Move18();
                        break;

                    default:
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Clears every per-spawn flag and zeroes time1 and time2 before calling the base restore.
    /// Pattern branches call it mid-call, so any statement after the call in that branch still runs
    /// once on the restored object. It does not clear dieBool or re-enable the collider.
    /// </summary>
    public override void restore()
    {
        foreach (GameObject item in maskObjs)
        {
            item.layer = LayerId.AiPlayer;
        }
        moveEndBoolUp0 = false;
        moveEndBoolDown0 = false;
        isOutDi = false;


        isShoot = false;
        shootTime = 0;
        isGet = false;
        isPass = false;

        isMove = false;
        isMoveIn = false;
        isMoveOut = false;

        time1 = 0;
        time2 = 0;

        base.restore();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Contact with a collider on LayerId.Player whose tag is "Baohuzhao" kills the enemy
        // outright, whatever its health.
        if (other.gameObject.layer == LayerId.Player && other.gameObject.tag == "Baohuzhao")
        {
            Die();
        }

    }

    /// <summary>
    /// 只出来随机直线飞
    /// </summary>
    void Move0()
    {
        // The rise runs first, with both legs stepping a fixed 0.15 units per call regardless of
        // frame time. The two ifs are not exclusive: the call that finishes the up leg sets
        // moveEndBoolDown0, so the down block runs in that same call and takes the first step
        // toward downPos.
        if (isOutDi)
        {
            if (moveEndBoolUp0)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, upPos, 0.15f);

                des = (transform.localPosition - upPos).magnitude;
                if (des <= 0.2f)
                {
                    moveEndBoolUp0 = false;

                    des = 10f;
                    moveEndBoolDown0 = true;
                    // Layers go back to AiPlayer as the up leg ends. Initialize had set them to
                    // Default when it placed the enemy at the boss point.
                    foreach (GameObject item in maskObjs)
                    {
                        item.layer = LayerId.AiPlayer;
                    }
                }
            }
            if (moveEndBoolDown0)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, downPos, 0.15f);

                des = (transform.localPosition - downPos).magnitude;
                if (des <= 0.2f)
                {
                    moveEndBoolDown0 = false;
                    // Clearing isOutDi hands control to the randomNum pattern from the next call,
                    // starting at downPos.
                    isOutDi = false;
                }
            }
        }
        else
        {
            //只出来随机直线飞
            if (randomNum == 0)
            {
                // Variant 0 redraws its speed from [10, 15] each tick. It flies along its own
                // forward axis, and nothing in this variant or in Initialize's id 0 setup turns
                // it, so its heading is whatever rotation the object already had.
                speed = UnityEngine.Random.Range(10f, 15f); //m/s

                time1 += 1;

                // time1 was zeroed by Initialize for id 0 and counts only flight ticks, because
                // the rise does not touch it. At tick 480 the enemy removes itself from
                // EnemyPool's enemyTypes and restore zeroes time1. The Translate below still moves
                // it once more on that tick.
                if (time1 % 480 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }

                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
            //出来左右直线飞
            else if (randomNum == 1)
            {
                // Variant 1 goes back and forth between endPoint1 (9, 0, 12) and endPoint0 (-9, 0,
                // 12) at 0.1 units per call, starting from downPos. Arriving at endPoint1 sets
                // isMoveOut, and the block below takes its first step in the same call. The return
                // hand-off waits a call, because isMoveIn has already been tested.
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                    float de = (transform.localPosition - endPoint1).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint1;
                        isMoveIn = false;
                        isMoveOut = true;
                    }
                }

                if (isMoveOut)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;
                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
            }
            //出来上下直线飞
            else if (randomNum == 2)
            {
                // Variant 2 sweeps up and down: isMoveIn goes to endPoint1 at z -2, and isMoveOut
                // goes to endPoint0 at z 12. Each arrival draws a new x in [-3.5, 3.5] for the
                // opposite end, so successive passes drift sideways at random. Initialize never
                // sets endPoint0 here; the first arrival at endPoint1 provides it.
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                    float de = (transform.localPosition - endPoint1).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint1;
                        isMoveIn = false;
                        isMoveOut = true;
                        {
                            x = UnityEngine.Random.Range(-3.5f, 3.5f);
                            y = 0f;
                            z = 12;
                            endPoint0 = new Vector3(x, y, z);
                        }
                    }
                }

                if (isMoveOut)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;
                        isMoveIn = true;
                        isMoveOut = false;
                        {
                            x = UnityEngine.Random.Range(-3.5f, 3.5f);
                            y = 0f;
                            z = -2;
                            endPoint1 = new Vector3(x, y, z);
                        }
                    }
                }
            }
            //出来从一侧移动到另外一侧直线飞
            else
            {
                // The last variant sweeps side to side. endPoint1 sits at x 3.5 and endPoint0 at x
                // -3.5, and each gets a new z from [-2, 12] when the enemy arrives at the other
                // side. None of the back-and-forth variants in this method release the enemy.
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                    float de = (transform.localPosition - endPoint1).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint1;
                        isMoveIn = false;
                        isMoveOut = true;
                        {
                            x = -3.5f;
                            y = 0f;
                            z = UnityEngine.Random.Range(-2f, 12);
                            endPoint0 = new Vector3(x, y, z);
                        }
                    }
                }

                if (isMoveOut)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;
                        isMoveIn = true;
                        isMoveOut = false;
                        {
                            x = 3.5f;
                            y = 0f;
                            z = UnityEngine.Random.Range(-2f, 12);
                            endPoint1 = new Vector3(x, y, z);
                        }
                    }
                }
            }
        }
    }

    void Move1()
    {
        // Same rise from the boss point as Move0: 0.15 units per call, 0.2-unit thresholds, and
        // layers restored to AiPlayer when the up leg ends. Moves 15 and 16 run the four patterns
        // below without this rise.
        if (isOutDi)
        {
            if (moveEndBoolUp0)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, upPos, 0.15f);

                des = (transform.localPosition - upPos).magnitude;
                if (des <= 0.2f)
                {
                    moveEndBoolUp0 = false;

                    des = 10f;
                    moveEndBoolDown0 = true;
                    foreach (GameObject item in maskObjs)
                    {
                        item.layer = LayerId.AiPlayer;
                    }
                }
            }
            if (moveEndBoolDown0)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, downPos, 0.15f);

                des = (transform.localPosition - downPos).magnitude;
                if (des <= 0.2f)
                {
                    moveEndBoolDown0 = false;
                    isOutDi = false;
                }
            }
        }
        else
        {
            //只出来不动后冲直线飞
            if (randomNum == 0)
            {
                // Variant 0 is a dive. It approaches endPoint0 (x in [-3.5, 3.5], z in [5.5, 13])
                // at 0.1 per call. Both flags are false after arrival, so every later call takes
                // the flight branch below.
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;

                        // The enemy turns toward the player only if it ends more than 3 units
                        // beyond the player in z; otherwise it keeps its current heading. For
                        // example, with the player at z 2, an enemy stopping at z 6 turns toward
                        // it and one at z 4.5 does not.
                        if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 3)
                        {
                            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                        }

                        isMoveIn = false;
                        isMoveOut = false;
                    }
                }
                else
                {
                    // Flight speed is redrawn from [9, 15] each tick. Initialize does not reset
                    // time1 for id 1, so time1 relies on restore having zeroed it; it counts
                    // flight ticks only, and release comes on the 360th. At 60 calls a second that
                    // is 6 seconds of flight.
                    speed = UnityEngine.Random.Range(9f, 15f); //m/s

                    time1 += 1;
                    if (time1 % 360 == 0)
                    {
                        EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                        restore();
                    }
                    transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
                }
            }
            //出来左右直线飞，后冲
            else if (randomNum == 1)
            {
                // Variant 1 goes back and forth between (-9, 0, 12) and (9, 0, 12) with no time
                // limit. Nothing in this branch releases the enemy.
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                    float de = (transform.localPosition - endPoint1).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint1;
                        isMoveIn = false;
                        isMoveOut = true;
                    }
                }

                if (isMoveOut)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;
                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
            }
            //出来直线飞
            else if (randomNum == 2)
            {
                // Variant 2 flies straight from the end of the rise, at a speed redrawn from [5,
                // 10] each tick. Its heading is the LookAt that Initialize took from the random
                // spawn point before jumping to the boss point. It releases at flight tick 480.
                speed = UnityEngine.Random.Range(5f, 10f); //m/s

                time1 += 1;
                if (time1 % 480 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
            //出来不动，后冲
            else
            {
                // Same as variant 0 with three differences: the approach point is nearer (z in [2,
                // 5]), the turn threshold is only 0.5 units beyond the player in z, and flight
                // speed is drawn from [5, 10].
                if (isMoveIn)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                    float de = (transform.localPosition - endPoint0).magnitude;
                    if (de <= 0.1f)
                    {
                        transform.localPosition = endPoint0;
                        // With an approach z of at most 5, this test decides the heading. It turns
                        // only if the player is below that z minus 0.5; otherwise the flight keeps
                        // the current rotation.
                        if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 0.5f)
                        {
                            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                        }

                        isMoveIn = false;
                        isMoveOut = false;
                    }
                }
                else
                {
                    speed = UnityEngine.Random.Range(5f, 10f); //m/s

                    time1 += 1;
                    if (time1 % 360 == 0)
                    {
                        EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                        restore();
                    }
                    transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
                }
            }
        }
    }

    /// <summary>
    /// 只出来不动的时候发射直线子弹---进入屏幕指向玩家
    /// </summary>
    void Move2()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            // Variant 0 faces the player on every call, through entry, hops and exit alike, so the
            // model keeps pointing at the player while it hovers and fires.
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                // Entry walks to the endPoint0 that Initialize chose. On arrival all three flags
                // are false, and the branch below starts counting from the next call.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // This branch runs whenever isMoveIn is false, which includes calls where a hop
                // (isMove) or the exit (isMoveOut) is under way. So the counter and its shots keep
                // running while the enemy travels, and no isShoot pause is set in this variant.
                time1 += 1;

                // Between resets time1 runs 1 to 480, so a 55-tick interval fires every 55 ticks.
                if (time1 % 55 == 0)
                {
                    // Shots are suppressed while x is outside [-5.5, 5.5]; for example, an enemy
                    // exiting past x 5.5 toward x 10 stops firing.
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    }
                }

                // Every 120 ticks the enemy hops to a new point with x in [-4, 4.1] and z in
                // [Zmin, Zmax]. This also cancels any isMoveIn or isMoveOut state, because it sets
                // both to false.
                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                // 480 is also a multiple of 120, so on this tick a hop has just been set. This
                // block runs after that one and replaces it: it resets time1 and sends the enemy
                // to x in [-12, -9] or [9, 12] at z 13. If the order were swapped, the hop would
                // win and the exit would never start.
                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            // Hop leg at 0.1 units per call. Arriving clears the flags, so the enemy hovers and
            // fires until the next 120-tick pick.
            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            // Exit leg with a looser 0.5 release distance. On release the enemy snaps to the
            // point, removes itself from EnemyPool's enemyTypes and restores.
            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Variant 1 goes back and forth at z 12. A shot inside x ±5.5 returns before any
            // movement and starts the five-tick pause. time1 is never reset here, and nothing
            // releases the enemy, so shots continue for as long as it lives.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // Variant 2 uses the same shot rule as variant 1 together with Move0's up-down sweep,
            // drawing a new random x on each arrival.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = 12;
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // For id 2, Initialize gives this variant the same endpoints as variant 1, (-9, 0, 12)
            // and (9, 0, 12). This branch draws no new points, so in practice it behaves exactly
            // like variant 1.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
    }

    /// <summary>
    /// Same four patterns and endpoints as Move2, but every shot waits 120 pattern ticks instead of
    /// 55.
    /// </summary>
    void Move3()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                time1 += 1;

                // In variant 0 the shot and the hop share the 120-tick boundary. The shot
                // therefore leaves from where the enemy stands just before it starts the hop. On
                // tick 480 a last shot fires before the exit replaces the hop.
                if (time1 % 120 == 0)
                {
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    }
                }


                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            time1 += 1;

            // With a 120-tick gap plus the five-tick pause, one volley cycle takes 125 OnUpdate
            // calls while x stays inside ±5.5. time1 runs 121 to 240 between the first and second
            // shots.
            if (time1 % 120 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // Up-down sweep with a random x on each arrival, firing on the 120-tick rule.
            time1 += 1;

            if (time1 % 120 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = 12;
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // For id 3 these endpoints match variant 1's, so this is also a plain back-and-forth
            // at z 12.
            time1 += 1;

            if (time1 % 120 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
    }

    /// <summary>
    /// The hover-and-shoot variant 0 moves as in Move2, but each shot is a three-bullet fan every
    /// 90 pattern ticks. Variants 2 and 3 differ from Move2 in movement, as noted at their
    /// branches.
    /// </summary>
    void Move4()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // The 90-tick fan and the 120-tick repositioning share this counter, which is
                // reset at 480.
                time1 += 1;

                // Between resets time1 runs 1 to 480, so the 90-tick fan fires every 90 ticks.
                if (time1 % 90 == 0)
                {
                    // The fan's centre bullet comes from bulletPos; Rotate(0, 0, 0) leaves its
                    // rotation as created. The two side bullets come from the enemy's own
                    // transform, turned -10 and +10 degrees about y. Each bullet's speed is cut to
                    // a fifth, so 10 becomes 2, and destoryTime is set to 400.
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                        aIBulletItem.speed *= 0.2f;
                        aIBulletItem.destoryTime = 400;
                        aIBulletItem.transform.Rotate(new Vector3(0, 0, 0));

                        AIBulletItem aIBulletItem1 = AiBulletPool._instance.Create(id, transform, false);
                        aIBulletItem1.speed *= 0.2f;
                        aIBulletItem1.destoryTime = 400;
                        aIBulletItem1.transform.Rotate(new Vector3(0, -10, 0));

                        AIBulletItem aIBulletItem2 = AiBulletPool._instance.Create(id, transform, false);
                        aIBulletItem2.speed *= 0.2f;
                        aIBulletItem2.destoryTime = 400;
                        aIBulletItem2.transform.Rotate(new Vector3(0, 10, 0));
                    }
                }


                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                // 480 is not a multiple of 90 (480 / 90 = 5.33), so no fan fires on the reset
                // tick. The last fan of each cycle comes at tick 450.
                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Variant 1 goes back and forth at z 12, firing a fan every 90 pattern ticks inside x
            // ±5.5. Each fan is followed by the five-tick pause.
            time1 += 1;

            if (time1 % 90 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    aIBulletItem.speed *= 0.2f;
                    aIBulletItem.destoryTime = 400;
                    aIBulletItem.transform.Rotate(new Vector3(0, 0, 0));

                    AIBulletItem aIBulletItem1 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem1.speed *= 0.2f;
                    aIBulletItem1.destoryTime = 400;
                    aIBulletItem1.transform.Rotate(new Vector3(0, -10, 0));

                    AIBulletItem aIBulletItem2 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem2.speed *= 0.2f;
                    aIBulletItem2.destoryTime = 400;
                    aIBulletItem2.transform.Rotate(new Vector3(0, 10, 0));
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }


            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // For id 4, Initialize gives variant 2 the same (-9, 0, 12) and (9, 0, 12) endpoints
            // as variant 1. This branch draws no new points, so it is a second plain
            // back-and-forth.
            time1 += 1;

            if (time1 % 90 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    aIBulletItem.speed *= 0.2f;
                    aIBulletItem.destoryTime = 400;
                    aIBulletItem.transform.Rotate(new Vector3(0, 0, 0));

                    AIBulletItem aIBulletItem1 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem1.speed *= 0.2f;
                    aIBulletItem1.destoryTime = 400;
                    aIBulletItem1.transform.Rotate(new Vector3(0, -10, 0));

                    AIBulletItem aIBulletItem2 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem2.speed *= 0.2f;
                    aIBulletItem2.destoryTime = 400;
                    aIBulletItem2.transform.Rotate(new Vector3(0, 10, 0));
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // The last variant sweeps side to side between x -3.5 and x 3.5, drawing a new z in
            // [-2, 12] on each arrival. Initialize starts it at (-9, 0, 12), heading for x 3.5.
            time1 += 1;

            if (time1 % 90 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    aIBulletItem.speed *= 0.2f;
                    aIBulletItem.destoryTime = 400;
                    aIBulletItem.transform.Rotate(new Vector3(0, 0, 0));

                    AIBulletItem aIBulletItem1 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem1.speed *= 0.2f;
                    aIBulletItem1.destoryTime = 400;
                    aIBulletItem1.transform.Rotate(new Vector3(0, -10, 0));

                    AIBulletItem aIBulletItem2 = AiBulletPool._instance.Create(id, transform, false);
                    aIBulletItem2.speed *= 0.2f;
                    aIBulletItem2.destoryTime = 400;
                    aIBulletItem2.transform.Rotate(new Vector3(0, 10, 0));
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = -3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same structure as Move2, except that each shot is a ring of twelve bullets, every variant
    /// pauses after firing, and the last variant is a dive instead of a back-and-forth.
    /// </summary>
    void Move5()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // time1 runs 1 to 480 between resets, so rings land every 55 ticks; the early
                // return never falls on a multiple of 120.
                time1 += 1;

                if (time1 % 55 == 0)
                {
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        {
                            // Twelve bullets turned 30 + 30i degrees about y, that is 30, 60, …
                            // 360, one every 30 degrees around the full circle. Each bullet's
                            // speed is cut to a fifth, and destoryTime is 200, half the fan's 400.
                            for (int i = 0; i < 12; i++)
                            {
                                AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                                aIBulletItem.speed *= 0.2f;
                                aIBulletItem.destoryTime = 200;
                                aIBulletItem.transform.Rotate(new Vector3(0, 30 + 30 * i, 0));
                            }
                            // Unlike Move2's variant 0, this one sets isShoot and returns, so the
                            // enemy holds for five ticks after each ring. The return also skips
                            // the hop and exit blocks for that call.
                            isShoot = true;
                            shootTime = 0;
                            return;
                        }
                    }
                }

                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Variant 1 goes back and forth at z 12, firing a ring every 55 pattern ticks while
            // inside x ±5.5.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                        aIBulletItem.speed *= 0.2f;
                        aIBulletItem.destoryTime = 200;
                        aIBulletItem.transform.Rotate(new Vector3(0, 30 + 30 * i, 0));
                    }
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // Variant 2 sweeps up and down with a random x on each arrival, as in Move0, firing
            // rings on the 55-tick rule.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                        aIBulletItem.speed *= 0.2f;
                        aIBulletItem.destoryTime = 200;
                        aIBulletItem.transform.Rotate(new Vector3(0, 30 + 30 * i, 0));
                    }
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = 12;
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // The dive variant counts time1 at the top, so rings fire during both the approach and
            // the straight flight. Initialize places it at x -9 or 9 and z 25, with endPoint0 at x
            // in [-3.5, 3.5] and z in [5.5, 13].
            time1 += 1;
            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                        aIBulletItem.speed *= 0.2f;
                        aIBulletItem.destoryTime = 200;
                        aIBulletItem.transform.Rotate(new Vector3(0, 30 + 30 * i, 0));
                    }
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    // On arrival the enemy turns toward the player only when it is more than 3
                    // units beyond the player in z. After that it stays in the flight branch.
                    if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 3)
                    {
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                    }

                    isMoveIn = false;
                    isMoveOut = false;
                }
            }
            else
            {
                // Flight speed is redrawn from [5, 10] each tick.
                speed = UnityEngine.Random.Range(5f, 10f); //m/s

                // Release is tested only in the flight branch. If time1 passes 360 while the enemy
                // is still approaching, release waits until 720. Ring ticks cannot collide with
                // it, since 360 is not a multiple of 55.
                if (time1 % 360 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
        }
    }

    /// <summary>
    /// Like Move2 with single shots every 55 pattern ticks, except that variant 2 is a plain
    /// back-and-forth and the last variant sweeps side to side with a random z.
    /// </summary>
    void Move6()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // time1 runs 1 to 480 between resets, so shots land every 55 ticks.
                time1 += 1;

                if (time1 % 55 == 0)
                {
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    }
                }

                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                // The exit chosen on tick 480 replaces the hop picked on the same tick, as in
                // Move2. The exit leg releases within 0.5 units.
                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Variant 1 goes back and forth at z 12; a 55-tick shot inside x ±5.5 returns early
            // and starts the five-tick pause.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // Initialize gives id 6 the same endpoints here as for variant 1, and no new points
            // are drawn, so this is also a back-and-forth at z 12.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // Side-to-side sweep between x -3.5 and x 3.5 with a random z on each arrival,
            // starting from (-9, 0, 12).
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = -3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 只出来不动的时候发射扇型子弹
    /// </summary>
    void Move7()
    {
        // Initialize sets no randomNum for id 7, so this single pattern always runs. The enemy
        // faces the player on every call.
        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
        if (isMoveIn)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

            float de = (transform.localPosition - endPoint0).magnitude;
            if (de <= 0.1f)
            {
                transform.localPosition = endPoint0;
                isMoveIn = false;
                isMoveOut = false;
                isMove = false;
            }
        }
        else
        {
            // The 100-tick shot and the 120-tick repositioning share this counter, which is reset
            // at 480.
            time1 += 1;

            // Between resets time1 runs 1 to 480, so the 100-tick shot fires every 100 ticks.
            if (time1 % 100 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                }
            }


            if (time1 % 120 == 0)
            {
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                x = 0f;
                x = UnityEngine.Random.Range(-4f, 4.1f);
                y = 0f;
                z = UnityEngine.Random.Range(Zmin, Zmax);
                endPoint0 = new Vector3(x, y, z);

                isMoveIn = false;
                isMoveOut = false;
                isMove = true;
            }

            // Unlike the other hover-and-shoot patterns, the exit target here is x in [-7, -4] or
            // [4, 7] with z drawn from [Zmin, Zmax], rather than x ±9 to 12 at z 13. 480 is not a
            // multiple of 100, so no shot falls on this tick.
            if (time1 % 480 == 0)
            {
                time1 = 0;

                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                x = 0f;
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    x = UnityEngine.Random.Range(-7f, -4f);
                }
                else
                {
                    x = UnityEngine.Random.Range(4f, 7f);
                }
                y = 0f;
                z = UnityEngine.Random.Range(Zmin, Zmax);
                endPoint0 = new Vector3(x, y, z);

                isMoveIn = false;
                isMove = false;
                isMoveOut = true;
            }

        }

        if (isMove)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

            float de = (transform.localPosition - endPoint0).magnitude;
            if (de <= 0.1f)
            {
                transform.localPosition = endPoint0;
                isMoveIn = false;
                isMoveOut = false;
                isMove = false;
            }
        }

        if (isMoveOut)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

            float de = (transform.localPosition - endPoint0).magnitude;
            // Release within 0.5 units snaps the enemy to the point, removes it from EnemyPool's
            // enemyTypes and restores it.
            if (de <= 0.5f)
            {
                transform.localPosition = endPoint0;
                EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                restore();
            }
        }
    }

    void Move8()
    {

    }

    void Move9()
    {

    }

    /// <summary>
    /// The same four patterns as Move1 without the rise from the boss point. Initialize's case 15
    /// sets the same start and target points as case 1, but here they are where the enemy actually
    /// appears.
    /// </summary>
    void Move15()
    {
        //出来直线飞
        if (randomNum == 0)
        {
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;

                    // The enemy turns toward the player only when it is more than 3 units beyond
                    // the player in z; otherwise the flight keeps its current heading.
                    if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 3)
                    {
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                    }

                    isMoveIn = false;
                    isMoveOut = false;
                }
            }
            else
            {
                // Flight speed is redrawn from [9, 15] each tick, and release comes on flight tick
                // 360.
                speed = UnityEngine.Random.Range(9f, 15f); //m/s

                time1 += 1;
                if (time1 % 360 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
        }
        //出来左右直线飞
        else if (randomNum == 1)
        {
            // Back-and-forth between (-9, 0, 12) and (9, 0, 12), with no release in this branch.
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来直直线飞
        else if (randomNum == 2)
        {
            // Straight flight from spawn along the heading that Initialize set with LookAt. There
            // is no rise here, so that heading really points from the spawn toward the player.
            // Release comes at tick 480.
            speed = UnityEngine.Random.Range(5f, 10f); //m/s

            time1 += 1;
            if (time1 % 480 == 0)
            {
                EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                restore();
            }
            transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
        }
        //出来不动，直线飞
        else
        {
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    // Same dive as variant 0, but with a 0.5-unit threshold, an approach z in [2,
                    // 5] and flight speed from [5, 10].
                    if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 0.5f)
                    {
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                    }

                    isMoveIn = false;
                    isMoveOut = false;
                }
            }
            else
            {
                speed = UnityEngine.Random.Range(5f, 10f); //m/s

                time1 += 1;
                if (time1 % 360 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
        }
    }

    /// <summary>
    /// Identical in every branch to Move15, and Initialize's case 16 matches case 15.
    /// </summary>
    void Move16()
    {
        //出来直线飞
        if (randomNum == 0)
        {
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;

                    // Turns toward the player only from more than 3 units beyond it in z, then
                    // flies at [9, 15] units per second until flight tick 360.
                    if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 3)
                    {
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                    }

                    isMoveIn = false;
                    isMoveOut = false;
                }
            }
            else
            {
                speed = UnityEngine.Random.Range(9f, 15f); //m/s

                time1 += 1;
                if (time1 % 360 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
        }
        //出来左右直线飞
        else if (randomNum == 1)
        {
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来直直线飞
        else if (randomNum == 2)
        {
            speed = UnityEngine.Random.Range(5f, 10f); //m/s

            time1 += 1;
            // Straight flight along the spawn-time heading, released at tick 480.
            if (time1 % 480 == 0)
            {
                EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                restore();
            }
            transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
        }
        //出来不动，直线飞
        else
        {
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    // Nearer dive with a 0.5-unit turn threshold, then flight at [5, 10] units per
                    // second until tick 360.
                    if (transform.localPosition.z > MonoSingleton<Player>.Instance.playerObj.transform.localPosition.z + 0.5f)
                    {
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
                    }

                    isMoveIn = false;
                    isMoveOut = false;
                }
            }
            else
            {
                speed = UnityEngine.Random.Range(5f, 10f); //m/s

                time1 += 1;
                if (time1 % 360 == 0)
                {
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            }
        }
    }

    /// <summary>
    /// Same patterns, intervals and endpoints as Move6, with single shots every 55 pattern ticks.
    /// Initialize's case 17 matches case 6.
    /// </summary>
    void Move17()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // time1 runs 1 to 480 between resets, so shots land every 55 ticks.
                time1 += 1;

                if (time1 % 55 == 0)
                {
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    }
                }

                // Every 120 ticks the enemy hops to a random point with x in [-4, 4.1] and z in
                // [Zmin, Zmax].
                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                // The exit on tick 480 goes to x in [-12, -9] or [9, 12] at z 13 and replaces the
                // hop set just above.
                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Back-and-forth at z 12, with a 55-tick shot and five-tick pause inside x ±5.5.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // For id 17, Initialize gives this variant the same endpoints as variant 1, so it is a
            // second back-and-forth at z 12.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // Side-to-side sweep between x -3.5 and x 3.5 with a random z in [-2, 12] on each
            // arrival.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = -3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same patterns, intervals and endpoints as Move2, and Initialize's case 18 matches case 2.
    /// </summary>
    void Move18()
    {
        //只出来不动的时候发射直线子弹
        if (randomNum == 0)
        {
            transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }
            else
            {
                // time1 runs 1 to 480 between resets, so shots land every 55 ticks.
                time1 += 1;

                if (time1 % 55 == 0)
                {
                    if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                    {
                        AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    }
                }

                // The 120-tick hop and the 480-tick exit work exactly as in Move2, with the exit
                // block placed after the hop so that it wins on tick 480.
                if (time1 % 120 == 0)
                {
                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    x = UnityEngine.Random.Range(-4f, 4.1f);
                    y = 0f;
                    z = UnityEngine.Random.Range(Zmin, Zmax);
                    endPoint0 = new Vector3(x, y, z);

                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = true;
                }

                if (time1 % 480 == 0)
                {
                    time1 = 0;

                    speed = UnityEngine.Random.Range(0.03f, 0.08f);
                    x = 0f;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        x = UnityEngine.Random.Range(-12f, -9f);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(9f, 12f);
                    }
                    y = 0f;
                    endPoint0 = new Vector3(x, y, 13);

                    isMoveIn = false;
                    isMove = false;
                    isMoveOut = true;
                }

            }

            if (isMove)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = false;
                    isMoveOut = false;
                    isMove = false;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.5f)
                {
                    transform.localPosition = endPoint0;
                    EnemyPool._instance.enemyTypes.Remove(GetComponent<EnemyType>());
                    restore();
                }
            }
        }
        //出来左右移动的时候发射直线子弹
        else if (randomNum == 1)
        {
            // Back-and-forth at z 12 with a 55-tick shot and five-tick pause.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
        //出来上下移动的时候发射直线子弹
        else if (randomNum == 2)
        {
            // Up-down sweep between z -2 and z 12 with a random x on each arrival.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }

            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = 12;
                        endPoint0 = new Vector3(x, y, z);
                    }
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);
                    }
                }
            }
        }
        //出来从一侧移动到另外一侧的时候发射直线子弹
        else
        {
            // For id 18 these endpoints match variant 1's, so this is also a back-and-forth at z
            // 12.
            time1 += 1;

            if (time1 % 55 == 0)
            {
                if (transform.localPosition.x >= -5.5f && transform.localPosition.x <= 5.5f)
                {
                    AIBulletItem aIBulletItem = AiBulletPool._instance.Create(id, bulletPos, false);
                    isShoot = true;
                    shootTime = 0;
                    return;
                }
            }
            if (isMoveIn)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint1, 0.1f);

                float de = (transform.localPosition - endPoint1).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint1;
                    isMoveIn = false;
                    isMoveOut = true;
                }
            }

            if (isMoveOut)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint0, 0.1f);

                float de = (transform.localPosition - endPoint0).magnitude;
                if (de <= 0.1f)
                {
                    transform.localPosition = endPoint0;
                    isMoveIn = true;
                    isMoveOut = false;
                }
            }
        }
    }

    public void Die()
    {
        // The enemy is marked dead and its collider disabled at once, so it stops moving and
        // raises no further trigger contacts. The sounds and the delayed restore happen only if
        // the object is active in the hierarchy, since StartCoroutine needs an active object. Die
        // leaves EnemyPool's enemyTypes alone; DelLifeValue removes the enemy before calling it.
        dieBool = true;
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
        if (gameObject.activeInHierarchy)
        {
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Bomb2, false, null);
            StartCoroutine(LoadDie());
        }

    }

    IEnumerator LoadDie()
    {
        // Shakes the camera and drops a coin at the world position of death, with its sound.
        CameraMove._instance.SetShake(5, 6);

        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Coin, false, null);
        CoinPool._instance.Create(transform.position,false,true);

        // The model is hidden and the explosion shown and turned toward the main camera, followed
        // by a vibration call through SDKTool.
        enemyModel.SetActive(false);
        boomEffect.SetActive(true);
        boomEffect.transform.LookAt(MonoSingleton<Player>.Instance.mainCamera.transform);
        SDKTool._instan.Vibrations(100, true);

        // WaitForSeconds counts scaled time, so a slowed or zero time scale delays the restore by
        // the same factor.
        yield return new WaitForSeconds(1f);

        boomEffect.SetActive(false);
        enemyModel.SetActive(true);
        // Health is refilled with the unscaled lifeValue, and Initialize applies the level
        // multiplier again on the next spawn. dieBool stays true after restore, so the enemy
        // remains frozen until then.
        lifeValue2 = lifeValue;
        restore();
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    public void Initialize(int _id)
    {
        // Clears the shooting and pass flags, computes level-scaled health and re-enables the
        // collider before choosing id-specific points. Only case 0 resets time1; every other id
        // relies on restore, or on a fresh object, having left it at 0.
        isOutDi = false;


        isShoot = false;
        shootTime = 0;
        isGet = false;
        isPass = false;

        // Health doubles with each level: lifeValue 10 gives 10 at lvId 0, 40 at lvId 2 and 80 at
        // lvId 3.
        lifeValue2 = lifeValue;
        lifeValue2 = lifeValue2 * Mathf.Pow(2, AppData.Instance.lvId);

        // dieBool is cleared only here, which is why a pooled enemy that died stays frozen until
        // Initialize runs.
        dieBool = false;
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }

        id = _id;
        switch (id)
        {
            // 只出来随机直线飞
            case 0:
                time1 = 0;
                sz = 0;
                des = 10;

                isOutDi = true;
                // The int overload of Random.Range excludes its upper bound, so randomNum is 0, 1,
                // 2 or 3 with equal chance.
                randomNum = UnityEngine.Random.Range(0, 4);
                foreach (GameObject item in maskObjs)
                {
                    item.layer = LayerId.AiPlayer;
                }
                {
                    // The local positions set in these branches are overwritten below when isOutDi
                    // moves the enemy to the boss point. Only the endpoints and flags set here
                    // carry into Move0.
                    if (randomNum == 0)
                    {
                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = 28f;
                        transform.localPosition = new Vector3(x, y, z);

                        isMoveIn = false;
                        isMoveOut = false;
                        isMove = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        // endPoint0 is not set here; Move0 draws it when the enemy first reaches
                        // endPoint1.
                        x = -3.5f;
                        y = 0f;
                        z = 20;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        // endPoint0 is drawn by Move0 on the first arrival at endPoint1, at x -3.5
                        // with a random z.
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                // isOutDi was set to true above for this id, so this always runs. The layers
                // switch to Default for the rise, and the world position jumps to BossPool's
                // bossPoint, from where Move0 climbs to upPos and descends to downPos.
                if (isOutDi)
                {
                    moveEndBoolUp0 = true;
                    moveEndBoolDown0 = false;
                    foreach (GameObject item in maskObjs)
                    {
                        item.layer = LayerId.Default;
                    }
                    transform.position = BossPool._instance.bossPoint.position;
                }
                break;

            case 1:
                speed = UnityEngine.Random.Range(0.045f, 0.095f);
                randomNum = UnityEngine.Random.Range(0, 4);
                isOutDi = true;
                foreach (GameObject item in maskObjs)
                {
                    item.layer = LayerId.AiPlayer;
                }
                {
                    // Dive setup: the start is x -9 or 9 with even odds at z 25, and the approach
                    // point is x in [-3.5, 3.5], z in [5.5, 13].
                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = -9f;
                        }
                        else
                        {
                            x = 9f;
                        }
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(5.5f, 13f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        // LookAt is taken from this random spawn point before the jump to the boss
                        // point. The straight flight in Move1 therefore keeps this heading, rather
                        // than one computed from where the enemy ends up after the rise.
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);

                    }
                    else
                    {
                        // The approach point is nearer than variant 0's, with z in [2, 5], and
                        // Move1 pairs it with the 0.5-unit turn threshold.
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(2f, 5f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }

                // As for id 0, isOutDi is always true here, so every id 1 enemy starts at the boss
                // point and rises.
                if (isOutDi)
                {
                    moveEndBoolUp0 = true;
                    moveEndBoolDown0 = false;
                    foreach (GameObject item in maskObjs)
                    {
                        item.layer = LayerId.Default;
                    }
                    transform.position = BossPool._instance.bossPoint.position;
                }
                break;

            // 只出来不动的时候发射直线子弹---进入屏幕指向玩家
            case 2:
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        // The spawn x comes from the int overload of Random.Range, so it is one of
                        // -7, -6, -5 or 4, 5, 6. The target x below uses float bounds and can be
                        // any value in [-4, 4.1].
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        // Back-and-forth setup: the start and endPoint0 are both (-9, 0, 12), and
                        // endPoint1 mirrors them to (9, 0, 12).
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        // The enemy starts at (-3.5, 0, 20) with its first target at z -2.
                        // endPoint0 is drawn by the move routine on arrival.
                        x = -3.5f;
                        y = 0f;
                        z = 20;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        // Same endpoints as variant 1.
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 出来左右移动的时候发射直线子弹
            case 3:
                // Every variant is set up exactly as in case 2.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -3.5f;
                        y = 0f;
                        z = 20;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 出来上下移动的时候发射直线子弹
            case 4:
                // Same as case 2 for variants 0 and 1. Variant 2 gets back-and-forth endpoints,
                // and variant 3 starts at (-9, 0, 12) heading for x 3.5 with a random z, matching
                // Move4's movement.
                speed = UnityEngine.Random.Range(0.015f, 0.04f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 出来从一侧移动到另外一侧的时候发射直线子弹
            case 5:
                // Variants 0 to 2 are set up as in case 2. Variant 3 sets up Move5's dive from x
                // -9 or 9 at z 25.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -3.5f;
                        y = 0f;
                        z = 20;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = -9f;
                        }
                        else
                        {
                            x = 9f;
                        }
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(5.5f, 13f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 只出来不动的时候发射直线子弹
            case 6:
                // Variants 0 and 1 match case 2. Variant 2 is a back-and-forth and variant 3 a
                // side-to-side sweep from (-9, 0, 12), matching Move6; case 17 repeats this setup.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 只出来不动的时候发射扇型子弹
            case 7:
                // No randomNum is drawn. The spawn x is an int from -7 to -5 or from 4 to 6, z is
                // in [Zmin, Zmax], and isMoveIn sends Move7 to a random point first.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                x = 0f;
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    x = UnityEngine.Random.Range(-7, -4);
                }
                else
                {
                    x = UnityEngine.Random.Range(4, 7);
                }
                y = 0f;
                z = UnityEngine.Random.Range(Zmin, Zmax);
                transform.localPosition = new Vector3(x, y, z);

                x = UnityEngine.Random.Range(-4f, 4.1f);
                z = UnityEngine.Random.Range(Zmin, Zmax);
                endPoint0 = new Vector3(x, y, z);

                isMoveIn = true;
                isMoveOut = false;
                break;

            // Ids 8 to 14 set only the common fields above, and their move routines do nothing.
            case 8:

                break;

            case 9:

                break;

            case 10:

                break;

            case 11:

                break;

            case 12:

                break;

            case 13:

                break;

            case 14:

                break;

            case 15:
                // Same points as case 1 but without the boss-point rise, so these positions and
                // the LookAt in variant 2 apply from the first frame.
                speed = UnityEngine.Random.Range(0.045f, 0.095f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {
                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = -9f;
                        }
                        else
                        {
                            x = 9f;
                        }
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(5.5f, 13f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);

                    }
                    else
                    {
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(2f, 5f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            case 16:
                // Identical to case 15.
                speed = UnityEngine.Random.Range(0.045f, 0.095f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {
                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = -9f;
                        }
                        else
                        {
                            x = 9f;
                        }
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(5.5f, 13f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);
                        transform.LookAt(MonoSingleton<Player>.Instance.playerObj.transform);

                    }
                    else
                    {
                        x = UnityEngine.Random.Range(-9f, 9f);
                        y = 0f;
                        z = 25;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = UnityEngine.Random.Range(2f, 5f);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 出来左右移动的时候发射直线子弹
            case 17:
                // Identical setup to case 6.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        x = 3.5f;
                        y = 0f;
                        z = UnityEngine.Random.Range(-2f, 12);
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            // 出来上下移动的时候发射直线子弹
            case 18:
                // Identical setup to case 2.
                speed = UnityEngine.Random.Range(0.03f, 0.08f);
                randomNum = UnityEngine.Random.Range(0, 4);
                {

                    if (randomNum == 0)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            x = UnityEngine.Random.Range(-7, -4);
                        }
                        else
                        {
                            x = UnityEngine.Random.Range(4, 7);
                        }
                        y = 0f;
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-4f, 4.1f);
                        z = UnityEngine.Random.Range(Zmin, Zmax);
                        endPoint0 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 1)
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else if (randomNum == 2)
                    {
                        x = -3.5f;
                        y = 0f;
                        z = 20;
                        transform.localPosition = new Vector3(x, y, z);

                        x = UnityEngine.Random.Range(-3.5f, 3.5f);
                        y = 0f;
                        z = -2;
                        endPoint1 = new Vector3(x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                    else
                    {
                        x = -9;
                        y = 0f;
                        z = 12f;
                        transform.localPosition = new Vector3(x, y, z);

                        endPoint0 = new Vector3(x, y, z);
                        endPoint1 = new Vector3(-x, y, z);

                        isMoveIn = true;
                        isMoveOut = false;
                    }
                }
                break;

            default:
                break;
        }

        // Model on and effect off for every id, including the ids that get no other setup.
        enemyModel.SetActive(true);
        boomEffect.SetActive(false);
    }

    /// <summary>
    /// 伤害计算
    /// </summary>
    public void DelLifeValue(int value)
    {
        // The hit flash is triggered first, on every call.
        hitChangeColor.ChangeBool();

        // Damage is subtracted only while health is not negative, so a value of exactly 0 still
        // takes a hit and dies. Example: 40 health and hits of 15 go 25, 10, -5, and the enemy
        // dies on the third hit.
        if (lifeValue2 >= 0)
        {
            lifeValue2 -= value;
        }

        if (lifeValue2 <= 0)
        {
            // The enemy is marked dead and removed from EnemyPool's enemyTypes before Die runs,
            // since Die itself does not remove it.
            dieBool = true;
            EnemyPool._instance.enemyTypes.Remove(this);

            Die();
        }
    }

}
