//所有事件Key的支持，目前想定为在这里
public enum EventKey
{
    /// <summary>
    /// 什么也没有
    /// </summary>
    EventNone,
    /// <summary>
    /// 多语言变化
    /// </summary>
    EventLanguageChange,
}
