/*
 * Per-run state component that, on Start, picks the current level row and the fire and rate
 * upgrade rows using levels stored in AppData.
 */
using UnityEngine;

/// <summary>
/// 每局开始保存的数据
/// </summary>
public class UserData : MonoSingleton<UserData>
{
    [Header("当前关卡信息")]
    public GameLvInfo _LvInfo;
    [Header("当前玩家火力信息")]
    public UpLvInfo _upLvInfo1;
    [Header("当前玩家射速信息")]
    public UpLvInfo _upLvInfo2;
    [Header("是否存在boss")]
    public bool isBoss;
    [Header("是否是启动游戏第一次弹出LOGO")]
    public bool isFirstLogo = true;

    void OnEnable()
    {
        isFirstLogo = true;
    }
    // Use this for initialization
    void Start () {
        // Grades start at 1 but table IDs start at 0, so fireGrade 1 reads row 0; lvId is used as
        // an ID directly.
        _upLvInfo1 = ConfigManager.Instance.upLVConfig.GetInfo(AppData.Instance.fireGrade - 1);
        _upLvInfo2 = ConfigManager.Instance.upLVConfig.GetInfo(AppData.Instance.rateGrade - 1);
        _LvInfo = ConfigManager.Instance.gameLvConfig.GetInfo(AppData.Instance.lvId);
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
