/*
 * Drives one pooled enemy bullet. Initialize sets its kind (id) and its target, may swap in a
 * material chosen by ChangeWaterColor.Instance.id1, and starts the frame counter. OnUpdate
 * recycles several straight-flying kinds after a fixed number of calls. FixedUpdate either
 * translates each kind along its local forward, sometimes spinning the model, or, for ids 3, 13,
 * 18 and 21, accelerates and steers toward Target until MaximumLifeTime runs out. Every recycle
 * path, including the player and shield contacts in OnTriggerEnter, first removes the bullet from
 * AiBulletPool._instance.bulletItemList and then calls restore, which puts materials, scale and
 * motion state back to their start values.
 */
using System.Collections.Generic;
using JalveTia.Pool;
using UnityEngine;

public class AIBulletItem : Pooled_BehaviorUnit
{
    [Header("销毁计时")]
    public int destoryTime = 50;

    [Header("选择子弹模型")]
    public Transform model;
    [Header("速度")]
    public float speed = 20;
    [Header("是否追踪")]
    public bool isTrack = true;

    [Tooltip("最大转弯速度")]
    [SerializeField] private float MaximumRotationSpeed = 120;
    [Tooltip("加速度")]
    [SerializeField] private float AcceleratedVeocity = 12.8f;
    [Tooltip("最高速度")]
    [SerializeField] private float MaximumVelocity = 7;
    [Tooltip("生命周期")]
    [SerializeField] private float MaximumLifeTime = 3;
    [Tooltip("上升期时间")]
    [SerializeField] private float AccelerationPeriod = 0.5f;

    /// <summary>
    /// Kind of bullet. It selects the branch in OnUpdate, FixedUpdate and Initialize, and it is the
    /// prefab index AiBulletPool.Create used to make this bullet.
    /// </summary>
    public int id;
    /// <summary>
    /// Set by Initialize; while it is true, OnUpdate advances time1. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool timeGo;
    [Header("子弹的终点位置")]
    public Vector3 endPos;
   
    /// <summary>
    /// OnUpdate call counter. The recycle check fires when it reaches a multiple of destoryTime,
    /// and restore resets it to 0 so a reused bullet counts from the start.
    /// </summary>
    int time1 = 0;//时间
    [Header("是否已经生成散射子弹")]
    bool isCreateNew = false;

    /// <summary>
    /// Resets the tracking and timing fields to their start values. CurrentVelocity and lifeTime
    /// are only reset in restore.
    /// </summary>
    protected override void OnInitFirst()
    {
        isTrack = true;
        isCreateNew = false;
        time1 = 0;
        deltaTime = 0;
        offset = Vector3.zero;
        angle = 0f;
        needTime = 0f;
    }

    protected override void OnInitSecond()
	{
	}

    /// <summary>
    /// Current speed of a homing bullet. It is 0 after restore, so the homing kinds start
    /// stationary and accelerate.
    /// </summary>
    public float CurrentVelocity;
    private float lifeTime;
    /// <summary>
    /// Transform the homing kinds steer toward, read on every fixed step. Initialize sets it from
    /// the pool, which passes the player object.
    /// </summary>
    public Transform Target;
    float deltaTime;
    /// <summary>
    /// Per-step scratch values for homing: the unit direction to Target, the angle to it in
    /// degrees, and the estimated seconds needed to turn that far.
    /// </summary>
    Vector3 offset = Vector3.zero;
    float angle;
    float needTime;
    Vector3 vz = new Vector3(0f, 0f, 1f);

    /// <summary>
    /// Puts the bullet back to its start state before the base restore runs. Every recoloured
    /// renderer gets material back, the random id 10 scale returns to 1, and the counters, speed
    /// and lifetime are zeroed, so the next Initialize starts from zero.
    /// </summary>
    public override void restore()
    {
        for (int i = 0; i < changeColorObjs.Count; i++)
        {
            changeColorObjs[i].GetComponent<Renderer>().material = material;
        }
        transform.localScale = new Vector3(1f, 1f, 1f);

        isTrack = true;
        deltaTime = 0;
        offset = Vector3.zero;
        angle = 0f;
        needTime = 0f;
        CurrentVelocity = 0f;
        lifeTime = 0f;
        time1 = 0;
        speed = 35;
        destoryTime = 50;
        isCreateNew = false;
        base.restore();
    }

