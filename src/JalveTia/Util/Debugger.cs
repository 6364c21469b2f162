/*
 * Static wrappers over Unity's Debug logging; LogAtFrame puts the current frame number in brackets
 * before the message, so "Loaded" at frame 120 prints "[120]Loaded".
 */
using UnityEngine;

namespace JalveTia.Util
{
    /// <summary>
    /// 控制台调试类
    /// </summary>
    public static class Debugger
    {       
        public static void LogAtFrame(string infor)
        {
            Debug.Log("[" + Time.frameCount + "]" + infor);
        }
        public static void Log(string infor)
        {

            Debug.Log(infor);

        }
        public static void LogWarning(string infor)
        {

            Debug.LogWarning(infor);

        }
        public static void LogError(string infor)
        {

            Debug.LogError(infor);

        }
    }

}
