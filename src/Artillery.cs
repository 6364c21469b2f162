/*
 * Fires missile effects from a launcher toward the player. Each frame, CheckUp decides whether the
 * player is within range and whether the angle to the player is growing. While that holds, Update
 * counts frames; every 120th counted frame spawns an ArtilleryEffectsItem and hides effectsPoint,
 * and 80 frames later it shows effectsPoint again and plays "Daodan". Once the launcher tips over
 * or drops, firing stops until Initialize runs. OnDisable clears startGo, so nothing fires after
 * re-enabling until Initialize is called.
 */
using UnityEngine;

public class Artillery : MonoBehaviour
{
    [Header("位置")]
    public Transform artillery;
    public bool go = true;
    public int time1 = 0;

    public Animation daodan;

    public float x;
    private bool fashe;

    public Transform effectsPoint;
    private bool move;
    private float speed = 20;
    private bool go2 = false;
    private int time2 = 0;
    private float SkillDistance = 20;
    private float SkillJiaodu = 120;
    private Vector3 direction = new Vector3();
    private float lastAngle = 0;
    private float currentAngle = 0;
    public bool startGo = true;

    public void Initialize()
    {
        x = 90;
        go = true;
        time1 = 0;
        go2 = false;
        time2 = 0;
        startGo = true;
    }

    void Update()
    {
        CheckUp();
        if (startGo)
        {
            if (Player.Instance.shooting && Player.Instance.startGame)
            {
                // For example, with x = 90 an eulerAngles.x of 80 keeps firing. An angle of 70
                // (20° off), or a local height of -5 or lower, clears go and go2, and only
                // Initialize sets go back.
                if (Mathf.Abs(artillery.eulerAngles.x - x) >= 15 || artillery.localPosition.y <= -5)
                {
                    go = false;
                    go2 = false;   
                }

                if (go)//导弹没打完，在准备发射
                {
                    if (fashe)
                    {
                        // time1 only advances on frames where fashe holds, so the 120 frames need
                        // not be consecutive.
                        time1++;
                        if (time1 % 120 == 0)
                        {
                            // When the count fires but the rigidbody is kinematic, nothing is
                            // spawned and counting restarts from 0.
                            time1 = 0;
                            // 特效的生成
                            if (!artillery.GetComponent<Rigidbody>().isKinematic)
                            {
                                effectsPoint.gameObject.SetActive(false);
                                ArtilleryEffectsPool._instance.Create(artillery, transform);
                                time2 = 0;
                                go2 = true;
                                daodan.transform.localPosition= new Vector3(-0.05f,0, 0);
                            }
                        }
                    }
                }

                if (go2)
                {
                    time2++;
                    if (time2 % 80 == 0)
                    {
                        time2 = 0;
                        go2 = false;
                        effectsPoint.gameObject.SetActive(true);
                        daodan.Play("Daodan");
                    }
                }
            }
        }
        else
        {
            go = false;
            go2 = false;
        }
    }

    private void OnDisable()
    {
        go = false;
        x = 90;
        effectsPoint.gameObject.SetActive(true);

        startGo = false;
       
    }
    
    public void CheckUp()
    {
        // lastAngle must be copied before currentAngle is overwritten, because the comparison below
        // needs the previous frame's angle.
        lastAngle = currentAngle;//上一帧的角度
        // The depth gap compares absolute z values. For example, a player at z -3 and a launcher
        // at z 8 give |3 - 8| = 5, which is inside the 0.7858 to 14.95059 window.
        float depthGap = Mathf.Abs(Mathf.Abs(Player.Instance.transform.position.z) - Mathf.Abs(artillery.position.z));
        float angle = Vector3.Angle(transform.forward, (Player.Instance.transform.position - transform.position));
        currentAngle = angle;//当前角度

        if (depthGap>=0.7858f&&depthGap<=14.95059)
        {
            if (angle>=40&&angle<=120)
            {
                // Fires only while the angle grows from one frame to the next, for example 60°
                // then 62°; an unchanged or shrinking angle stops it. On the first call lastAngle
                // is 0, so any in-range angle counts as growing.
                if (lastAngle < currentAngle)//角度开始变大
                {
                    fashe = true;
                }
                else//角度变小
                {
                    fashe = false;
                }
            }
            else
            {
                fashe = false;
            }
        }
        else
        {
            fashe = false;
        }
    }
}
