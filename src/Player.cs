/*
 * Drives the player aircraft through a round. An approach flight (moveEndPoint) carries it to
 * endPoint. A climb to CubePool's des height runs alongside a countdown. Touch steering and pooled
 * bullet volleys run in LateUpdate, followed by a flight to the next stage (FlyAhead, started by
 * info(true)) and a final flight onto the HangMu end platform (EndGame, MoveEndGame, then
 * ShowResult). Phases are switched by shared boolean flags: moveBool, countDownBool, startGame,
 * shooting, xiaoMove and moveHnage. moveStep, step and distance carry speed, blend factor and
 * remaining distance between phases. Info and OnAgain reset this state, and the frame counters
 * time1, time2 and time3 make firing, countdown and blinking rates depend on frames, not seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Update and LateUpdate advance whichever phase flags are set, one frame at a time, so public
/// flags such as moveBool or moveHnage are how a phase is started.
/// </summary>
public class Player : MonoSingleton<Player>
{
    /// <summary>
    /// Only read in OnAgain, where it disables playerObj's BoxCollider.
    /// </summary>
    [Header("是否开启无敌")] public bool invincible;
    [Header("是否死亡")] public bool isDeath;
    [Header("飞机模型")] public GameObject playerObj;
    [Header("旋转")] public GameObject playerObj2;
    /// <summary>
    /// Pivot that the aircraft orbits while gogo and shooting are set; info(true) moves it to
    /// hangMu.cubePoolPoint.
    /// </summary>
    public Transform cube;
    [Header("柱子")] public CubePool cubePool;
    [Header("摄像机")] public Camera mainCamera;
    [Header("摄像机2")] public Camera cubeWaterCamera;
    /// <summary>
    /// Gates MoveMent, FlyAhead and MoveEndGame in LateUpdate; StartCountDown sets it when the
    /// climb first reaches des, and countdown expiry clears it.
    /// </summary>
    [Header("开始游戏")] public bool startGame;
    /// <summary>
    /// Enables volley firing in LateUpdate; set together with startGame when the climb arrives.
    /// </summary>
    [Header("是否射击")] public bool shooting;
    /// <summary>
    /// LateUpdate frame counter for firing, zeroed on every volley.
    /// </summary>
    private int time1;
    [Header("子弹的初始点")] public Transform bulletTransform;
    [Header("AI子弹的初始点")] public List<Transform> bulletTransformList;
    /// <summary>
    /// Lower drag limit on playerObj's local z in MoveMent, and the lower clamp on its local y
    /// there.
    /// </summary>
    [Header("下移动的边界")] public float borderDown;
    /// <summary>
    /// When set with shooting, LateUpdate orbits this transform around cube at 5 degrees per
    /// second.
    /// </summary>
    public bool gogo;


    /// <summary>
    /// Runs moveEndPoint each unpaused frame; cleared once the aircraft is within 0.1 of endPoint.
    /// </summary>
    public bool moveBool;
    /// <summary>
    /// Per-frame MoveTowards distance shared by the approach, FlyAhead and MoveEndGame; info resets
    /// it to 0.1 before each flight.
    /// </summary>
    public float moveStep;

    /// <summary>
    /// 倾斜比例最大
    /// </summary>
    public bool rotationBoolUp;

    /// <summary>
    /// 回正比列
    /// </summary>
    public bool rotationBool;

    [Header("飞走")] public bool flyOutBool;
    public float addNum;

    [Header("炸弹朝向")] public Transform BombObjRotation;


    /// <summary>
    /// While set, StartCountDown climbs toward des and ticks the countdown; set on arrival at
    /// endPoint or xiaoMovePoint.
    /// </summary>
    [Header("是否开始时间")] public bool countDownBool;
    /// <summary>
    /// Update frame counter; each multiple of 60 is one countdown tick.
    /// </summary>
    private int time2;
    [Header("倒计时3D字体")] public TextMeshPro countDownText;

    private int time3;
    private bool changeColorBool;
    /// <summary>
    /// Toggles between 0 and 1 to pick the two blink colours from CubePool colorList.
    /// </summary>
    private int colorId;

    private int time4;

    /// <summary>
    /// Blocks MoveMent while true; MoveEndGame and EndGame set it, FlyAhead clears it.
    /// </summary>
    [Header("过关")] public bool GameYes;
    [Header("航母平台信息")] public HangMu hangMu;
    /// <summary>
    /// Runs MoveEndGame each frame until the aircraft reaches hangMu.endPoint.
    /// </summary>
    [Header("过关后开始移动到航母平台")] public bool moveHnage;

    /// <summary>
    /// Runs FlyAhead each frame until the aircraft reaches xiaoMovePoint; set by info(true).
    /// </summary>
    [Header("过小关")] public bool xiaoMove;
    [Header("ai飞机")] public List<GameObject> aiPlayerList;
    /// <summary>
    /// Restored by Info onto the first three entries of aiPlayerList, index by index.
    /// </summary>
    [Header("ai起始坐标")] public List<Vector3> aiStartListV3;

    /// <summary>
    /// Growing sink step for startHuangMu, so its fall speeds up every frame.
    /// </summary>
    private float _y;

    [Header("倒计时时间到")] public bool cuntDownDieBool;

    /// <summary>
    /// 生成子弹的时间间隔
    /// </summary>
    [Header("生成子弹的时间间隔")]
    public float bulletTime = 5;

    /// <summary>
    /// 飞机移动的速度
    /// </summary>
    [Header("飞机移动的速度")]
    public float _speed = 0.008f;


    /// <summary>
    /// 左右移动的边界
    /// </summary>
    [Header("左右移动的边界")]
    public float border = 3;

    /// <summary>
    /// Recomputed every Update from border and playerObj's local z; MoveMent uses it as the x
    /// limit.
    /// </summary>
    [Header("左右移动的边界2")] public float border2 = 3;

    /// <summary>
    /// 上移动的边界
    /// </summary>
    [Header("上移动的边界")]
    public float borderUp = 9;

    /// <summary>
    /// 摄像机的左右边界
    /// </summary>
    [Header("摄像机的左右边界")]
    public float cameraBorder = 1.5f;

    /// <summary>
    /// 飞机起始坐标
    /// </summary>
    private Vector3 playerStartL = new Vector3(0, 0.23f, -105f);

    /// <summary>
    /// Local target of the approach flight in moveEndPoint.
    /// </summary>
    private Vector3 endPoint = new Vector3(0, 0, -12);

    /// <summary>
    /// X Euler angle applied to playerObj; -450 is the level banking value, the same orientation as
    /// -90 modulo 360.
    /// </summary>
    public float playerObjRotationY = -90;

    [Header("角色特效部分")] public PlayerEffects playerEffects;

    /// <summary>
    /// Starting countdown value, copied into countDownNum2 by OnEnable, Info and OnAgain.
    /// </summary>
    [Header("倒计时间")] public int countDownNum = 40;

    /// <summary>
    /// Live countdown value, lowered by one per 60-frame tick.
    /// </summary>
    [Header("倒计时间")] private int countDownNum2 = 40;


    /// <summary>
    /// 上升速度
    /// </summary>
    [Header("上升速度")]
    public float speedUp = 0.1f;

    /// <summary>
    /// Distance to the current flight target, compared against 0.1 to end each flight.
    /// </summary>
    private float distance = 10;

    /// <summary>
    /// Vertical gap to CubePool des, checked against 0.3 only while first is set.
    /// </summary>
    private float distance2 = 10;

    /// <summary>
    /// Makes the climb-arrival setup in StartCountDown run once per climb; FlyAhead sets it again
    /// for the next stage.
    /// </summary>
    private bool first = true;

    /// <summary>
    /// 飞机自身的血量
    /// </summary>
    [Header("飞机自身的血量")]
    public int lifeValue = 1;

    /// <summary>
    /// 飞机自身的血量
    /// </summary>
    [Header("飞机自身的血量2")]
    private int lifeValue2 = 1;

    /// <summary>
    /// Camera target position during the approach, FlyAhead and ChangePoint.
    /// </summary>
    [Header("镜头拉高的点")] public Transform heightPoint;

    /// <summary>
    /// 摄像机初始坐标
    /// </summary>
    [Header("摄像机初始坐标")]
    public Vector3 mainCameraV3 = new Vector3(0, 5f, -14f);

    /// <summary>
    /// 摄像机的初始旋转角度
    /// </summary>
    [Header("摄像机的初始旋转角度")]
    public float startRotation1 = 10f;
    
    [Header("射击的点")] public Transform shootingPoint;
    [Header("敌人移动到的点")] public Transform enemyEndPoint;
    /// <summary>
    /// 摄像机射击的坐标
    /// </summary>
    [Header("摄像机射击的坐标")]
    public Vector3 mainCameraShooting = new Vector3(0, 10.8f, -9.5f);

    /// <summary>
    /// 摄像机的射击的旋转角度
    /// </summary>
    [Header("摄像机的射击的旋转角度")]
    public float shootingRotation1 = 32;

    /// <summary>
    /// 摄像机的射击的旋转角度
    /// </summary>
    [Header("摄像机的射击的旋转角度")]
    private float shootingRotation3 = 18;

    /// <summary>
    /// 摄像机的射击的旋转角度
    /// </summary>
    [Header("摄像机的射击的旋转角度2")]
    public float shootingRotation2 = 35;

    /// <summary>
    /// playerObj's local position restored by OnAgain.
    /// </summary>
    Vector3 playerObjStartV3 = new Vector3(0, -1.3f, -1.5f);

    /// <summary>
    /// 砖块摄像机角度1
    /// </summary>
    [Header("砖块摄像机角度1")]
    private float r1 = 10;

    /// <summary>
    /// 砖块摄像机角度2
    /// </summary>
    [Header("砖块摄像机角度2")]
    private float r2 = 18;

    [Header("中间变量")] public float mRotation;
    public float step;
    public float d = 5;
    /// <summary>
    /// Local position playerObj blends to during the approach.
    /// </summary>
    Vector3 vv = new Vector3(0, 0, -3.5f);
    /// <summary>
    /// playerObj's final local position in MoveEndGame.
    /// </summary>
    private Vector3 endV3 = new Vector3(0, 0.33f, 0);

    /// <summary>
    /// Position snapshot taken before the drag in MoveMent, used for the border checks.
    /// </summary>
    private float objX;
    private float objZ;
    private float numX;

    /// <summary>
    /// Two-stage speed profile for FlyAhead and MoveEndGame: addSped ramps moveStep up, then
    /// desSpeed ramps it down.
    /// </summary>
    private bool addSped;
    private bool desSpeed;
    /// <summary>
    /// World-space target for FlyAhead, taken from hangMu.endHuangMuPoint in info.
    /// </summary>
    Vector3 xiaoMovePoint = Vector3.zero;

    /// <summary>
    /// Puts the camera, trail effects and aircraft back at their start pose each time the object is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        mRotation = startRotation1;
        mainCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
        mainCamera.transform.localPosition = mainCameraV3;
        nowData();
        
        playerEffects.bulletShells.SetActive(false);
        playerEffects.weiQiList2[0].startSize = 4f;
        playerEffects.weiQiList2[1].startSize = 4f;
        playerEffects.weiQiList[0].SetActive(false);
        playerEffects.weiQiList[1].SetActive(false);
        countDownNum2 = countDownNum;
        transform.localPosition = playerStartL;
    }

    /// <summary>
    /// Creates 50 bullets through BulletPool, passing true as the last argument, unlike the false
    /// used when firing; then starts its restore routine and builds the cube pool.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 50; i++)
        {
            BulletPool._instance.Create(bulletTransform.rotation.eulerAngles, 0, 0, true);
        }

        BulletPool._instance.StartRestore();
        cubePool.Initialize();
    }

    public void nowData()
    {
    }

    /// <summary>
    /// Resets flags, countdown, AI positions and platforms for a new round; startHuangMu is placed
    /// and shown, endHuangMu hidden.
    /// </summary>
    public void Info()
    {
        mRotation = startRotation1;
        nowData();
        lifeValue2 = lifeValue;
        playerEffects.bulletShells.SetActive(false);
        shooting = false;
        startGame = false;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        hangMu.startHuangMu.localPosition = new Vector3(0, -1.4f, -104f);
        countDownNum2 = countDownNum;
        countDownBool = false;
        countDownText.text = "20";
        playerObjRotationY = -90f;
        UIMgr.Instance.boosHit = 0;
        SoundManager.Instance.Play(Enums.SoundId.UIBG, true);
        hangMu.endHuangMu.gameObject.SetActive(false);
        aiPlayerList[0].transform.localPosition = aiStartListV3[0];
        aiPlayerList[1].transform.localPosition = aiStartListV3[1];
        aiPlayerList[2].transform.localPosition = aiStartListV3[2];
        playerEffects.weiQiList2[0].startSize = 4f;
        playerEffects.weiQiList2[1].startSize = 4f;

        hangMu.startHuangMu.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fuller restart: revives the player trigger, reinitialises the boss, cube, bullet and
    /// artillery pools, and puts the aircraft, camera and platforms back to their start pose.
    /// </summary>
    public void OnAgain(bool main)
    {
        PlayerTrigger.Instance.ShowOrHide(true);
        PlayerTrigger.Instance.dieBool = false;
        UIMgr.Instance.rebornNum = 1;
        BossPool._instance.Initialize();
        cubePool.fritZhuZi = false;
        CubePool._instance.zhuZhiIndex = 0;
        step = 0;
        mRotation = startRotation1;
        lifeValue2 = lifeValue;
        // Resets the deng material to colorList[0] so a blink left from a countdown does not carry
        // over.
        CubePool._instance.deng.SetColor("_EmissionColor", CubePool._instance.colorList[0]);
        CubePool._instance.deng.color = CubePool._instance.colorList[0];
        cuntDownDieBool = false;
        first = true;
        
        playerEffects.weiQiList2[0].startSize = 4f;
        playerEffects.weiQiList2[1].startSize = 4f;

        addNum = 0;
        flyOutBool = false;
        _y = 0;
        playerEffects.weiQiList[0].SetActive(false);
        playerEffects.weiQiList[1].SetActive(false);

        transform.localPosition = playerStartL;
        CubePool._instance.RestoreAll();
        BulletPool._instance.Initialize();
        ArtilleryEffectsPool._instance.Initialize();
        mainCamera.transform.localPosition = mainCameraV3;
        mainCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
        playerObj.transform.localRotation = Quaternion.Euler(playerObjRotationY, 90, -90);
        hangMu.startHuangMu.localPosition = new Vector3(0, -1.4f, -104f);
        playerObj.transform.localPosition = playerObjStartV3;
        cubePool.success = false;
        if (invincible)
        {
            playerObj.GetComponent<BoxCollider>().enabled = false;
        }
    }


    void Update()
    {
        // Widens the side limit as playerObj moves forward: with border 3 and z 8.5, border2 is 3
        // + 0.1764706 × 8.5 ≈ 4.5.
        if (playerObj.transform.localPosition.z > 0)
        {
            border2 = border + 0.1764706f * playerObj.transform.localPosition.z;
        }
        else
        {
            border2 = border;
        }

        // Approach and countdown halt while the game is paused with timeScale 0.
        if (Time.timeScale != 0)
        {
            moveEndPoint();
            StartCountDown();
        }
    }

    /// <summary>
    /// Approach flight: playerObj blends to vv, the camera rises to heightPoint and both cameras
    /// tilt, while the whole rig moves toward endPoint with growing speed.
    /// </summary>
    private void moveEndPoint()
    {
        if (moveBool)
        {
            // step grows 0.02 per frame, so the Lerps below reach their targets after 50 frames.
            step += 0.02f;
            playerObj.transform.localPosition = Vector3.Lerp(playerObj.transform.localPosition, vv, step);
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, heightPoint.localPosition, 0.04f);
            mainCamera.transform.localRotation = Quaternion.Euler(Mathf.Lerp(startRotation1, shootingRotation2, step), 0, 0);
            cubeWaterCamera.transform.localRotation = Quaternion.Euler(Mathf.Lerp(startRotation1, shootingRotation3, step), 0, 0);

            playerEffects.weiQiList[0].SetActive(true);
            playerEffects.weiQiList[1].SetActive(true);
            // Speed ramps by 0.01 per frame and is held at 5.
            if (moveStep >= 5)
            {
                moveStep = 5;
            }
            else
            {
                moveStep += 0.01f;
            }

            // Distance is measured before this frame's move, so arrival is detected one frame
            // after it falls within 0.1.
            distance = (transform.localPosition - endPoint).magnitude;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint, moveStep);

            // On arrival the tutorial starts, countDownBool hands control to StartCountDown, and
            // startHuangMu is hidden.
            if (distance <= 0.1f)
            {
                RunIngLayer._instance.StartTeach();
                countDownBool = true;
                transform.localPosition = endPoint;
                moveBool = false;
                playerEffects.weiQiList[0].SetActive(true);
                playerEffects.weiQiList[1].SetActive(false);
                hangMu.startHuangMu.gameObject.SetActive(false);
            }

            // Pitches playerObj down 0.6 per frame until -100; at that point the trail shrinks,
            // the spin stage starts and a colour coroutine is chosen by shapeId, 100 for 10, 80
            // for 8 and 60 for 6.
            if (rotationBoolUp)
            {
                if (playerObjRotationY <= 90)
                {
                    playerObjRotationY -= 0.6f;
                    if (playerObjRotationY <= -100)
                    {
                        
                        
                        playerEffects.weiQiList2[0].startSize = 2.5f;
                        playerEffects.weiQiList2[1].startSize = 2.5f;
                        rotationBool = true;
                        rotationBoolUp = false;
                        playerObjRotationY = -100;
                        if (cubePool.shapeId == 10)
                        {
                            StartCoroutine(CubePool._instance.ChangeColor(100));
                        }

                        if (cubePool.shapeId == 8)
                        {
                            StartCoroutine(CubePool._instance.ChangeColor(80));
                        }

                        if (cubePool.shapeId == 6)
                        {
                            StartCoroutine(CubePool._instance.ChangeColor(60));
                        }
                    }
                }

                playerObj.transform.localRotation = Quaternion.Euler(playerObjRotationY, 0, 0);
            }

            // Spin stage, only once the rig has passed z -88: 5 per frame from -100 to -450 takes
            // 70 frames.
            if (rotationBool)
            {
                if (transform.localPosition.z >= -88)
                {
                    playerObjRotationY -= 5;
                    if (playerObjRotationY <= -450)
                    {
                        rotationBool = false;
                    }

                    playerObj.transform.localRotation = Quaternion.Euler(playerObjRotationY, 90, -90);
                }
            }

            // Sinks the start platform with growing speed: on frame n it drops 0.002 × n, until it
            // is below y -10.
            if (hangMu.startHuangMu.position.y >= -10)
            {
                _y += 0.002f;
                hangMu.startHuangMu.position =
                    new Vector3(0, hangMu.startHuangMu.position.y - _y, hangMu.startHuangMu.position.z);
            }
        }
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// Runs after Update, so steering and firing use positions the approach and climb already set
    /// this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (startGame && Time.timeScale == 1f && !GameYes)
        {
            MoveMent();
        }

        if (Time.timeScale == 1f && shooting)
        {
            time1++;
            if (gogo)
            {
                // Orbits at 5 degrees per second around cube's up axis through cube's position.
                transform.RotateAround(cube.position, cube.up, 5f * Time.deltaTime);
            }

            // With bulletTime 5, frames 5, 10, 15 … fire, and time1 goes back to 0.
            if (time1 % bulletTime == 0)
            {
                time1 = 0;
                // Spread directions: the muzzle rotation with Z offsets of ±12.5, ±25 and ±7.5
                // degrees.
                Vector3 localRotR11 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z - 12.5f);
                Vector3 localRotR12 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z + 12.5f);

                Vector3 localRotR13 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z - 25f);
                Vector3 localRotR14 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z + 25f);

                Vector3 localRotR15 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z - 7.5f);
                Vector3 localRotR16 = new Vector3(bulletTransform.rotation.eulerAngles.x,
                    bulletTransform.rotation.eulerAngles.y, bulletTransform.rotation.eulerAngles.z + 7.5f);

                // The volley has as many bullets as RateNum (1 to 4), and the bullets get smaller
                // as their number grows (scale 3, 2.6, 2, 1.8); any other RateNum fires nothing
                // but still resets time1.
                if (UserData.Instance._upLvInfo2.RateNum == 1)
                {
                    BulletItem item1 =
                        BulletPool._instance.Create(bulletTransform.rotation.eulerAngles, 0, 0, false);
                    item1.bullet.localScale = new Vector3(3, 3, 3);
                }
                else if (UserData.Instance._upLvInfo2.RateNum == 2)
                {
                    BulletItem item1 = BulletPool._instance.Create(localRotR15, -7.5f, 0, false);
                    item1.bullet.localScale = new Vector3(2.6f, 2.6f, 2.6f);
                    BulletItem item2 = BulletPool._instance.Create(localRotR16, 7.5f, 0, false);
                    item2.bullet.localScale = new Vector3(2.6f, 2.6f, 2.6f);
                }
                else if (UserData.Instance._upLvInfo2.RateNum == 3)
                {
                    BulletItem item1 =
                        BulletPool._instance.Create(bulletTransform.rotation.eulerAngles, 0, 0, false);
                    item1.bullet.localScale = new Vector3(2, 2, 2);
                    BulletItem item2 = BulletPool._instance.Create(localRotR11, -12.5f, 0, false);
                    item2.bullet.localScale = new Vector3(2, 2, 2);
                    BulletItem item3 = BulletPool._instance.Create(localRotR12, 12.5f, 0, false);
                    item3.bullet.localScale = new Vector3(2, 2, 2);
                }
                else if (UserData.Instance._upLvInfo2.RateNum == 4)
                {
                    BulletItem item1 = BulletPool._instance.Create(localRotR15, -7.5f, 0, false);
                    item1.bullet.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    BulletItem item2 = BulletPool._instance.Create(localRotR16, 7.5f, 0, false);
                    item2.bullet.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    BulletItem item3 = BulletPool._instance.Create(localRotR13, -25f, 0, false);
                    item3.bullet.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    BulletItem item4 = BulletPool._instance.Create(localRotR14, 25f, 0, false);
                    item4.bullet.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                }
            }
        }

        // Each of these returns at once unless its own flag, xiaoMove or moveHnage, is set.
        if (startGame && Time.timeScale == 1f)
        {
            FlyAhead();
            MoveEndGame();
        }
    }

    /// <summary>
    /// Touch steering: only a single moving touch drags the aircraft; any other input lets MoveAnim
    /// level the bank.
    /// </summary>
    public void MoveMent()
    {
        objX = playerObj.transform.localPosition.x;
        objZ = playerObj.transform.localPosition.z;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                RunIngLayer._instance.isMove = true;
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                // Drag scaled by _speed: a 20-pixel x delta with _speed 0.008 gives dragX 0.16,
                // about 0.27 units at 60 fps after × deltaTime × 100, under the 0.5 MoveTowards
                // cap.
                float dragX = touchDeltaPosition.x * _speed;
                float dragY = touchDeltaPosition.y * _speed * 0.9f;
                // Moves on an axis only when not already past the limit in the drag direction; the
                // target y is forced to 0.
                if ((dragX < 0 && objX > -border2) || (dragX > 0 && objX < border2))
                {
                    playerObj.transform.localPosition = Vector3.MoveTowards(playerObj.transform.localPosition, new Vector3(playerObj.transform.localPosition.x + Time.deltaTime * dragX * 100f, 0,
                        playerObj.transform.localPosition.z), 0.5f);
                }

                if ((dragY < 0 && objZ > borderDown) || (dragY > 0 && objZ < borderUp))
                {
                    playerObj.transform.localPosition = Vector3.MoveTowards(playerObj.transform.localPosition, new Vector3(playerObj.transform.localPosition.x,
                        0, playerObj.transform.localPosition.z + Time.deltaTime * dragY * 100f), 0.5f);
                }


                // Banking needs a horizontal delta of at least 3 pixels; smaller nonzero drags
                // leave the tilt unchanged that frame.
                if (Mathf.Abs(touchDeltaPosition.x) >= 3)
                {
                    if (dragX < 0)
                    {
                        MoveAnim(true);
                    }

                    if (dragX > 0)
                    {
                        MoveAnim(false);
                    }
                }

                if (dragX == 0)
                {
                    MoveAnim(true, true);
                }
            }
            else
            {
                MoveAnim(true, true);
            }
        }
        else
        {
            MoveAnim(true, true);
        }

        // Hard clamps after the drag keep x within ±border2 and y between borderDown and borderUp.
        if (playerObj.transform.localPosition.x < -border2)
        {
            playerObj.transform.localPosition = new Vector3(-border2, playerObj.transform.localPosition.y,
                playerObj.transform.localPosition.z);
        }

        if (playerObj.transform.localPosition.x > border2)
        {
            playerObj.transform.localPosition = new Vector3(border2, playerObj.transform.localPosition.y,
                playerObj.transform.localPosition.z);
        }

        if (playerObj.transform.localPosition.y < borderDown)
        {
            playerObj.transform.localPosition = new Vector3(playerObj.transform.localPosition.x, borderDown,
                playerObj.transform.localPosition.z);
        }

        if (playerObj.transform.localPosition.y > borderUp)
        {
            playerObj.transform.localPosition = new Vector3(playerObj.transform.localPosition.x, borderUp,
                playerObj.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Flight to the next stage, set up by info(true): moveStep climbs 0.05 per frame from 0.1 to
    /// 1.5 (about 28 frames), then falls 0.015 per frame to a floor of 0.2 (about 87 frames).
    /// </summary>
    public void FlyAhead()
    {
        if (xiaoMove)
        {
            GameYes = false;
            if (addSped)
            {
                if (moveStep >= 1.5f)
                {
                    addSped = false;
                    desSpeed = true;
                }
                else
                {
                    moveStep += 0.05f;
                }
            }

            if (desSpeed)
            {
                if (moveStep >= 0.2f)
                {
                    moveStep -= 0.015f;
                }
                else
                {
                    moveStep = 0.2f;
                    playerEffects.weiQiList[0].SetActive(true);
                    playerEffects.weiQiList[1].SetActive(false);
                }
            }

            step += 0.01f;
            transform.position = Vector3.MoveTowards(transform.position, xiaoMovePoint, moveStep);
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, heightPoint.localPosition, 0.04f);

            if (rotationBool)
            {
                playerObjRotationY -= 5;
                if (playerObjRotationY <= -450)
                {
                    rotationBool = false;
                }
            }

            // Rotation is applied every frame, so a spin left by rotationBool stops at -450.
            playerObj.transform.localRotation = Quaternion.Euler(playerObjRotationY, 90, -90);
            distance = (transform.position - xiaoMovePoint).magnitude;

            // On arrival countDownBool and first are set, so StartCountDown climbs to the new des
            // height, and local y is zeroed first.
            if (distance <= 0.1f)
            {
                countDownBool = true;
                first = true;
                xiaoMove = false;
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            }
        }
    }


    /// <summary>
    /// Climb-and-countdown phase, called from Update while not paused.
    /// </summary>
    public void StartCountDown()
    {
        if (countDownBool)
        {
            // Climbs toward CubePool des by speedUp per frame, only once local y is non-negative.
            if (transform.localPosition.y >= 0)
            {
                if (first)
                {
                    distance2 = Mathf.Abs(CubePool._instance.des - transform.localPosition.y);
                    // First arrival within 0.3 starts steering, firing and orbiting, and slows
                    // later climbs to 0.05 per frame.
                    if (distance2 <= 0.3f)
                    {
                        first = false;
                        shooting = true;
                        startGame = true;
                        gogo = true;
                        speedUp = 0.05f;
                        playerEffects.bulletShells.SetActive(true);
                    }
                }

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x,
                    CubePool._instance.des, transform.localPosition.z), speedUp);
            }

            time2++;
            // One tick per 60 Update frames: at 60 fps that is about a second, slower at lower
            // frame rates.
            if (time2 % 60 == 0)
            {
                //最后几秒倒计时变红
                if (countDownNum2 <= 5)
                {
                    SoundManager.Instance.Play(Enums.SoundId.countDown, false);
                    changeColorBool = true;
                }
                else
                {
                    changeColorBool = false;
                }

                // Expiry comes one tick after the display shows 0: the tick at 1 lowers it to 0,
                // and the next tick finds 0, kills the three AI planes and stops play.
                if (countDownNum2 <= 0)
                {
                    aiPlayerList[0].GetComponent<AIPlayer>().Die();
                    aiPlayerList[1].GetComponent<AIPlayer>().Die();
                    aiPlayerList[2].GetComponent<AIPlayer>().Die();
                    SoundManager.Instance.Play(Enums.SoundId.Bomb1, false);
                    countDownNum2 = 0;
                    countDownBool = false;
                    countDownText.text = "0";
                    SelfDestruction.Instance.BombHide();
                    startGame = false;
                    gogo = false;
                    shooting = false;
                    playerEffects.bulletShells.SetActive(false);
                }
                else
                {
                    countDownNum2--;
                    countDownText.text = countDownNum2.ToString();
                }
            }

            // Runs every frame so blinking continues between ticks while changeColorBool is set.
            ChangeColor();
        }
        else
        {
            changeColorBool = false;
        }
    }


    /// <summary>
    /// 移动特效
    /// </summary>
    /// <param name="leftOrRight"></param>
    private void MoveAnim(bool leftOrRight, bool recover = false)
    {
        if (!recover)
        {
            if (leftOrRight)
            {
                if (playerObjRotationY <= -470f)
                {
                    playerObjRotationY = -470;
                    return;
                }
                else
                {
                    playerObjRotationY -= d;
                }
            }
            else
            {
                if (playerObjRotationY >= -430)
                {
                    playerObjRotationY = -430;
                    return;
                }
                else
                {
                    playerObjRotationY += d;
                }
            }
        }
        else
        {
            if (playerObjRotationY != -450)
            {
                if (playerObjRotationY < -450)
                {
                    playerObjRotationY += d;
                    if (playerObjRotationY >= -450)
                    {
                        playerObjRotationY = -450;
                    }
                }
                else if (playerObjRotationY > -450)
                {
                    playerObjRotationY -= d;
                }
            }
        }

        // Eases the model 30% of the way toward the target angle on each call, smoothing the bank.
        playerObj.transform.localRotation = Quaternion.Lerp(playerObj.transform.localRotation, Quaternion.Euler(playerObjRotationY, 90, -90), 0.3f);
    }

    /// <summary>
    /// 倒计时变红
    /// </summary>
    public void ChangeColor()
    {
        if (changeColorBool)
        {
            time3++;
            if (time3 % 10 == 0)
            {
                if (colorId == 0)
                {
                    colorId = 1;
                }
                else
                {
                    colorId = 0;
                }

                CubePool._instance.deng.SetColor("_EmissionColor", CubePool._instance.colorList[colorId]);
                CubePool._instance.deng.color = CubePool._instance.colorList[colorId];
            }
        }
    }

    /// <summary>
    /// Resets the speed profile for FlyAhead or MoveEndGame; with _xiao set it also reads the next
    /// floor count for the current level, sets the climb speed from it and points FlyAhead at the
    /// end platform.
    /// </summary>
    public void info(bool _xiao = false)
    {
        addSped = true;
        desSpeed = false;
        moveStep = 0.1f;
        if (_xiao)
        {
            GameLvConfig gameLvConfig = MonoSingleton<ConfigManager>.Instance.gameLvConfig;

            int floorNum = gameLvConfig.GetInfo(AppData.Instance.lvId).LvFloor[cubePool.zhuZhiIndex];
            speedUp = ChangeUpSpeed(floorNum);
            cube.position = hangMu.cubePoolPoint.position;
            xiaoMovePoint = hangMu.endHuangMuPoint.position;
            xiaoMove = true;
        }
    }

    /// <summary>
    /// Final flight to hangMu.endPoint with the same speed profile as FlyAhead, while the camera
    /// returns to mainCameraV3 and the tilts reverse.
    /// </summary>
    public void MoveEndGame()
    {
        if (moveHnage)
        {
            GameYes = true;

            if (addSped)
            {
                if (moveStep >= 1.5f)
                {
                    addSped = false;
                    desSpeed = true;
                }
                else
                {
                    moveStep += 0.05f;
                }
            }

            if (desSpeed)
            {
                if (moveStep >= 0.2f)
                {
                    moveStep -= 0.015f;
                }
                else
                {
                    moveStep = 0.2f;
                    playerEffects.weiQiList[0].SetActive(true);
                    playerEffects.weiQiList[1].SetActive(false);
                }
            }

            step += 0.015f;
            transform.position = Vector3.MoveTowards(transform.position, hangMu.endPoint.position, moveStep);
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, mainCameraV3, 0.04f);
            playerObj.transform.localPosition = Vector3.Lerp(playerObj.transform.localPosition, endV3, step);
            mainCamera.transform.localRotation = Quaternion.Euler(Mathf.Lerp(shootingRotation2, startRotation1, step), 0, 0);
            cubeWaterCamera.transform.localRotation = Quaternion.Euler(Mathf.Lerp(shootingRotation3, startRotation1, step), 0, 0);

            if (rotationBool)
            {
                playerObjRotationY -= 5;
                if (playerObjRotationY <= -450)
                {
                    rotationBool = false;
                }
            }

            playerObj.transform.localRotation = Quaternion.Euler(playerObjRotationY, 90, -90);

            distance = (transform.position - hangMu.endPoint.position).magnitude;
            // On arrival, positions snap to their end values and the result layer opens one second
            // later.
            if (distance <= 0.1f)
            {
                playerObj.transform.localPosition = endV3;
                mainCamera.transform.localPosition = mainCameraV3;
                moveHnage = false;
                StartCoroutine(ShowResult());
            }
        }
    }

    /// <summary>
    /// Prepares the final flight: turns off the collider and shell effect, places endHuangMu at
    /// endHuangMuPoint with y -1.4, and starts a spin from -90 that ends at -450 after 72 frames.
    /// </summary>
    public void EndGame()
    {
        playerEffects.bulletShells.SetActive(false);
        playerObj.GetComponent<BoxCollider>().enabled = false;
        addSped = true;
        desSpeed = false;
        moveStep = 0.1f;
        GameYes = true;
        hangMu.endHuangMu.rotation = hangMu.endHuangMuPoint.rotation;
        hangMu.endHuangMu.position = new Vector3(hangMu.endHuangMuPoint.position.x, -1.4f,
            hangMu.endHuangMuPoint.position.z);
        hangMu.endHuangMu.gameObject.SetActive(true);
        rotationBool = true;
        playerObjRotationY = -90;
        aiPlayerList[0].SetActive(false);
        aiPlayerList[1].SetActive(false);
        aiPlayerList[2].SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the result layer waits longer while time is slowed.
    /// </summary>
    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(1.0f);
        UIMgr.Instance.ShowLayer(Enums.LayerId.ResultLayer);
    }

    /// <summary>
    /// With lifeValue 1 the first hit calls PlayerTrigger Die; each call at or below zero calls it
    /// again.
    /// </summary>
    public void delLifeValue()
    {
        lifeValue2--;
        if (lifeValue2 <= 0)
        {
            PlayerTrigger.Instance.Die();
        }
    }

    /// <summary>
    /// Floors 10, 15 and 20 give climb speeds 0.1, 0.15 and 0.3 per frame; any other count gives
    /// 0.35.
    /// </summary>
    public float ChangeUpSpeed(int _floor)
    {
        float climbSpeed = 0.1f;
        if (_floor == 10)
        {
            climbSpeed = 0.1f;
        }
        else if (_floor == 15)
        {
            climbSpeed = 0.15f;
        }
        else if (_floor == 20)
        {
            climbSpeed = 0.3f;
        }
        else
        {
            climbSpeed = 0.35f;
        }

        return climbSpeed;
    }

    const float FADE_OUT_TIME = 0.1f;

    /// <summary>
    /// All five pools are reinitialised immediately inside the coroutine's first step, before the
    /// FADE_OUT_TIME wait.
    /// </summary>
    public void RestorePool()
    {
        StartCoroutine(onRestorePool());
    }

    IEnumerator onRestorePool()
    {
        BulletPool._instance.Initialize();
        HitPool._instance.Initialize();
        AiBulletPool._instance.Initialize();

        CoinPool._instance.Initialize();
        EnemyPool._instance.Initialize();

        yield return new WaitForSeconds(FADE_OUT_TIME);
    }
    
    /// <summary>
    /// Each call eases the camera 4% toward heightPoint while playerObj is behind local z 0, and
    /// toward the shooting position and rotation otherwise.
    /// </summary>
    public void ChangePoint()
    {
        if (playerObj.transform.localPosition.z < 0)
        {
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, heightPoint.localPosition, 0.04f);
            mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, heightPoint.transform.localRotation,0.04f);
        }
        else
        {
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, mainCameraShooting, 0.04f);
            mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, shootingPoint.transform.localRotation,0.04f);
        }
    }

    public void ChangeRotation(string str)
    {
    }
}
