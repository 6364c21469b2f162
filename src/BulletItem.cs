/*
 * Moves one pooled player bullet and resolves what it hits. Initialize places the bullet at the
 * player's bullet origin at zero scale. LateUpdate grows it to 0.2 and moves it along its local
 * down axis. It also snaps the rotation back to the stored r0 once the bullet is two units from
 * the z recorded at spawn. Type 0 bullets expire after 50 updates. On a trigger, the collider's
 * layer or tag picks the effect: moving or recoloring cubes, or damaging enemies, the box or the
 * boss. The bullet then returns to the pool.
 */
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class BulletItem : Pooled_BehaviorUnit
{
    [Header("子弹子物体模型")]
    public Transform model;
    [Header("子弹大小模型")]
    public Transform bullet;

    Vector3 vz = new Vector3(0, 0, 1);

    public int id;//子弹类型
    public bool timeGo;//计时器

    [Header("速度")]
    public float speed = 20;
    int time1;

    [Header("子弹的火力值")]
    public int Firevalue = 1;

    [Header("保存创建该子弹时玩家飞机的朝向")]
    public Vector3 r0;
    [Header("保存创建该子弹时需要改变的朝向")]
    public Vector3 r1;
    /// <summary>
    /// Player object's local z captured at spawn and used as the reference for the rotation snap.
    /// </summary>
    float z;


    protected override void OnInitFirst()
    {
        time1 = 0;
    }

    /// <summary>
    /// 初始化第二次阶段方法，让子类实现初始化
    /// </summary>
    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        if (timeGo)
        {
            time1 += 1;
            switch (id)
            {
                case 0:
                    // At 50 updates the bullet expires. The counter is zeroed so a reused bullet
                    // starts fresh.
                    if (time1 % 50 == 0)
                    {
                        time1 = 0;
                        if (BulletPool._instance.bulletItemList.Count > 0)
                        {
                            // Removes the last entry of the pool's list rather than this bullet's
                            // own entry. The count check skips this on an empty list.
                            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
                        }
                        restore();
                    }
                    break;
            }
        }



    }

    private void LateUpdate()
    {

        if (transform.localScale.x < 0.17f)
        {
            // Grows 0.06 per frame from zero: 0.06, 0.12, 0.18. Once x is 0.17 or more it is set
            // to exactly 0.2.
            float x = transform.localScale.x + 0.06f;
            transform.localScale = new Vector3(x, x, x);
        }
        else
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }

        // When the local z is two or more units from the spawn z, the bullet takes the player's
        // stored rotation and the model's roll is cleared.
        if (Mathf.Abs(transform.localPosition.z - z) >= 2)
        {
            transform.localRotation = Quaternion.Euler(r0);
            model.localRotation = Quaternion.identity;
        }

        // Moves along the local down axis, framerate-independent. At speed 20 it covers 20 units
        // per second.
        transform.Translate(Vector3.down * speed * Time.deltaTime, Space.Self);
    }

    /// <summary>
    /// 检测触发器
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerId.Hie)//碰撞到障碍物，移动障碍物
        {
            // Hits at local z 15 or beyond move the obstacle with true, and nearer hits move it
            // with false.
            if (transform.localPosition.z >= 15)
            {
                other.transform.parent.gameObject.GetComponent<CubeItem>().HieSeMove(true);
            }
            else
            {
                other.transform.parent.gameObject.GetComponent<CubeItem>().HieSeMove(false);
            }
        }
        // Obstacle hits also show an effect, move the bullet back to the origin and return it to
        // the pool.
        if (other.gameObject.layer == LayerId.Hie)//碰撞到障碍物
        {
            HitPool._instance.Create(Enums.EffectsId.HitItem, transform.position, 0);
            time1 = 0;
            transform.position = Player.Instance.bulletTransform.position;//子弹回到原点重新发射
            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
            restore();
        }

        if (other.gameObject.layer == LayerId.Huang)
        {
            HitPool._instance.Create(Enums.EffectsId.HitItem, transform.position, 0);

            // Yellow-layer hits change the cube's color object.
            other.transform.parent.gameObject.GetComponent<CubeItem>().cubeObj.Change();

            transform.position = Player.Instance.bulletTransform.position;//子弹回到原点重新发射
            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
            restore();
        }

        if (other.gameObject.layer == LayerId.FenHong || other.gameObject.layer == LayerId.Lan ||
            other.gameObject.layer == LayerId.Lv || other.gameObject.layer == LayerId.Bai)
        {
            HitPool._instance.Create(Enums.EffectsId.HitItem, transform.position, 0);

            other.transform.parent.gameObject.GetComponent<CubeItem>().cubeObj.Change();

            transform.position = Player.Instance.bulletTransform.position;//子弹回到原点重新发射

            BulletPool._instance.bulletItemList.Remove(BulletPool._instance.bulletItemList[BulletPool._instance.bulletItemList.Count - 1]);
            restore();
        }

        // Enemy hits deal Firevalue damage with no hit effect and leave the bullet list unchanged.
        if (other.gameObject.layer == LayerId.AiPlayer)//敌人掉血
        {
            other.gameObject.GetComponent<EnemyType>().DelLifeValue(Firevalue);
            restore();
        }

        if (other.gameObject.tag == "Box")//色块掉血
        {
            HitPool._instance.Create(Enums.EffectsId.HitItem, transform.position, 0);

            CubePool._instance.DelBoxBlood();
            restore();
        }
        // This layer is only set once a boss finishes its entry flight.
        if (other.gameObject.layer == LayerId.Boss)
        {
            other.GetComponent<BossItem>().DeLBlood(Firevalue);
            HitPool._instance.Create(Enums.EffectsId.HitItem, transform.position, 0);

            restore();
        }
    }


    public void Initialize(int _id, Vector3 r, float _z)
    {
        // Starts invisible so LateUpdate can grow it, overriding the 0.2 scale BulletPool sets.
        transform.localScale = new Vector3(0f, 0f, 0f);
        z = 0;
        // Damage is read from AppData on each spawn.
        Firevalue = AppData.Instance.fireValue;
        time1 = 0;
        id = _id;
        transform.position = Player.Instance.bulletTransform.position;
        r0 = Player.Instance.bulletTransform.localRotation.eulerAngles;
        // Rolls the model by the negative of _z. The roll is cleared again by the snap in
        // LateUpdate.
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -_z));
        z = Player.Instance.playerObj.transform.localPosition.z;
        timeGo = true;
    }

}
