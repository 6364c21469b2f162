using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 加载表配置并刷新对应数据
/// </summary>
public interface IConfig
{
    /// <param name="data">vo及data数据,vo没有</param>
    void resetData(List<List<string>> data);
}
