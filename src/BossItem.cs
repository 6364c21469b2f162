/*
 * Runs one pooled boss through its entry flight, its movement and firing pattern for its id, its
 * health bar and its death. Initialize resets every timer and flag and scales health by two to the
 * power of the level id. OnUpdate then refreshes the health slider and flies the boss first to
 * moveList0[0] and then to moveList0[1]. When it arrives, the boss becomes hittable on the Boss
 * layer, the player is released to shoot, and the pattern methods start. Each volley pauses
 * movement for five frames. DeLBlood subtracts hits, and at zero it clears the boss, waits one
 * second, advances the cube stage and returns the boss to the pool.
 */
using JalveTia.Pool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossItem : Pooled_BehaviorUnit
{
    [Header("掉血闪烁")]
    public HitChangeColor hit;
    [Header("boss的ID")]
    public int id;
    [Header("模型")]
    public GameObject obj;
    [Header("第0个随机移动")]
    bool moveRandom = false;
    [Header("第0个出场往上移动")]
    bool moveEndBoolUp0 = true;
    [Header("第0个出场往下移动")]
    bool moveEndBoolDown0 = true;
    [Header("第0个出场的位置")]
    public List<Vector3> moveList0;
    /// <summary>
    /// Frame count of wandering. A new wander target is picked whenever it is a multiple of
    /// time0_1.
    /// </summary>
    int time0;//第0个随机移动的计时
    bool isWait;
    int timer1;
    int timer2;
    [Header("boss血量")]
    public float blood1 = 200;//boos血量
    
    [Header("boss血量")]
    public float blood2;//当前血量

    [Header("当前最大血量")]
    public float blood3;

    [Header("爆炸特效")]
    public GameObject bomb;
    [Header("boos发射子弹位置")]
    public Transform bulletPos;
    [Header("模型")]
    public List<GameObject> objList;

    public Animator anima;
    [Header("发射间隔")]
    int time = 120;
    /// <summary>
    /// Frames spent in the rage phase. It stays at 240 or more afterwards, so the phase happens
    /// once per spawn.
    /// </summary>
    int goTimer;
    bool isBossGo;//给个状态来表现
    [Header("是否正在发射子弹")]
    public bool isShoot = false;
    [Header("发射子弹暂停移动计时器")]
    public int shootTime;



    protected override void OnInitFirst() { }
    protected override void OnInitSecond() { }
    protected override void OnUpdate()
    {
        BossBloodSlider();

        MoveEnd0_0();

        // During a volley pause, timer1 and wandering are frozen. The pause starts on the frame
        // after firing and lasts five frames, because shootTime reaches 5 on the fifth.
        if(isShoot)
        {
            shootTime++;
            if(shootTime>=5)
            {
                shootTime = 0;
                isShoot = false;
            }
            return;
        }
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
            default: break;
        }
    }
    float des1 = 10;
    /// <summary>
    /// The two phases run in sequence. Reaching the rise target within 0.2 switches to the descent,
    /// and reaching the second point within 0.2 ends the entry.
    /// </summary>
    private void MoveEnd0_0()
    {
        if (moveEndBoolUp0)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, moveList0[0], 0.6f);
            des1 = (transform.localPosition - moveList0[0]).magnitude;

            if (des1 <= 0.2f)
            {
                moveEndBoolUp0 = false;
                des1 = 10;
                moveEndBoolDown0 = true;
            }
        }

        if (moveEndBoolDown0)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, moveList0[1], 0.7f);
            des1 = (transform.localPosition - moveList0[1]).magnitude;

            if (des1 <= 0.2f)
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    // Layers are Default until now, so BulletItem's Boss-layer check cannot damage
                    // the boss during its entry.
                    objList[i].layer = LayerId.Boss;
                }
                // The player is only released to shoot when it is not dead.
                if (PlayerTrigger.Instance.dieBool)
                { }
                else
                {
                    Player.Instance.countDownBool = true;
                    Player.Instance.shooting = true;
                    Player.Instance.gogo = true;
                }
                moveEndBoolDown0 = false;
                // Enables the Move methods, which all do nothing until this flag is set.
                moveRandom = true;
                UserData.Instance.isBoss = true;
            }
        }
    }

    int currentBullet;
    int currentIndex;
    void Move0()//boss0 左右移动 ,发射直线子弹
    {
        if (moveRandom)
        { 
            timer1 += 1;
           
            _BossGo();
            // Volley bullet ids alternate 10, 21, 10 and so on through currentIndex.
            if (timer1 % time == 0)
            {
                List<int> bulletList = new List<int> { 10, 21 };
                currentBullet = bulletList[currentIndex];
                currentIndex++;
                if (currentIndex >= bulletList.Count)
                {
                    currentIndex = 0;
                }
                StartCoroutine(waitBullet0(currentBullet));
                isShoot = true;
                shootTime = 0;
            }
            else
            {
                // time0 starts at 0, so the first wandering frame picks a target. For example, if
                // the new interval is 80, the next pick comes at time0 = 80. If that pick draws
                // 70, the one after comes at 140, the next multiple of 70.
                if (time0 % time0_1 == 0)
                {
                    // The integer Random.Range gives x from -4 to 3, and the float range gives z
                    // between 7 and 21.
                    v0 = new Vector3(Random.Range(-4, 4), 0, Random.Range(7f, 21f));
                    time0_1 = Random.Range(60, 110);
                }
        
                // Moves at most 0.1 units per frame toward the wander target.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, v0, 0.1f);
                time0 += 1;
            }
        }
    }

    Vector3 v0 = Vector3.zero;
    int time0_1 = 20;
    /// <summary>
    /// Fires four bullets 0.2 seconds apart, the first at once. Later ones are skipped once
    /// moveRandom is cleared by death. Each runs at 20% speed with a random yaw within ±25 degrees.
    /// </summary>
    IEnumerator waitBullet0(int index)
    {
        isWait = true;
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                AIBulletItem bullet = AiBulletPool._instance.Create(index,bulletPos);
                bullet.speed *= 0.2f;
                bullet.destoryTime = 400;
                bullet.transform.Rotate(new Vector3(0, Random.Range(-25f, 25f), 0));
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                if (moveRandom)
                {
                    AIBulletItem bullet = AiBulletPool._instance.Create(index, bulletPos);
                    bullet.speed *= 0.2f;
                    bullet.destoryTime = 400;
                    bullet.transform.Rotate(new Vector3(0, Random.Range(-25f, 25f), 0));
                }
            }
        }
        isWait = false;
    }

    public void _BossGo()
    {
        // Triggers once when health falls to 100 or less. This is an absolute value, not scaled by
        // level. For example, a 120-frame interval drops to 60 for 240 frames and then returns to
        // 120.
        if (!isBossGo&& blood2 <= 100&&goTimer==0)
        {
            isBossGo = true;
            anima.SetTrigger("isGo");
            time = time / 2;
        }
        if (isBossGo)
        {
            goTimer++;
            if (goTimer >= 240)
            {
                time = time * 2;
                isBossGo = false;
                anima.SetTrigger("isIdle");
            }
        }
    }

    void Move2()
    {
        if(moveRandom)
        { 
            timer1 += 1;
            if (timer1 % time == 0)
            {
                List<int> bulletList = new List<int> { 11, 19 ,20};

                for (int i = 0; i < bulletList.Count; i++)
                {
                    AIBulletItem bullet = AiBulletPool._instance.Create(bulletList[i], bulletPos);
                    bullet.speed *= 0.2f;
                    bullet.destoryTime = 400;
                    // With i as the bullet index, the yaws are -25, then -10 to 0, then 5 to 25
                    // degrees, so the three bullets fan out left to right.
                    bullet.transform.Rotate(new Vector3(0, -25 + Random.Range(15, 25f) * i, 0));
                    // After each volley the next one comes 90 to 119 frames later, because timer1
                    // restarts at zero.
                    time = Random.Range(90, 120);
                    timer1 = 0;
                }
                isShoot = true;
                shootTime = 0;
            }
            else
            {
                if (time0 % time0_1 == 0)
                {
                    v0 = new Vector3(Random.Range(-4, 4), 0, Random.Range(7f, 21f));
                    time0_1 = Random.Range(60, 110);
                }

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, v0, 0.1f);
                time0 += 1;
            }
        }
    }

    void Move1()
    {
        if (moveRandom)
        {
            timer1 += 1;
            // Uses a fixed 120-frame interval rather than time.
            if (timer1 % 120 == 0)
            {
                List<int> bulletList = new List<int> { 12 };

                for (int i = 0; i < bulletList.Count; i++)
                {
                    if (bulletList[i] == 12)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            AIBulletItem bullet = AiBulletPool._instance.Create(bulletList[i], bulletPos);
                            bullet.speed *= 0.2f;
                            bullet.destoryTime = 200;
                            // Yaws of 30, 60 and so on up to 360 degrees make a full ring of 12
                            // bullets spaced 30 degrees apart.
                            bullet.transform.Rotate(new Vector3(0, (30+30*j), 0));
                        }
                    }
                    else
                    {
                        AIBulletItem bullet = AiBulletPool._instance.Create(bulletList[i], bulletPos);
                        bullet.speed *= 0.2f;
                        bullet.destoryTime = 400;
                        bullet.transform.Rotate(new Vector3(0, -25 + Random.Range(15, 25f) * i, 0));
                    }
                    time = Random.Range(90, 120);
                    timer1 = 0;
                }
                isShoot = true;
                shootTime = 0;
            }
            else
            {
                if (time0 % time0_1 == 0)
                {
                    v0 = new Vector3(Random.Range(-4, 4), 0, Random.Range(7f, 21f));
                    time0_1 = Random.Range(60, 110);
                }

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, v0, 0.1f);
                time0 += 1;
            }
        }
    }

    void Move3()
    {
        if (moveRandom)
        {
            timer1 += 1;
            if (timer1 % time == 0)
            {
                List<int> bulletList = new List<int> { 13 };
                // The list has one entry, so currentIndex always wraps back to 0 and every shot
                // uses bullet 13.
                currentBullet = bulletList[currentIndex];
                currentIndex++;
                if (currentIndex >= bulletList.Count)
                {
                    currentIndex = 0;
                }
                AIBulletItem bullet = AiBulletPool._instance.Create(currentBullet, bulletPos);
                bullet.speed *= 0.2f;
                bullet.destoryTime = 400;
                bullet.transform.Rotate(new Vector3(0, Random.Range(-25f, 25f), 0));
                isShoot = true;
                shootTime = 0;
            }
            else
            {
                if (time0 % time0_1 == 0)
                {
                    v0 = new Vector3(Random.Range(-4, 4), 0, Random.Range(7f, 21f));
                    time0_1 = Random.Range(60, 110);
                }

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, v0, 0.1f);
                time0 += 1;
            }
        }
    }
    void Move4()
    {
       
    }

    public void Initialize(int _id)
    {
        isShoot = false;
        shootTime = 0;
        isBossGo = false;
        goTimer = 0;
        time = 120;
        RunIngLayer._instance.ShowOrHide(true);
        obj.SetActive(true);
        bomb.SetActive(false);
        id = _id;   

        // Restarts the entry flight with the rise phase only. The descent is enabled when the rise
        // target is reached.
        moveEndBoolDown0 = false;
        moveEndBoolUp0 = true;
        moveRandom = false;
        isWait =false;
        des1 = 10;
        time0 = 0;
        timer1 = 0;
        timer2 = 0;
        
        // Keeps the boss unhittable until the entry completes.
        for (int i = 0; i < objList.Count; i++)
        {
            objList[i].layer = LayerId.Default;
        }
        blood2 = blood1;
        // Health doubles per level: blood1 200 at lvId 2 gives 800, which is also stored as the
        // slider maximum.
        blood2 = blood2*Mathf.Pow(2, AppData.Instance.lvId); 
        blood3 = blood2;
    }

    /// <summary>
    /// boss减血
    /// </summary>
    /// <param name="value"></param>
    public void DeLBlood(int value)
    {
        Debug.Log("减血+金币...");
        // Every hit spawns a coin at the boss, not only the final one.
        CoinPool._instance.Create(transform.position, false,true);
        blood2 -= value;

        // Flashes the model on each hit.
        hit.ChangeBool();

        if (blood2 <= 0)
        {
            UserData.Instance.isBoss = false;
            // Stops movement, firing and any bullets still waiting in waitBullet0.
            moveRandom = false;
            for (int i = 0; i < EnemyPool._instance.enemyTypes.Count; i++)
            {
                EnemyPool._instance.enemyTypes[i].isPass = true;
            }
            // Clears boss bullets already in flight.
            AiBulletPool._instance.Initialize();
            RunIngLayer._instance.ShowOrHide(false);
            SoundManager.Instance.Play(Enums.SoundId.Bomb2);
            obj.SetActive(false);
            Debug.Log("结束...");
            bomb.SetActive(true);
            // The clean-up and return to the pool are delayed one second so the explosion can
            // play.
            StartCoroutine(OutTime0());

            Player.Instance.countDownBool = false;
            Player.Instance.shooting = false;
            Player.Instance.gogo = false;
        }
    }


    IEnumerator OutTime0()
    {
        yield return new WaitForSeconds(1);
        // If the player died in that second, the boss stays out of the pool and the stage does not
        // advance.
        if (!Player.Instance.isDeath)
        {
            CubePool._instance.NextZhuZi();
            isShoot = false;
            shootTime = 0;
            time0 = 0;
            timer1 = 0;
            timer2 = 0;
            isWait = false;
            isBossGo = false;
            goTimer = 0;
            // Timers are cleared before returning to the pool, so a reused unit does not carry
            // over rage or volley state.
            restore();
        }
    }

    float sliderValue;//滑动条当前百分比=当前血量/总血量
    public void BossBloodSlider()//boss持续掉血
    {
        // For example, 400 remaining of an 800 maximum fills half the bar.
        sliderValue = blood2  / blood3;
        RunIngLayer._instance.bossSliderInfo.bossSlider.fillAmount = sliderValue;
    }
    /// <summary>
    /// Pending volleys and the delayed clean-up stop when the boss is deactivated, including on
    /// restore.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
