/*
 * Controls one enemy aircraft's health and death. OnEnable restores the model, health bar and
 * collider, copies lifeValue into the running health lifeValue2, and picks a random point inside
 * the play area. delLifeValue is the hit entry point: once health reaches zero it disables the
 * collider, and Die swaps the model for the explosion, plays sounds and spawns a coin. Create
 * fires pooled id 0 bullets on a call-count interval, and ChangeOutV3 picks a point off to either
 * side.
 */
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;
using Enums;

public class AIPlayer : MonoBehaviour
{

    [Header("屏幕里面的点")]
    private Vector3 inV3;
    [Header("屏幕外面的点")]
    private Vector3 outV3;
    [Header("停留时间")]
    int time0;
    int time1;
    int time2;
    bool moveIn = false;
    bool moveOut = false;
    Vector3 endPoit;

    bool move;

    public int id;

    [Header("模型")]
    public GameObject aiObj;

    [Header("爆炸特效")]
    public GameObject bomb;

    [Header("ai飞机的血量")]
    private float lifeValue2;
    [Header("发射子弹时间间隔")]
    public int bulletTime = 5;

    [Header("ai飞机的血量")]
    public float lifeValue = 10;
    [Header("死亡")]
    public bool die = false;
    [Header("碰撞盒子")]
    public BoxCollider box;

    [Header("受到攻击改变颜色")]
    public HitChangeColor hitChangeColor;

    [Header("血条")]
    public GameObject xuetiao;
    [Header("血条进度条")]
    public Transform hongse;
    private float sliderValue;
    int time3;

    Vector3 startV3 = Vector3.zero;
    private float moveStep = 0.01f;
    private Vector3 v3S = new Vector3(1, 1, 1);

    public float ds = 9;

    private void OnEnable()
    {
        xuetiao.SetActive(true);
        hongse.localScale = v3S;
        aiObj.SetActive(true);
        bomb.SetActive(false);
        box.enabled = true;
        die = false;
        lifeValue2 = lifeValue;
        ChangeInV3();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Chooses x in [-5, 5.1) and z in [0, 10.1) at the fixed height -3.2. It also picks a random
    /// step, and a time0 of 1 or 2, because the integer Random.Range excludes its upper bound.
    /// </summary>
    void ChangeInV3()//变化屏幕里面的点
    {
        moveStep = Random.Range(0.03f, 0.08f);
        moveIn = true;
        moveOut = false;
        time0 = Random.Range(1, 3);
        float Xinv3 = Random.Range(-5f, 5.1f);
        float Yinv3 = Random.Range(0, 10.1f);
        inV3 = new Vector3(Xinv3, -3.2f, Yinv3);
        endPoit = inV3;
    }

    void ChangeOutV3()//变化屏幕外面的点
    {
        moveStep = Random.Range(0.03f, 0.08f);
        moveIn = false;
        moveOut = true;
        float Xoutv3 = 0;
        time0 = Random.Range(1, 3);
        // Random.Range(0, 2) yields 0 or 1, which picks either the left band, x in [-12, -9], or
        // the right band, x in [9, 12].
        if (Random.Range(0, 2) == 0)
        {
            Xoutv3 = Random.Range(-12f, -9f);
        }
        else
        {
            Xoutv3 = Random.Range(9f, 12f);
        }

        float Youtv3 = Random.Range(0, 10.1f);
        outV3 = new Vector3(Xoutv3, -3.2f, Youtv3);
        endPoit = outV3;
    }

    /// <summary>
    /// 发射子弹
    /// </summary>
    void Create()
    {
        // Counts only at normal time scale, so a paused or slowed game fires nothing. Every
        // bulletTime-th call spawns a bullet at the entry of the player's bulletTransformList
        // indexed by this id.
        if (Time.timeScale == 1)
        {
            time3++;
            if (time3 % bulletTime == 0)
            {
                time3 = 0;
                AiBulletPool._instance.Create(0, Player.Instance.bulletTransformList[id]);
            }
        }
    }

    /// <summary>
    /// 减血
    /// </summary>
    public void delLifeValue()
    {
        hitChangeColor.ChangeBool();
        // For example, with lifeValue 10 the tenth hit brings lifeValue2 to 0 and triggers death.
        if (lifeValue2 >= 0)
        {
            lifeValue2--;
        }
        if (lifeValue2 <= 0)
        {
            die = true;
            box.enabled = false;
            Die();
        }
    }

    public void Die()
    {
      
        xuetiao.SetActive(false);

        MonoSingleton<SoundManager>.Instance.Play(SoundId.Bomb2);
        aiObj.SetActive(false);
        bomb.SetActive(true);

        MonoSingleton<SoundManager>.Instance.Play(SoundId.Coin);

        CoinPool._instance.Create(transform.position, false, true);

        Debug.LogError("创建金币...");
    }
}