    /// <summary>
    /// Counts calls while timeGo is set and recycles ids 2, 4, 5, 6, 10, 11, 12, 17, 19 and 20 when
    /// the count reaches destoryTime. That is 400 calls for most of them and 200 for ids 5 and 12.
    /// Other ids get no count-based recycle here; the homing ones expire through lifeTime in
    /// FixedUpdate.
    /// </summary>
    protected override void OnUpdate()
    {
        if (timeGo)
        {
            time1++;
            switch (id)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        // Removing first keeps bulletItemList limited to live bullets. restore
                        // then resets time1 to 0, so the modulo check cannot fire again before
                        // another full count.
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 3:
                    break;
                case 4:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 5:
                    destoryTime = 50 * 4;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 6:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 11:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 12:
                    destoryTime = 200;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 18:
                    break;
                case 19:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 20:
                    destoryTime = 50 * 8;
                    if (time1 % destoryTime == 0)
                    {
                        AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                        restore();
                    }
                    break;
                case 21:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the bullet on each fixed step according to its kind. The straight kinds translate
    /// along their own forward at speed times a per-kind factor. Ids 3, 13, 18 and 21 run the same
    /// homing routine, and kinds without a movement case are not moved here.
    /// </summary>
    private void FixedUpdate()
    {
        switch (id)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                // Quarter speed along local forward; id 6 uses the same factor while it also spins
                // its model.
                transform.Translate(Vector3.forward * speed * Time.deltaTime * 0.25f, Space.Self);
                break;
            case 3:
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so lifeTime and
                // the speed gain both advance by that amount each step.
                deltaTime = Time.deltaTime;
                lifeTime += deltaTime;
                // After MaximumLifeTime seconds (3 by default) the bullet is taken off
                // bulletItemList and restored.
                if (lifeTime > MaximumLifeTime)//销毁
                {
                    lifeTime = 0f;
                    AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                    restore();
                    return;
                }

                // Unit vector from the bullet to Target. Target is read on every step, so it has
                // to be assigned before a homing bullet is active.
                offset = (Target.position - this.transform.position).normalized;//当前朝向与追踪目标的位置差的向量
                angle = Vector3.Angle(this.transform.forward, offset);//当前朝向 与 目标方向的夹角

                // Estimated seconds to close the angle at the current turn rate. For example, an
                // angle of 30° with CurrentVelocity 3.5 of 7 gives a rate of 120 × 0.5 = 60°/s, so
                // needTime is 0.5 s. With CurrentVelocity 0 and a nonzero angle the result is
                // infinite, the Slerp factor below becomes 0, and the bullet keeps its heading
                // until it gains speed.
                needTime = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity));//预估时间 : 夹角/速度 = 转到所需时间

                if (isTrack)
                {
                    // Below a millisecond the remaining turn is negligible, so the bullet snaps
                    // straight onto the target direction.
                    if (needTime < 0.001f)//时间过短，可以直接调整朝向
                    {
                        this.transform.forward = offset;
                    }
                    else//使用插值转向
                    {
                        // Slerps by the share of the estimated turn time that this step covers. In
                        // the example above, a 0.02 s step moves 0.02 / 0.5 = 0.04 of the way
                        // toward the target direction.
                        transform.forward = Vector3.Slerp(transform.forward, offset, deltaTime / needTime).normalized;
                    }
                }

                // Acceleration does not depend on isTrack, so a bullet that has stopped steering
                // still speeds up.
                if (CurrentVelocity < MaximumVelocity)//加速，没到最高速度的时候
                {
                    CurrentVelocity += deltaTime * AcceleratedVeocity;
                }
                // Moves along the forward just updated, so this step's turn already affects this
                // step's displacement.
                this.transform.position += transform.forward * CurrentVelocity * deltaTime;//继续朝前移动
                break;
            case 4:
                // Spins only the model child, by 8° per fixed step about its local Y. The visible
                // mesh rotates while the bullet's own forward, and so its path, stays fixed.
                model.Rotate(new Vector3(0, 8, 0), Space.Self);
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
                break;
            case 5:
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
                break;
            case 6:
                model.Rotate(new Vector3(0, 0, 10), Space.Self);
                transform.Translate(Vector3.forward * speed * Time.deltaTime * 0.25f, Space.Self);
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                model.Rotate(new Vector3(0, 8, 0), Space.Self);
                // Translate without a Space argument uses Space.Self, so this matches the explicit
                // local-forward moves in the other cases.
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                break;
            case 11:
                model.Rotate(new Vector3(0, 8, 0), Space.Self);
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                break;
            case 12:
                transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
                break;
            case 13:
                deltaTime = Time.deltaTime;
                lifeTime += deltaTime;
                if (lifeTime > MaximumLifeTime)//销毁
                {
                    lifeTime = 0f;
                    AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                    restore();
                    return;
                }

                // Ids 13, 18 and 21 repeat the homing routine of id 3 unchanged, so a change to
                // the steering has to be made in all four cases.
                offset = (Target.position - this.transform.position).normalized;//当前朝向与追踪目标的位置差的向量
                angle = Vector3.Angle(this.transform.forward, offset);//当前朝向 与 目标方向的夹角

                needTime = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity));//预估时间 : 夹角/速度 = 转到所需时间

                if (isTrack)
                {
                    if (needTime < 0.001f)//时间过短，可以直接调整朝向
                    {
                        this.transform.forward = offset;
                    }
                    else//使用插值转向
                    {
                        transform.forward = Vector3.Slerp(transform.forward, offset, deltaTime / needTime).normalized;
                    }
                }

                if (CurrentVelocity < MaximumVelocity)//加速，没到最高速度的时候
                {
                    CurrentVelocity += deltaTime * AcceleratedVeocity;
                }
                this.transform.position += transform.forward * CurrentVelocity * deltaTime;//继续朝前移动
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                // Tumbles the model 8° per step about local X and moves at 0.4 × speed.
                model.Rotate(new Vector3(8, 0, 0), Space.Self);
                transform.Translate(Vector3.forward * speed * 0.4f * Time.deltaTime, Space.Self);
                break;
            case 18:
                deltaTime = Time.deltaTime;
                lifeTime += deltaTime;
                if (lifeTime > MaximumLifeTime)//销毁
                {
                    lifeTime = 0f;
                    AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                    restore();
                    return;
                }

                offset = (Target.position - this.transform.position).normalized;//当前朝向与追踪目标的位置差的向量
                angle = Vector3.Angle(this.transform.forward, offset);//当前朝向 与 目标方向的夹角

                needTime = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity));//预估时间 : 夹角/速度 = 转到所需时间

                if (isTrack)
                {
                    if (needTime < 0.001f)//时间过短，可以直接调整朝向
                    {
                        this.transform.forward = offset;
                    }
                    else//使用插值转向
                    {
                        transform.forward = Vector3.Slerp(transform.forward, offset, deltaTime / needTime).normalized;
                    }
                }

                if (CurrentVelocity < MaximumVelocity)//加速，没到最高速度的时候
                {
                    CurrentVelocity += deltaTime * AcceleratedVeocity;
                }
                this.transform.position += transform.forward * CurrentVelocity * deltaTime;//继续朝前移动
                break;
            case 19:
                model.Rotate(new Vector3(0, 8, 0), Space.Self);
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                break;
            case 20:
                model.Rotate(new Vector3(0, 8, 0), Space.Self);
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                break;
            case 21:
                deltaTime = Time.deltaTime;
                lifeTime += deltaTime;
                if (lifeTime > MaximumLifeTime)//销毁
                {
                    lifeTime = 0f;
                    AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
                    restore();
                    return;
                }

                offset = (Target.position - this.transform.position).normalized;//当前朝向与追踪目标的位置差的向量
                angle = Vector3.Angle(this.transform.forward, offset);//当前朝向 与 目标方向的夹角

                needTime = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity));//预估时间 : 夹角/速度 = 转到所需时间

                if (isTrack)
                {
                    if (needTime < 0.001f)//时间过短，可以直接调整朝向
                    {
                        this.transform.forward = offset;
                    }
                    else//使用插值转向
                    {
                        transform.forward = Vector3.Slerp(transform.forward, offset, deltaTime / needTime).normalized;
                    }
                }

                if (CurrentVelocity < MaximumVelocity)//加速，没到最高速度的时候
                {
                    CurrentVelocity += deltaTime * AcceleratedVeocity;
                }
                this.transform.position += transform.forward * CurrentVelocity * deltaTime;//继续朝前移动
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles three kinds of contact. The player and shield contacts both recycle the bullet; a
    /// "Track" contact only switches off steering.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // A player-layer collider that is not the shield calls the player's delLifeValue. Because
        // of the tag test, this branch and the "Baohuzhao" branch below never both run.
        if (other.gameObject.layer == LayerId.Player && other.tag != "Baohuzhao")
        {
            MonoSingleton<Player>.Instance.delLifeValue();
            AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
            restore();
        }
        
        // This check is independent of the branch above, so a player-layer collider tagged "Track"
        // both recycles the bullet and clears isTrack.
        if (other.tag == "Track")
        {
            isTrack = false;
        }

        // Shield contact recycles the bullet without calling delLifeValue.
        if (other.tag == "Baohuzhao")
        {
            AiBulletPool._instance.bulletItemList.Remove(GetComponent<AIBulletItem>());
            restore();
        }
    }

    [Header("需要替换不同颜色材质球的对象")]
    public List<GameObject> changeColorObjs;
    [Header("本身材质")]
    public Material material;

    /// <summary>
    /// Prepares a bullet taken from the pool. It picks a material from
    /// AiBulletPool._instance.AIbulletMaterials by the pair of id1 and bullet id. With id1 0, ids 5
    /// and 2 get entry 0; with id1 2, id 6 gets entry 1; with id1 3, id 3 gets entry 2. Any other
    /// pair keeps the current material. Then it records the id and the target and starts the frame
    /// count.
    /// </summary>
    public void Initialize(int _id, Transform _endPos)
    {
        // When no ChangeWaterColor instance exists, the recolouring is skipped entirely.
        if (ChangeWaterColor.Instance!= null)
        {
            if (ChangeWaterColor.Instance.id1 == 0)
            {
                if (_id == 5)
                {
                    for (int i = 0; i < changeColorObjs.Count; i++)
                    {
                        changeColorObjs[i].GetComponent<Renderer>().material = AiBulletPool._instance.AIbulletMaterials[0];
                    }
                }

                if (_id == 2)
                {
                    for (int i = 0; i < changeColorObjs.Count; i++)
                    {
                        changeColorObjs[i].GetComponent<Renderer>().material = AiBulletPool._instance.AIbulletMaterials[0];
                    }
                }
            }
            else if (ChangeWaterColor.Instance.id1 == 2)
            {
                if (_id == 6)
                {
                    for (int i = 0; i < changeColorObjs.Count; i++)
                    {
                        changeColorObjs[i].GetComponent<Renderer>().material = AiBulletPool._instance.AIbulletMaterials[1];
                    }
                }
            }
            else if (ChangeWaterColor.Instance.id1 == 3)
            {
                if (_id == 3)
                {
                    for (int i = 0; i < changeColorObjs.Count; i++)
                    {
                        changeColorObjs[i].GetComponent<Renderer>().material = AiBulletPool._instance.AIbulletMaterials[2];
                    }
                }
            }
        }

        id = _id;
        // endPos takes the target's local position, not its world position.
        endPos = _endPos.localPosition;
        Target = _endPos;
        timeGo = true;

        // Id 10 bullets get a uniform random scale between 1 and 1.3, for example 1.15 on all
        // axes; restore resets it to 1.
        if (id == 10)
        {
            var scale = Random.Range(1f, 1.3f);
            this.transform.localScale = new Vector3(scale, scale, scale);
        }

    }

}
