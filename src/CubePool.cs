/*
 * Builds a tower of pooled bricks for each pillar of a level, then plays out a treasure box or
 * boss stage once every brick is gone. Initialize reads the level config and lays out the layers
 * with Create, which takes units from Pool_Comp pools and files each colored, non-artillery brick
 * under its layer through AddList. Each frame OnUpdate counts the layers that still hold bricks
 * and recolors a layer through the ChangeColor coroutine as it empties. Once colorWork has no
 * children, it either moves to the next pillar through SuccessGame(false) and RestoreAll, which
 * rebuilds after 0.2 s, or sinks the base in MoveEnd and raises the box. DelBoxBlood counts hits
 * on the box, and when it opens, GameOver ends the level. The file also holds a singleton with one
 * animation reference and a pooled unit that returns itself after two seconds.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalveTia;
using JalveTia.Pool;
using JalveTia.Comp;
using DG.Tweening;
using System.IO;
using LitJson;
using TMPro;

public class CubePool : BaseBehavior
{
    [HeaderAttribute("柱子自转的速度")]
    public float speed = 0.06f;
    
    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1f, 1f, 1f);
    private Vector3 scale2 = new Vector3(0.2f, 0.2f, 0.2f);
    /// <summary>
    /// Assigned in OnInitFirst, so it holds the last instance initialized.
    /// </summary>
    public static CubePool _instance;
    [Tooltip("组件对象池")]
    Pool_Comp m_cubePool;
    [HeaderAttribute("塔的层数")]
    public int floor = 10;
    [HeaderAttribute("预制")]
    public GameObject cubeItemPrefab;
    [HeaderAttribute("大炮预制")]
    public GameObject artilleryPrefab;
    [HeaderAttribute("生成的砖块的父节点")]
    public Transform cubeParent;
    [HeaderAttribute("生成的砖块")] 
    public List<CubeItem> cubeItemList;
    [HeaderAttribute("砖块的颜色")] 
    public List<Color> cubeColorList;
    private Vector3 vy = new Vector3(0f, 1f, 0f);
    /// <summary>
    /// changeNum is the full slot count floor*floorOneNum; changeNum2 starts there and is the
    /// cursor ChangeColor moves down by one per brick visited; both are reset in Initialize.
    /// </summary>
    [HeaderAttribute("数量")]
    public int changeNum = 150;
    [HeaderAttribute("数量")]
    public int changeNum2 = 150;
    [HeaderAttribute("炸弹")]
    public Transform BombObj;
    
    [HeaderAttribute("boos")]
    public GameObject boosObj;
    /// <summary>
    /// Only the first entry is read, to set both the color and the emission color of the deng
    /// material in Initialize.
    /// </summary>
    public List<Color> colorList;
    [HeaderAttribute("砖块的材质")] 
    public List<Material> materialList;

    public Material deng;
    private Vector3 v0 = Vector3.zero;
    [HeaderAttribute("触发显示颜色")]
    public  bool showColorBool = false;
    
    /// <summary>
    /// Rebuilt on each ChangeColor call with the bricks that call will recolor.
    /// </summary>
    [HeaderAttribute("要改变的砖块")]
    public  List<CubeItem> changeList;

    /// <summary>
    /// Keys are the indices of layers already seen empty, so OnUpdate starts ChangeColor once per
    /// emptied layer; only the keys are checked, never the values.
    /// </summary>
    [HeaderAttribute("吧每层的有颜色的都放到一个字典里面用于自动剥落颜色")]
    public Dictionary<int, string> cubeArrayList = new Dictionary<int, string>();
    /// <summary>
    /// Percent threshold for artillery in Create; Initialize sets it to -1, and since
    /// Random.Range(0, 100) returns 0 to 99, the roll never passes while it stays there.
    /// </summary>
    [HeaderAttribute("生成大炮的概率")]
    int dapaoNum = 2;

    
    /// <summary>
    /// Cursor used only by the ten-brick shape, starting at floor*10-5, which equals the brick
    /// count of that tower because its top layer holds five bricks.
    /// </summary>
    [HeaderAttribute("顶层数量")]
    public int changeNum3 = 0;
    List<float> yy=new List<float>();

    public bool go;
    [HeaderAttribute("地面")]
    public Transform noMoveCubeParent;

    /// <summary>
    /// One entry per layer, holding only that layer's colored, non-artillery bricks; a layer counts
    /// as empty in OnUpdate once its cubrItem list has no entries.
    /// </summary>
    [HeaderAttribute("列表")]
    public List<CubeItemList> mCubeItemList;
    
    /// <summary>
    /// Running slot number across the whole tower; it also advances for the skipped top-layer slots
    /// of the ten-brick shape, so it does not equal the index in cubeItemList.
    /// </summary>
    private int cubeId;

    [HeaderAttribute("移动")]
    public Transform moveObj;
    
    [HeaderAttribute("是否生成大炮")]
    bool yesArtillery;
    
    
    /// <summary>
    /// Color for the next brick; Create may set it to 0 for a black brick and then puts back
    /// colorId2, the tower color chosen in Initialize.
    /// </summary>
    [HeaderAttribute("当前塔的颜色ID")]
    public int colorId = 0;
    [HeaderAttribute("颜色ID2")]
    int colorId2;
    /// <summary>
    /// Tower height value: Initialize sets it from the floor count and ChangeColor lowers it by 0.5
    /// per single-layer recolor.
    /// </summary>
    [HeaderAttribute("塔的高度")]
    public float des;
    /// <summary>
    /// Percent chance, from the level config, that a brick is made black (colorId 0).
    /// </summary>
    [HeaderAttribute("黑色的概率")]
    public int heiseNum;
    /// <summary>
    /// Parent of every live brick after Create; OnUpdate treats a childCount of 0 as the tower
    /// being cleared.
    /// </summary>
    [HeaderAttribute("台子上的方块的父节点")]
    public Transform colorWork;
    [HeaderAttribute("是否过关")]
    public bool success = false;
    public Transform obj2;
    /// <summary>
    /// Read as the index into LvFloor before Initialize increments it, so while a tower stands it
    /// equals how many pillars have been built; GameOver sets it back to 0 at level end.
    /// </summary>
    [HeaderAttribute("当前第几个柱子")]
    public int zhuZhiIndex = 0;
    [HeaderAttribute("是否是过了第一个柱子")]
    public bool fritZhuZi = false;

    /// <summary>
    /// Set to the child count of colorWork after the tower is built.
    /// </summary>
    [HeaderAttribute("总数")]
    public float allWork = 0;
    float allWork2 = 0;
    
    [HeaderAttribute("剩余的层数")]
    public TextMeshPro floorText;
    
    [HeaderAttribute("层数英文显示")]
    public TextMeshPro fText;
    /// <summary>
    /// Recounted every shooting frame as the number of layers that still hold bricks.
    /// </summary>
    int _floortNum = 0;
    [HeaderAttribute("剩余层数父节点")]
    public  Transform floorTextObj;
    [HeaderAttribute("底座")]
    public  Transform noShowDiZuo;
    [HeaderAttribute("底座开始下沉")]
    public bool moveEndBool = false;
    [HeaderAttribute("打Box")]
    public bool boxBool = false;
    [HeaderAttribute("箱子父节点")]
    public Transform boxObj;
    [HeaderAttribute("箱子开始上移动")]
    public bool moveBox = false;
    [HeaderAttribute("箱子节点")]
    public GameObject boxAnimObj;
    /// <summary>
    /// Hits the box takes before it opens; set from AppData.boxBlood in Initialize.
    /// </summary>
    [HeaderAttribute("箱子的血量")]
    public int mBoxBlood = 0;
    [HeaderAttribute("箱子的动画")]
    public Animation boxAnim;
    
    /// <summary>
    /// Bricks per layer; Initialize sets it to shapeId, which is 10, 8 or 6.
    /// </summary>
    [HeaderAttribute("每层塔的砖块数量")]
    public int floorOneNum = 10;
    
    [HeaderAttribute("盖子")]
    public Transform gaizi;
    
    [HeaderAttribute("宝箱金币特效")]
    public GameObject jinBiTeXiao;
    
    [HeaderAttribute("特效")]
    public Transform teXiaoObj;

    Quaternion qu;
    [HeaderAttribute("箱子开始自转")]
    public bool boxRotation = false;
    [HeaderAttribute("塔的形状id")]
    public int shapeId;
    //底座起始坐标
    [HeaderAttribute("底座起始坐标")]
    Vector3 startDiZuoV3 = new Vector3(0f, -10.5f, 0f);
    /// <summary>
    /// startDiZuoV3 is where the base starts and where the box ends up; this end point is where the
    /// base sinks to and where the box starts.
    /// </summary>
    [HeaderAttribute("底座起始坐标")]
    Vector3 endDiZuoV3 = new Vector3(0f, -15f, 0f);
    
    /// <summary>
    /// Distance in local units the base moves per frame in MoveEnd.
    /// </summary>
    [HeaderAttribute("底座下沉速度")]
    public float moveEndSpeed = 0.2f;
    /// <summary>
    /// Lid position captured in OnEnable; Initialize only puts the lid back when this is non-zero,
    /// so a zero value means nothing was captured.
    /// </summary>
    Vector3 startGaiZi = Vector3.zero;
    
    /// <summary>
    /// Local x and z offsets Initialize computes per brick for the eight-brick shape.
    /// </summary>
    float _lx = 0;
    float _lz = 0;
    
    /// <summary>
    /// Bricks counted by AddCount in the current window; OnUpdate zeroes it every 120 shooting
    /// frames.
    /// </summary>
    [HeaderAttribute("段时间内销毁的砖块数量")]
    public int countNum = 0;
    /// <summary>
    /// Shooting-frame counter that marks the end of each countNum window.
    /// </summary>
    int time1;
    int mBoxBlood2=2;
    int kongId;
    /// <summary>
    /// Layer index AddList files bricks under; it moves up when cubeId reaches a nonzero multiple
    /// of floorOneNum.
    /// </summary>
    int index;
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
        
    }

    protected override void OnUpdate()
    {
        // Spins the box 2 degrees per frame around world up while it is being hit.
        if (boxRotation)
        {
            boxObj.Rotate(Vector3.up * 2,Space.World);
        }
        // Keeps moveObj 1.5 below the player's height, never below 0: a player at y 4 puts it at
        // 2.5, and one at y 1 puts it at 0.
        if (Player.Instance.transform.localPosition.y - 1.5f > 0)
        {
            moveObj.localPosition = new Vector3(0,Player.Instance.transform.localPosition.y - 1.5f,0) ;
        }
        else
        {
            moveObj.localPosition = new Vector3(0, 0, 0) ;
        }
        // The remaining-layers text and the effects parent copy the player's rotation each frame.
        floorTextObj.rotation = Player.Instance.transform.rotation;
        teXiaoObj.rotation = Player.Instance.transform.rotation;
        // Layer tracking, the clear check and the praise window only run while the game has
        // started and the player is shooting.
        if (Player.Instance.startGame&&Player.Instance.shooting)
        {
            if (mCubeItemList.Count != 0)
            {
                // Rebuilt from scratch each frame, so a layer that regains bricks would count
                // again.
                _floortNum = 0;
                for (var i = 0; i < mCubeItemList.Count; i++)
                {
                    if (mCubeItemList[i].cubrItem.Count==0)
                    {
                        // The dictionary check makes each emptied layer trigger only one recolor;
                        // passing shapeId asks ChangeColor for exactly one layer's worth of
                        // bricks.
                        if (!cubeArrayList.ContainsKey(i))
                        {
                            cubeArrayList.Add(i, i.ToString());
                            if (shapeId==10)
                            {
                                StartCoroutine(ChangeColor(10));
                            }
                            if (shapeId==8)
                            {
                                StartCoroutine(ChangeColor(8));
                            }
                            if (shapeId==6)
                            {
                                StartCoroutine(ChangeColor(6));
                            }
                        }
                    }
                    else
                    {
                        _floortNum++;
                    }
                }
            }

            // Shows at least 1, even when every layer is empty.
            if (_floortNum <= 0)
            {
                floorText.text = 1.ToString();
            }
            else
            {
                floorText.text = _floortNum.ToString();
            }
            if (colorWork != null)
            {
                if (!success)
                {
                    // No bricks left under colorWork means the tower is cleared; success stops
                    // this block from running again until Initialize resets it.
                    if (colorWork.childCount == 0)
                    {
                        // Marks every entry of the enemy pool's enemyTypes as passed and resets
                        // the AI bullet pool before choosing the next stage.
                        for (int i = 0; i < EnemyPool._instance.enemyTypes.Count; i++)
                        {
                            EnemyPool._instance.enemyTypes[i].isPass = true;
                        }
                        
                        
                        AiBulletPool._instance.Initialize();
                        GameLvConfig gameLvConfig = ConfigManager.Instance.gameLvConfig;
                        // The pillar count from the config has been reached, so the box stage
                        // starts: MoveEnd sinks the base, then raises the box.
                        if (gameLvConfig.GetInfo(AppData.Instance.lvId).LvNum <= zhuZhiIndex)
                        {
                            boxBool = true;
                            moveEndBool = true;
                        }
                        else 
                        {
                            // On the first pillar of every fifth level (lvId 4, 9, 14, ...), this
                            // branch does nothing more than set success; every other case moves
                            // the tower to the carrier point and starts the next pillar.
                            if (zhuZhiIndex==1)
                            {
                                if ((AppData.Instance.lvId+1)%5==0)
                                {
                                    
                                }
                                else
                                {
                                    fritZhuZi = true;
                                    transform.position = new Vector3(Player.Instance.hangMu.cubePoolPoint.position.x, 0,
                                        Player.Instance.hangMu.cubePoolPoint.position.z) ;
                                    SuccessGame(false);
                                }
                            }
                            else
                            {
                                fritZhuZi = true;
                                transform.position = new Vector3(Player.Instance.hangMu.cubePoolPoint.position.x, 0,
                                    Player.Instance.hangMu.cubePoolPoint.position.z) ;

                                SuccessGame(false);
                            }
                        }

                        success = true;
                    }
                }
            }

            // Every 120 frames the praise window closes and AddCount starts again from zero.
            time1++;
            if (time1%120==0)
            {
                time1 = 0;
                countNum = 0;
            }
        }
        // Runs every frame, whether or not shooting is on, so the base and box keep moving between
        // rounds.
        MoveEnd();
    }
    private void OnEnable()
    {
        // Captures the lid's starting position for Initialize to put back after the box opened.
        startGaiZi = gaizi.localPosition;
        qu = gaizi.rotation;
    }

    private void FixedUpdate()
    {
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        // Must run after the pools and config are ready; RestoreAll calls it 0.2 s after returning
        // the old bricks.
        time1 = 0;
        countNum = 0;
        
        
        GameLvConfig _gameLvConfig = ConfigManager.Instance.gameLvConfig;
        // zhuZhiIndex is read here before the increment further down, so the first tower uses
        // LvFloor[0].
        floor = _gameLvConfig.GetInfo(AppData.Instance.lvId).LvFloor[zhuZhiIndex];
        shapeId = _gameLvConfig.GetInfo(AppData.Instance.lvId).ShapeId;
        if (shapeId==10)
        {
            floorOneNum = 10;
        }
        if (shapeId==8)
        {
            floorOneNum = 8;
        }
        if (shapeId==6)
        {
            floorOneNum = 6;
        }

        if (SuccessCaidai.Instance!=null)
        {
            SuccessCaidai.Instance.HideCaidai();
        }

        moveEndSpeed = 0.2f;
        // Resets boss display, success, box, lid and base state left over from the previous pillar
        // or level.
        ShowBoss.Instance.showBossBool = false;
        success = false;
        floorTextObj.gameObject.SetActive(true);
        boxRotation = false;
        boxObj.transform.rotation = Player.Instance.transform.rotation;
        if (startGaiZi != Vector3.zero)
        {
            gaizi.localPosition = startGaiZi;
            gaizi.localRotation = Quaternion.Euler(0f, 0, 0);
        }
        jinBiTeXiao.SetActive(false);
        // Toggling the box object off and on restarts it with its collider enabled again after
        // DelBoxBlood turned it off.
        boxAnim.gameObject.SetActive(false);
        boxAnim.GetComponent<BoxCollider>().enabled = true;
        boxAnim.gameObject.SetActive(true);
        mBoxBlood = AppData.Instance.boxBlood;
        moveBox = false;
        boxBool = false;
        moveEndBool = false;
        noShowDiZuo.localPosition = startDiZuoV3;
        boxObj.localPosition = endDiZuoV3;
        // A fresh dictionary lets every layer of the new tower trigger its recolor again.
        cubeArrayList = new Dictionary<int, string>();
        heiseNum = _gameLvConfig.GetInfo(AppData.Instance.lvId).HeiSei;
        zhuZhiIndex++;
        // Keeps every brick plain; see the artillery roll in Create.
        dapaoNum = -1;
        // Height grows 0.5 per layer past ten: 10 layers give 1.5, 14 give 3.5.
        des = (1.5f + 0.5f * (floor - 10)) ;
        deng.SetColor("_EmissionColor", colorList[0]);
        deng.color = colorList[0];
        changeNum =floor*floorOneNum;
        changeNum2 = changeNum;
        // Matches the ten-brick shape's brick count; for 10 layers, 9 full layers plus 5 top
        // bricks make 95.
        changeNum3 = floor*10-5;
        index = 0;

        cubeId = 0;
        cubeParent.localPosition = v0;
        boosObj.transform.localPosition=new Vector3(0,0.018f,0);
        boosObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        floorTextObj.transform.localRotation= Quaternion.Euler(0, 0, 0);
        int updataRy = 0;
        // Layers start at y -0.25 and rise 0.5 each, so with 10 layers the top one sits at 4.25.
        float updataLy = -0.25f;

        mCubeItemList = new List<CubeItemList>();
        for (var i = 0; i < floor; i++)
        {
            CubeItemList mc = new CubeItemList();
            mCubeItemList.Add(mc);
        }

        // Integer Range excludes its maximum, so the tower color is 1 to 5.
        colorId = UnityEngine.Random.Range(1, 6);
        
        if (zhuZhiIndex == 2)
        {
            if ((AppData.Instance.lvId+1)%5==0)
            {
                colorId = 4;
            }
        }

        // Color 4 only survives on the second pillar of every fifth level, where it is forced
        // above; everywhere else it becomes 2.
        if (colorId==4)
        {
            if (zhuZhiIndex == 2)
            {
                if ((AppData.Instance.lvId + 1) % 5 == 0)
                {
                    
                }
                else
                {
                    colorId = 2;    
                }
            }
            else
            {
                colorId = 2;
            }
        }
        colorId2 = colorId;
        
        for (var i = 0; i < floor; i++)
        {
            for (var j = 0; j < floorOneNum; j++)
            {
                // Ten bricks per layer, each turned 36 degrees past the last, so a layer closes a
                // full circle.
                if (shapeId==10)
                {
                    if (i == floor - 1)
                    {
                        // The top layer skips the odd slots but still advances angle and cubeId,
                        // leaving five bricks in every other position.
                        if (j == 1 || j == 3 || j == 5 || j == 7 || j == 9)
                        {
                            updataRy += 36;
                            cubeId ++;
                            kongId = floor * 10 - j;
                            continue;
                        }
                    }
                    Create(updataRy, updataLy, 0f, 0f);
                    updataRy += 36;
                    cubeId++;
                }

                if (shapeId==8)
                {
                    // Even layers put bricks in pairs at 0, 90, 180 and 270 degrees with corner
                    // offsets of ±0.5; for example j 0 goes to (-0.5, -0.5) and j 2 to (0.5, 0.5).
                    if (i % 2 == 0)
                    {
                        if (j == 0 || j == 1 ||j==3 ||j==6)
                        {
                            _lx = -0.5f;
                        }
                        else
                        {
                            _lx = 0.5f;
                        }

                        if (j == 0 ||j==4|| j == 6 || j == 7)
                        {
                            _lz = -0.5f;
                        }
                        else
                        {
                            _lz = 0.5f;
                        }
                        if (j==0 ||j==1)
                        {
                            updataRy=0;   
                        }
                        if (j==2 ||j==3)
                        {
                            updataRy=90;   
                        }
                        if (j==4 ||j==5)
                        {
                            updataRy=180;   
                        }
                        if (j==6 ||j==7)
                        {
                            updataRy=270;   
                        }
                    }
                    else
                    {
                        // Odd layers use angles 60, 150, 240 and 330 with offsets of 0.18 and
                        // 0.67, so they sit turned against the even layers.
                        if (j == 0||j==3)
                        {
                            _lx = 0.18f;
                            _lz = 0.67f;
                        }
                        else if (j == 2||j==5)
                        {
                            _lx = 0.67f;
                            _lz = -0.18f;
                        }
                        else if (j == 1||j==6)
                        {
                            _lx = -0.67f;
                            _lz = 0.18f;
                        }
                        else
                        {
                            _lx = -0.18f;
                            _lz = -0.67f;
                        }
                        if (j==0 ||j==1)
                        {
                            updataRy=60;   
                        }
                        if (j==2 ||j==3)
                        {
                            updataRy=150;   
                        }
                        if (j==4 ||j==5)
                        {
                            updataRy=240;   
                        }
                        if (j==6 ||j==7)
                        {
                            updataRy=330;   
                        }
                    }
                    // Unlike the other shapes, the angle here is set outright for each brick
                    // rather than accumulated.
                    Create(updataRy, updataLy, _lx, _lz);

                    cubeId++;
                }

                if (shapeId==6)
                {
                    // The angle is raised before each Create, so the first layer sits at 60
                    // through 360 degrees.
                    updataRy+=60;
                    Create(updataRy, updataLy, 0, 0f);
                    cubeId++;
                }
            }

            // Per-layer stagger: ten-brick layers end at 360 and gain 12 more, and six-brick
            // layers gain 30, half a brick step, so joints do not line up.
            if (shapeId==10)
            {
                updataRy += 12;
            }
            if (shapeId==6)
            {
                updataRy += 30;
            }

            updataLy += 0.5f;
        }

        // Resets each brick's cubeObj0 to its local x offset, 1.1 for the six-brick shape and 1.71
        // otherwise.
        for (var i = 0; i < cubeItemList.Count; i++)
        {
            cubeItemList[i].cubeObj0.transform.localRotation = Quaternion.Euler(0, 0, 0);
            if (shapeId==6)
            {
                cubeItemList[i].cubeObj0.transform.localPosition = new Vector3(1.1f, 0, 0);
            }
            else
            {
                cubeItemList[i].cubeObj0.transform.localPosition = new Vector3(1.71f, 0, 0);
            }
        }


        
        Player.Instance.speedUp = Player.Instance.ChangeUpSpeed(floor);
        obj2.transform.localPosition = Vector3.zero;
        
        // From the second pillar on, num is floorOneNum*10, so ten layers are recolored from the
        // top and des stays as set above.
        if (fritZhuZi)
        {
            if (shapeId==10)
            {
                StartCoroutine(ChangeColor(100));
            }
            if (shapeId==8)
            {
                StartCoroutine(ChangeColor(80));
            }
            if (shapeId==6)
            {
                StartCoroutine(ChangeColor(60));
            }
        }
        allWork = colorWork.childCount;
        floorText.text = floor.ToString();

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void RestoreAll()
    {
        // Returns every brick to its pool and empties the list, then rebuilds after 0.2 s through
        // Delayed.
        showColorBool = false;
        changeList = new List<CubeItem>();
        changeNum2 = changeNum;
        if (cubeItemList.Count != 0)
        {
            for (var i = 0; i < cubeItemList.Count; i++)
            {
                cubeItemList[i].cubeObj.Initialize();
                cubeItemList[i].restore();
            }

            cubeItemList = new List<CubeItem>();
        }

        StartCoroutine(Delayed());
    }
    IEnumerator Delayed()
    {
        yield return new WaitForSeconds(0.2f);
        Initialize();
    }
    
    private void Create(int defRy, float defLy, float defLx, float defLz)
    {

        // The black roll wins with heiseNum percent; colorId is put back to colorId2 at the end,
        // so only this brick is black.
        if (UnityEngine.Random.Range(0, 100) < heiseNum)
        {
            colorId = 0;
        }

        if (UnityEngine.Random.Range(0, 100) <= dapaoNum)
        {
            yesArtillery = true;
            m_cubePool = Singletons.Get<Pool_Comp>("pool_artilleryPrefab");
            m_cubePool.getList<CubeItem>().setTemplate(artilleryPrefab);
        }
        else
        {
            yesArtillery = false;
            m_cubePool = Singletons.Get<Pool_Comp>("pool_Cube");
            m_cubePool.getList<CubeItem>().setTemplate(cubeItemPrefab);
        }
        
        // The pool object is moved under cubeParent first; the brick is then reparented to
        // colorWork, where OnUpdate counts it.
        m_cubePool.transform.parent = cubeParent;
        CubeItem cubeItem = m_cubePool.takeUnit<CubeItem>();
        
        cubeItem.gameObject.SetActive(true);
        cubeItem.transform.localRotation = Quaternion.Euler(0f, defRy, 0f);
        m_cubePool.transform.localPosition = position;
        m_cubePool.transform.localScale = scale ;
        cubeItem.transform.localScale = scale ;
        cubeItem.transform.localPosition = new Vector3(defLx, defLy, defLz) ;
        cubeItem.transform.parent = colorWork;
        cubeItemList.Add(cubeItem.GetComponent<CubeItem>());
        // Initialize runs with the cubeId of this slot, since the caller increments cubeId only
        // after Create returns.
        cubeItem.GetComponent<CubeItem>().Initialize(yesArtillery, colorId, cubeId);
        AddList(cubeItem);
        colorId = colorId2;

    }


    /// <summary>
    /// Waits one frame, then steps changeNum2 down num times, collecting bricks from the top of
    /// cubeItemList, and calls ChangeColor(0, true) on each, pausing after every floorOneNum
    /// bricks.
    /// </summary>
    public IEnumerator ChangeColor(int num)
    {
        showColorBool = true;
        yield return null;
        if (changeNum2 > 0)
        {
            changeList = new List<CubeItem>();
            for (var i = 0;i<num;i++)
            {
                changeNum2 -= 1;
                // With 10 layers, changeNum2 starts at 100 and changeNum3 at 95: the first call
                // takes steps 99 to 90, all at least 90, so changeNum3 supplies indices 94 to 85;
                // the next call uses changeNum2 itself, indices 89 to 80.
                if (shapeId==10 && changeNum2 >= 0)
                {
                        if (changeNum2 >= floor * 10 - 10)
                        {
                            changeNum3 -= 1;
                            if (changeNum3 < cubeItemList.Count)
                            {
                                changeList.Add(cubeItemList[changeNum3]);
                            }
                        }
                        else
                        {
                            if (changeNum2 < cubeItemList.Count)
                            {
                                changeList.Add(cubeItemList[changeNum2]);
                            }
                        }
                }
                // For shapes 8 and 6 the cursor is the index itself: with 10 layers of eight, the
                // first call takes 79 to 72, the top layer.
                if (shapeId==8 || shapeId==6)
                {
                    if (changeNum2 < cubeItemList.Count)
                    {
                        changeList.Add(cubeItemList[changeNum2]);
                    }    
                }
                
            }
        }



        if (changeList.Count != 0)
        {
            for (int i = 0; i<changeList.Count; i++)
                {
                    // A 0.05 s pause before each new group of floorOneNum bricks makes the layers
                    // change one after another.
                    if (i!=0 &&i%floorOneNum == 0)
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    if (changeList.Count != 0)
                    {
                       changeList[i].ChangeColor(0, true);
                    }
                }
        }
        // Single-layer calls (10, 8 or 6) lower the height by 0.5; the ten-layer call from
        // Initialize does not.
        if (num != floorOneNum*10)
        {
            des -= 0.5f;
        }
        showColorBool = false;
    }


    public void AddList(CubeItem obj)
    {
        // cubeId is this brick's slot: with ten per layer, ids 0 to 9 go to layer 0 and id 10
        // moves index to 1.
        if (cubeId != 0)
        {
            if (cubeId%floorOneNum==0)
            {
                index++;
            }
        }
        
        if (mCubeItemList.Count != 0)
        {
            // Black and artillery bricks stay out of the layer lists, so a layer empties once only
            // its colored bricks are gone; index is still advanced for them above.
            if (colorId == 0)
            {
                return;
            }

            if (yesArtillery)
            {
                return;
            }
            mCubeItemList[index].cubrItem.Add(obj);
            
        }
    }


    public void SuccessGame(bool gameOver = true)
    {
        Player.Instance.playerEffects.bulletShells.SetActive(false);
        Player.Instance.step = 0;
        Player.Instance.mRotation =Player.Instance.shootingRotation1;
        Player.Instance.cuntDownDieBool = true;
                Player.Instance.countDownBool = false;
        Player.Instance.shooting = false;
        Player.Instance.gogo = false;
        // Blows up every active colored brick at or above y -1 with a bomb effect in its color,
        // then returns it to its pool.
        for (int i = 0; i < cubeItemList.Count; i++)
        {
            if (cubeItemList[i].gameObject.activeInHierarchy)
            {
                if (cubeItemList[i].cubeObj0.transform.position.y >= -1 && cubeItemList[i].colorId!=0)
                {
                        HitPool._instance.Create(Enums.EffectsId.Bomb, cubeItemList[i].cubeObj0.transform.position, cubeItemList[i].colorId);

                    
                    cubeItemList[i].restore();
                }
            }
        }
        if (gameOver)
        {
            
            RunIngLayer._instance.ShowTipsAnim(true,2);
            ChangeWaterColor.Instance.changeColor = true;
            // Below level 19 the level only advances when the highest unlocked level is the one
            // played; from 19 on, m_lvId counts up and lvId and lvIdMax jump to a random 9 to 19.
            if (AppData.Instance.lvId < 19)
            {
                if (AppData.Instance.lvIdMax == AppData.Instance.lvId)
                {
                    AppData.Instance.lvIdMax++;
                    AppData.Instance.lvId++;
                    AppData.Instance.m_lvId++;
                    UIMgr.Instance.SuccessGame = true;
                }
                UserData.Instance._LvInfo = ConfigManager.Instance.gameLvConfig.GetInfo(AppData.Instance.lvId);
            }
            else
            {
                AppData.Instance.m_lvId++;
                int id = UnityEngine.Random.Range(9, 20);
                AppData.Instance.lvId = id;
                AppData.Instance.lvIdMax = id;
                UserData.Instance._LvInfo = ConfigManager.Instance.gameLvConfig.GetInfo(AppData.Instance.lvId);
            }
            RunIngLayer._instance.GameOver();
            StartCoroutine(Result());
            ChangeWaterColor.Instance.ChangePoint(false);
        }
        else
        {
            // The tip shown depends on whether the first pillar of every fifth level was just
            // cleared; then the tower is rebuilt for the next pillar.
            if (zhuZhiIndex==1)
            {
                if ((AppData.Instance.lvId+1)%5==0)
                {
                    RunIngLayer._instance.ShowTipsAnim(true,3);
                }
                else
                {
                    RunIngLayer._instance.ShowTipsAnim(true,1);
                }
            }
            else
            {
                RunIngLayer._instance.ShowTipsAnim(true,1);
            }
            
            RestoreAll();
            Player.Instance.info(true);
        }
        
    }

    /// <summary>
    /// Ends the game on the player at once, then after 1.5 s sets moveHnage and turns on the first
    /// two weiQiList effects.
    /// </summary>
    private IEnumerator Result()
    {
        Player.Instance.EndGame();
        yield return new WaitForSeconds(1.5f);
        Player.Instance.moveHnage = true;

        Player.Instance.playerEffects.weiQiList[0].SetActive(true);
        Player.Instance.playerEffects.weiQiList[1].SetActive(true);
    }

    
    
    /// <summary>
    /// 底座下沉
    /// </summary>
    void MoveEnd()
    {
        if (moveEndBool)
        {
            floorTextObj.gameObject.SetActive(false);
            // Moves the base toward endDiZuoV3 by moveEndSpeed per frame and stops once within 1
            // unit, about 18 frames from -10.5 at 0.2.
            noShowDiZuo.localPosition = Vector3.MoveTowards(noShowDiZuo.localPosition, endDiZuoV3, moveEndSpeed);
            float distance = (noShowDiZuo.localPosition - endDiZuoV3).magnitude;
            if (distance <= 1f)
            {
                moveEndBool = false;
                // Each test only holds for one level: lvId+1 equal to 5, 10, 15 or 20, which is
                // lvId 4, 9, 14 or 19, shows boss 0 to 3; any other case raises the box.
                if (zhuZhiIndex == 1 && (AppData.Instance.lvId + 1) / 5 == 1 && (AppData.Instance.lvId + 1) % 5 == 0)
                {
                    BossPool._instance.Create(0);
                }
                else if (zhuZhiIndex == 1 && (AppData.Instance.lvId + 1) / 10 == 1 && (AppData.Instance.lvId + 1) % 10 == 0)
                {
                    print("boss1..展示");
                    BossPool._instance.Create(1);
                }
                else if (zhuZhiIndex == 1 && (AppData.Instance.lvId + 1) / 15 == 1 && (AppData.Instance.lvId + 1) % 15 == 0)
                {
                    print("boss2..展示");
                    BossPool._instance.Create(2);
                }
                else if (zhuZhiIndex == 1 && (AppData.Instance.lvId + 1) / 20 == 1 && (AppData.Instance.lvId + 1) % 20 == 0)
                {
                    print("boss2..展示");
                    BossPool._instance.Create(3);
                }
                else
                {
                    moveBox = true;
                }
            }
            
        }

        if (moveBox)
        {
           // The box climbs 0.2 per frame from -15 to the base's start at -10.5, and shooting
           // resumes once it is within 0.1.
           boxObj.localPosition = Vector3.MoveTowards(boxObj.localPosition, startDiZuoV3, 0.2f);
           float distance = (boxObj.localPosition - startDiZuoV3).magnitude;
           if (distance <= 0.1f)
           {
               moveBox = false;
               Player.Instance.shooting = true;
               Player.Instance.gogo = true;
           }
        }
    }

    /// <summary>
    /// Each hit while blood is above zero spawns a BoxPool item, including the opening hit: with 3
    /// blood, hits one to three each spawn one and the third opens the box.
    /// </summary>
    public void DelBoxBlood()
    {
        boxRotation = true;
        if (mBoxBlood > 0)
        {
            BoxPool._instance.Create(transform);
        }
        mBoxBlood -= 1;
        if (mBoxBlood <= 0)
        {
            boxObj.transform.rotation = Player.Instance.transform.rotation;
            boxRotation = false;
            SoundManager.Instance.Play(Enums.SoundId.BoxPoen1);
            Player.Instance.shooting = false;
            Player.Instance.gogo = false;
            // Turning off the collider stops further hits; the AnimBack callback then adds 50
            // coins, shows the coin effect and calls GameOver 1.5 s later.
            boxAnim.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(OutTime2());
            boxAnim.Play("BoxAnim");
            StartCoroutine(UIMgr.Instance.AnimBack(boxAnim, "BoxAnim", () =>
            {
                UIMgr.Instance.getCoinNum = UIMgr.Instance.getCoinNum + 50;
                RunIngLayer._instance.getCoinNum.text = UIMgr.Instance.getCoinNum.ToString();
                jinBiTeXiao.SetActive(true);
                StartCoroutine(OutTime());
                
            }));
        }
        
    }


    /// <summary>
    /// When all pillars are done it resets the pillar count and ends the level with
    /// SuccessGame(true); otherwise it starts the next pillar.
    /// </summary>
    public void GameOver()
    {
        GameLvConfig _gameLvConfig = ConfigManager.Instance.gameLvConfig;
        if (_gameLvConfig.GetInfo(AppData.Instance.lvId).LvNum <= zhuZhiIndex)
        {
            zhuZhiIndex = 0;
            SuccessGame();
        }
        else
        {
            NextZhuZi();
        }
    }
    
    IEnumerator OutTime()
    {
        yield return new WaitForSeconds(1.5f);
        GameOver();
    }

    
    IEnumerator OutTime2()
    {
        // Shakes the camera and vibrates 1.15 s after the box starts opening.
        yield return new WaitForSeconds(1.15f);
        CameraMove._instance.SetShake(5, 6);
        SDKTool._instan.Vibrations(100,true);
    }

    public void NextZhuZi()
    {
        fritZhuZi = true;
        transform.position = new Vector3(Player.Instance.hangMu.cubePoolPoint.position.x, 0,
            Player.Instance.hangMu.cubePoolPoint.position.z) ;
        SuccessGame(false);
    }

    public void AddCount()
    {
        // Ten bricks within one window show one praise tip; the ones past ten add no other.
        countNum++;
        // Only the exact value 10 fires, and the window it counts in is the 120 shooting frames
        // measured by time1 in OnUpdate.
        if (countNum == 10)
        {
            RunIngLayer._instance.ShowTipsInfo();
        }
    }
    
}


/// <summary>
/// Keeps one Animation reference on a MonoSingleton; Start and Update do nothing.
/// </summary>
public class DiamondInfo : MonoSingleton<DiamondInfo>
{
    public Animation diamondInfoAnim;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
/// <summary>
/// Returns itself to its pool once it has counted 2 seconds while active in the hierarchy.
/// </summary>
public class EnemyBoomItem : Pooled_BehaviorUnit
{

    float timer;
    protected override void OnInitFirst()
    {
        
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            // Time only accumulates while active, and the reset to zero before restore lets the
            // next use start a fresh two-second count.
            timer += Time.deltaTime;
            if (timer >= 2)
            {
                timer = 0;
                restore();   
            }
        }
    }
}
