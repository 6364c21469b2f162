/*
 * Drives one pooled brick in a tower of floors. Initialize resets it for reuse and shows it as
 * color 0, keeping the real color id for later. ChangeColor with change set then drops its inner
 * block under physics in that color. OnUpdate watches the drop until it passes 1.1 units, then
 * counts and parks the brick and removes it from its floor list. When boolMove is set, the brick
 * instead flies off and is restored after 100 frames. restore pays out coins during the countdown
 * and returns the brick to the pool.
 */
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class CubeItem : Pooled_BehaviorUnit
{
    [Header("颜色ID")]
    public int colorId;
    [Header("颜色ID2")]
    public int colorId2 = 0;
    [Header("柱子")]
    public GameObject cubeObj0;
    public CubeObj cubeObj;
    public Artillery artillery;
    [Header("时间到了时候炸开")]
    public bool boolMove = false;
    [Header("是否已经落到地面上")]
    public bool ground = false;
    private int time1 = 0;
    private float speed = 0f;
    [Header("刚体")]
    public Rigidbody cubeRigidbody;
    private Vector3 vf;
    private float step;
    public int cubeId;
    private int layerId = 10;
    [Header("每层的个数")]
    private int floorNum = 10;
    //向下移动b
    [Header("起始Y值坐标")]
    public float y;
    [Header("目前Y值")]
    private float yNow;
    [Header("是否开始算")]
    public bool go = false;
    [Header("距离")]
    public float des;
    [Header("是否已经移除过了")]
    public bool del = false;
    //向下移动a
    //黑色砖块血量 
    [Header("黑色砖块的血量")]
    public int mHeiseBlood;
    public HitChangeColor hitChangeColor;
    public bool isNoCreate;
    //黑色砖块血量
    private bool _yesArtillery;
    private Vector3 v1 = new Vector3(1.71f, 0, 0);
    private Vector3 v2 = new Vector3(1.1f, 0, 0);
    private float desd = 0.5f;
    private Vector3 vv = new Vector3(-1, 0, 0);
    private bool move;
    protected override void OnInitFirst()
    {


    }

    protected override void OnInitSecond()
    {

    }


    protected override void OnUpdate()
    {
        // The block is made kinematic and moved by hand; speed grows 0.2 per frame, so after 100
        // frames it has moved 0.2 times 5050, or 1010 times vf.
        if (boolMove && !ground)
        {
            cubeRigidbody.useGravity = false;
            cubeRigidbody.isKinematic = true;
            time1++;
            speed += 0.2f;
            transform.Translate(vf * speed);
            if (time1 % 100 == 0)
            {
                cubeObj0.GetComponent<Rigidbody>().useGravity = false;
                cubeObj0.GetComponent<Rigidbody>().isKinematic = true;
                boolMove = false;
                time1 = 0;
                // isNoCreate makes restore skip the coin payout for a blasted brick.
                isNoCreate = true;
                restore();
            }
        }

        if (go && !del)
        {
            // y was recorded by ChangeColor, so des is how far the block has fallen since then.
            yNow = Mathf.Abs(cubeObj0.transform.localPosition.y);
            des = Mathf.Abs(y - yNow);
            if (des >= 1.1f)
            {
                go = false;
                CubePool._instance.AddCount();
                transform.parent = CubePool._instance.noMoveCubeParent;
                // Color 0 bricks and artillery bricks are left in their floor list.
                if (colorId == 0 || _yesArtillery)
                {

                }
                else
                {
                    // The floor index is cubeId / floorNum, so with 10 per floor brick 37 is on
                    // floor 3; floors in cubeArrayList are skipped, otherwise the entry named
                    // after cubeId is removed and del ends the check.
                    if (CubePool._instance.cubeArrayList.ContainsKey(cubeId / floorNum))
                    {

                    }
                    else
                    {
                        if (CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Count != 0)
                        {
                            for (int a = 0; a < CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Count; a++)
                            {
                                if (CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem[a].gameObject.name == cubeId.ToString())
                                {
                                    CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Remove(CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem[a]);
                                    del = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        //向下移动a
        //黑色砖块 
        HieSeMove2();
        //黑色砖块
    }

    public override void restore()
    {
        // Same floor removal as in OnUpdate, since restore can also be reached from a hit or a
        // chain break.
        if (_yesArtillery)
        {
            //有炮台就堵塞住
        }
        else
        {
            if (CubePool._instance.cubeArrayList.ContainsKey(cubeId / CubePool._instance.floorOneNum))
            {


            }
            else
            {
                if (CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Count != 0)
                {
                    for (int a = 0; a < CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Count; a++)
                    {
                        if (CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem[a].gameObject.name == cubeId.ToString())
                        {
                            CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem.Remove(CubePool._instance.mCubeItemList[cubeId / floorNum].cubrItem[a]);
                            del = true;
                        }
                    }
                }
            }
        }

        //是否显示金币
        if (Player.Instance.countDownBool && !isNoCreate)
        {
            SoundManager.Instance.Play(Enums.SoundId.Coin);
            if (gameObject.layer == LayerId.Huang)
            {
                for (int i = 0; i < 3; i++)
                {
                    CoinPool._instance.Create(transform.position);
                    CoinPool._instance.Create(transform.position, false, false);
                }
            }
            else
            {
                CoinPool._instance.Create(transform.position);
                CoinPool._instance.Create(transform.position, false, false);
            }
        }

        base.restore();

    }
    public void Initialize(bool yesArtillery, int id, int _cubeId)
    {
        floorNum = CubePool._instance.floorOneNum;
        isNoCreate = false;
        mHeiseBlood = AppData.Instance.heiseBlood;
        // The id as text is the name that floor lists search for.
        gameObject.name = _cubeId.ToString();
        del = false;
        go = false;
        cubeId = _cubeId;
        boolMove = false;
        speed = 0;
        time1 = 0;
        ground = false;
        vf = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        step = Random.Range(0.01f, 0.1f);
        colorId2 = 0;
        _yesArtillery = yesArtillery;
        // Artillery bricks skip the color reset and keep their previous colorId and layers.
        if (yesArtillery)
        {
            return;
        }
        else
        {
            // Shows color 0 now and stores the real color in colorId for a later ChangeColor with
            // change set.
            ChangeColor(colorId2);
            colorId = id;
        }

    }
    //改变颜色ChangeColor
    public void ChangeColor(int _id = 0, bool change = false, int index = -1)
    {
        // With change, colorId replaces _id, the block gets gravity and falls, and go starts the
        // drop check in OnUpdate; otherwise the block is held kinematic.
        if (change)
        {//撞颜色变化的砖块
            go = true;
            _id = colorId;
            cubeObj0.GetComponent<Rigidbody>().useGravity = true;
            cubeObj0.GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {//没有撞颜色变化的砖块
            cubeObj0.GetComponent<Rigidbody>().useGravity = false;
            cubeObj0.GetComponent<Rigidbody>().isKinematic = true;
        }
        // Each id from 0 to 5 sets matching layers on this object, the block and the CubeObj; any
        // other id changes no layer.
        switch (_id)
        {
            case 0://黑
                gameObject.layer = LayerId.Hie;
                cubeObj0.layer = LayerId.Hie;
                cubeObj.gameObject.layer = LayerId.Hie1;
                break;
            case 1://蓝
                gameObject.layer = LayerId.Lan;
                cubeObj0.layer = LayerId.Lan;
                cubeObj.gameObject.layer = LayerId.Lan1;
                break;
            case 2://红粉
                gameObject.layer = LayerId.FenHong;
                cubeObj0.layer = LayerId.FenHong;
                cubeObj.gameObject.layer = LayerId.FenHong1;
                break;
            case 3://绿
                gameObject.layer = LayerId.Lv;
                cubeObj0.layer = LayerId.Lv;
                cubeObj.gameObject.layer = LayerId.Lv1;
                break;
            case 4://黄
                gameObject.layer = LayerId.Huang;
                cubeObj0.layer = LayerId.Huang;
                cubeObj.gameObject.layer = LayerId.Huang1;
                break;
            case 5://白
                gameObject.layer = LayerId.Bai;
                cubeObj0.layer = LayerId.Bai;
                cubeObj.gameObject.layer = LayerId.Bai1;
                break;
        }
        cubeObj0.GetComponent<Renderer>().material = CubePool._instance.materialList[_id];

        // Records the block's starting height for the 1.1-unit drop check.
        y = Mathf.Abs(cubeObj0.transform.localPosition.y);
    }

    //黑色砖块往后退
    public void HieSeMove(bool zhengfu)
    {
        hitChangeColor.ChangeBool();
        desd = 0.5f;
        move = true;
        if (zhengfu)
        {//往下冲
            vv = new Vector3(1, 0, 0);
        }
        else
        {//往上冲
            vv = new Vector3(-1, 0, 0);
        }

        // Each hit costs one blood; at zero the brick explodes in its color and is restored
        // instead of sliding back.
        mHeiseBlood--;
        if (mHeiseBlood <= 0)
        {
            move = false;
            HitPool._instance.Create(Enums.EffectsId.Bomb, cubeObj0.transform.position, colorId, false);
            restore();
        }
    }

    private void HieSeMove2()
    {
        if (move)
        {
            // desd starts at 0.5 and drops 0.05 per frame, so the block slides 0.05 a frame for
            // roughly ten frames along +x or -x.
            desd -= 0.05f;
            if (desd <= 0)
            {
                move = false;
            }
            cubeObj0.transform.Translate(vv* 0.05f);
        }
    }
}
