using UnityEngine;

/// <summary>
/// 单次游戏全局不销毁的数据
/// </summary>
public class DynamicData : Singleton<DynamicData> {
    /// <summary>
    /// Kept in memory only and never saved, so it resets on every launch.
    /// </summary>
    public int nowScore;

}
