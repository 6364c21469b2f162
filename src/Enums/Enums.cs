namespace Enums
{
    /// <summary>
	/// 表的定义以及万一有名字占用id的可能
	/// </summary>
	public enum DlgId        // Config enum
    {
        /// <summary>
        /// These values are ids used by the config tables, so keep the numbers when adding or
        /// renaming entries.
        /// </summary>
        DlgNone = 0, //无
        DlgExit = 1, //提示退出
        DlgRank = 2, //Rank
        DlgNotice = 3,
        FirtTime = 4, //首次打开
        DlgSet = 5, //弹出设置
        DailyDlg = 6, //日常
        TaskDlg = 7, //任务
        RankDlg = 8, //排行榜
        PlaneDlg = 9, //飞机
        PlayerDlg = 10, //玩家
    }
}
namespace Net
{
    // Define enums here
    /// <summary>
    /// RpcId 以后比较好的优化可以是分字低拿到协议 rpc id 8位 文件id 8位做标识service file 但是当前没本质区别暂时保证简单统一
    /// </summary>
    public enum RPC
    {
        RPCLogin = 201,

    }

}
namespace Enums
{
    public enum SoundId
    {
        /// <summary>
        /// Sound entries map to ids by number, so new sounds go at the end.
        /// </summary>
        SoundMain = 0,
        BG_1 = 1,
        BG_2 = 2,
        VO_2 = 3,
        VO_3 = 4,
        VO_Go = 5,
        countDown = 6,
        Bomb1 = 7,
        Bomb2 = 8,
        Hit = 9,
        Shooting = 10,
        BoosDie = 11,
        TakeOff = 12,
        UIBG = 13,
        BoosHit = 14,
        Btn = 15,
        Coin = 16,
        BoxPoen1 = 17,
        BoxPoen2 = 18,
        Warning = 19,
        UiOut = 20,
        SuccessCaidai = 21,
        BG_3 = 22,
        Up = 23,
        Star = 24,
    }
    public enum SoundType
    {
        /// <summary>
        /// Music and effects are told apart so they can be handled separately.
        /// </summary>
        SoundMusic = 0,
        SoundEffect = 1,
    }
}
namespace Enums
{ 
    public enum LayerId        // Config enum
    {
        LayerNone = 0,
        LayerSplash = 1,
        LayerMain = 2,
        LayerRunIng = 3,
        ResultLayer = 4,
        PlayerLayer = 5,
    }
}
namespace Enums
{
    public enum EffectsId        // Config enum
    {
        No = 0,
        HitItem = 1,
        Bomb = 2,
    }
}
namespace Enums
{
    public enum ColorId        // Config enum
    {
        Hie = 0,
        Lan = 1,
        FenHong = 2,
        Lv = 3,
        Huang = 4,
    }
}
namespace LPWAsset
{
    // Should never need to change the value

    [System.Flags]
    public enum WaterMode
    {
        /// <summary>
        /// Because this is a Flags enum, Simple (0) means no flags are set, and Reflective |
        /// Refractive gives 3.
        /// </summary>
        Simple = 0,
        Reflective = 1,
        Refractive = 2,
    }
}
