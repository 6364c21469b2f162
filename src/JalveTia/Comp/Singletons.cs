using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Comp
{
    /// <summary>
    /// 基于GameObject的单例
    /// 以某一名称为key 维护单例管理列表
    /// </summary>
    public static class Singletons
    {
        /// <summary>
        /// One object per name, shared across types. Asking for another T under a name already in
        /// use returns null through `as`.
        /// </summary>
        private static Dictionary<string, BaseBehavior> m_singletons = new Dictionary<string, BaseBehavior>();

        /// <summary>
        /// 获取指定名称的单例
        /// </summary>
        /// <param name="name">实例名称</param>
        public static T Get<T>(string name) where T : BaseBehavior
        {
            BaseBehavior comp = null;
            m_singletons.TryGetValue(name, out comp);
            // The object is created on first request and named after its key; an entry whose object
            // was destroyed is replaced.
            if (comp == null)
            {
                GameObject go = new GameObject(name);
                comp = go.AddComponent<T>();
                m_singletons[name] = comp;
            }
            return comp as T;
        }

        /// <summary>
        /// 销毁并移除指定名称的单例
        /// </summary>
        /// <param name="name">实例名称</param>
        public static void Destroy(string name)
        {
            BaseBehavior comp = null;
            m_singletons.TryGetValue(name, out comp);
            if (comp != null)
            {
                m_singletons.Remove(name);
                // The entry is removed and the object destroyed at once, so a later Get with the
                // same name creates a new one.
                GameObject.DestroyImmediate(comp.gameObject);
            }
        }

        /// <summary>
        /// 清空单例容器
        /// </summary>
        public static void Clear()
        {
            // Keys are copied first because Destroy removes entries, and removing during
            // enumeration would throw.
            List<string> list = new List<string>();
            foreach (var key in m_singletons.Keys)
            {
                list.Add(key);
            }
            foreach (var item in list)
            {
                Destroy(item);
            }
        }
    }
}
