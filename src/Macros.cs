/// <summary>
/// 宏定义
/// MacrosData.version MacrosData 定义表格对应的数据结构
/// </summary>
public static class Macros
{
    /// <summary>
    /// 提交的版本信息(当前用于游戏内部)
    /// </summary>
    public const string version = "";
}
