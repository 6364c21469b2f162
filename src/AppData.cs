/*
 * Holds the player's lasting progress, coins, audio settings and combat tuning values as one
 * object, stored as a single JSON string in PlayerPrefs under "AppData". Instance loads it on
 * first access, or builds a new one with a device-based id when nothing is saved. Other code edits
 * the fields directly and relies on a later SaveData call to keep them.
 */
using UnityEngine;

//游戏数据相关的：随着游戏运行永久存储在本地的数据-重启游戏保存的一些数据
public class AppData {
    public string id;//玩家id
    public string nickName;
    public string avatarUrl;
    [Header("已经解锁的最大关卡ID")]
    public int lvIdMax;
    [Header("当前关卡ID------>小于20")]
    public int lvId;
    [Header("可以显示的关卡ID--------->可超过20")]
    public int m_lvId;
    [Header("是否是第一次进游戏")]
    public bool firtTimeBool;
    [Header("玩家金币数量")]
    public int coinNum;
    [Header("第一次从结算界面返回主界面显示升级教学")]
    public int teachTimes;//第一关卡提示了几次升级(第一次从结算界面返回主页弹出升级教学)
    [Header("进入第一关教学次数----只有第一次教学")]
    public int isFirstT;

    protected static AppData _sInstance;
   
    public float volume = 1;
    public bool isEffectOn = true;
    public bool isMusicOn = true;
    [Header("boos总血量")]
    public float boosBlood = 40f;
    [Header("黑色砖块的血量")]
    public int heiseBlood = 10;
    [Header("箱子的血量")]
    public int boxBlood = 20;
    [Header("玩家子弹火力值")]
    public int fireValue = 1;
    [Header("玩家当前火力等级")]
    public int fireGrade = 1;
    [Header("玩家当前射速等级")]
    public int rateGrade = 1;

    private AppData() {
        id = SystemInfo.deviceUniqueIdentifier;
        //如果是在Editor模式,SystemInfo.deviceUniqueIdentifier获取的值是一串"-1"
        //如果以后需要在本地调试数据.需要在Editor模式下也要定义新的常量来识别
        if (id == "-1") {
            // Fallback for the editor: hashing the current millisecond plus a random float gives a
            // 32-character uppercase hex id, which persists once SaveData stores it.
            id = Utils.GetMD5((System.DateTime.Now.Millisecond + Random.Range(0f, 1f)).ToString());
        }
    }
    //使用属性代替GetInstance()方法
    public static AppData Instance {
        get {
            if (_sInstance == null) {
                string json = PlayerPrefs.GetString("AppData");
                if (!string.IsNullOrEmpty(json)) {
                    _sInstance = JsonUtility.FromJson<AppData>(json);
                } else {
                    _sInstance = new AppData();
                }
            }
            return _sInstance;
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        // JsonUtility writes the public fields and Save flushes PlayerPrefs to disk, so the first
        // Instance access after a restart reads them back.
        PlayerPrefs.SetString("AppData", JsonUtility.ToJson(this));
        PlayerPrefs.Save();
    }
}
