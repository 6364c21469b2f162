/// <summary>
/// 广告类型(自改)
/// </summary>
public enum AdType
{
    //表
    /// <summary>
    /// Banner类型(可选 原有)
    /// </summary>
    Banner, //显示可选
    /// <summary>
    /// 插播
    /// </summary>
    Interstitial, //插播 (强制原有)
    /// <summary>
    /// 视频
    /// </summary>
    Video,//视频 (可选 原有)
    /// <summary>
    /// 全屏
    /// </summary>
    ScreenVide,//全屏 (强制)
}
