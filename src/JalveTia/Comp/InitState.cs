namespace JalveTia.Comp
{
    /// <summary>
    /// Stages go in this order: events are set up before the game systems that rely on them.
    /// </summary>
    public enum InitState
    {
        /// <summary> 什么也没初始化 </summary>
        NothingInited,
        //第一次初始化把事件相关的初始化完
        /// <summary>  初始化了事件相关的系统 </summary>
        FirstInited,
        //根据架构接下来初始化相关的系统(游戏中的系统)
        /// <summary>  游戏系统中的相关的(例如音效，UI等各种系统的初始化) </summary>
        SecondInited
    }
}
