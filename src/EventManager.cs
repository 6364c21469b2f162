/*
 * Central event bus: listeners register a callback taking zero to three arguments under an
 * EventKey, and TriggerEvent calls every callback stored for that key. Each key keeps one combined
 * delegate whose exact type is fixed by its first listener. Adding or removing with a different
 * signature is logged and ignored. The Check methods validate the call first, and for adds they
 * create the entry, before the Add and Del methods combine or subtract delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoSingleton<EventManager> {
    public delegate void CallBack();
    public delegate void CallBack<T>(T arg0);
    public delegate void CallBack<T, U>(T arg0, U arg1);
    public delegate void CallBack<T, U, V>(T arg0, U arg1, V arg2);

    /// <summary>
    /// One combined delegate per key; a key with no listeners has no entry, or briefly a null
    /// placeholder while a first listener is being added.
    /// </summary>
    readonly Dictionary<EventKey, Delegate> eventDic = new Dictionary<EventKey, Delegate>();

    /// <summary>
    /// 用于添加事件监听
    /// </summary>
    /// <param name="key"></param>
    /// <param name="callBack"></param>
    public void AddEvent(EventKey key, CallBack callBack) {
        //判断字典中是否包含此EventKey出
        if (CheckAddDelegate(key, callBack)) {
            // CheckAddDelegate has already put a null entry in place for a new key, so null +
            // callBack yields callBack alone; adding the same callback twice makes it run twice
            // per trigger.
            eventDic[key] = (CallBack)eventDic[key] + callBack;
        }
    }
    public void AddEvent<T>(EventKey key, CallBack<T> callBack) {
        if (CheckAddDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T>)eventDic[key] + callBack;
        }
    }
    public void AddEvent<T, U>(EventKey key, CallBack<T, U> callBack) {
        if (CheckAddDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T, U>)eventDic[key] + callBack;
        }
    }
    public void AddEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack) {
        if (CheckAddDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T, U, V>)eventDic[key] + callBack;
        }
    }

    /// <summary>
    /// 用于移除事件监听
    /// </summary>
    /// <param name="key"></param>
    /// <param name="callBack"></param>
    public void DelEvent(EventKey key, CallBack callBack) {
        // Delegate subtraction removes the last matching registration; removing a callback that
        // was never added leaves the delegate unchanged.
        if (CheckDelDelegate(key, callBack)) {
            // Removing the last listener removes the key, so a later trigger does nothing.
            eventDic[key] = (CallBack)eventDic[key] - callBack;
            if (eventDic[key] == null) eventDic.Remove(key);
        }
    }
    public void DelEvent<T>(EventKey key, CallBack<T> callBack) {
        if (CheckDelDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T>)eventDic[key] - callBack;
            if (eventDic[key] == null) eventDic.Remove(key);
        }
    }
    public void DelEvent<T, U>(EventKey key, CallBack<T, U> callBack) {
        if (CheckDelDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T, U>)eventDic[key] - callBack;
            if (eventDic[key] == null) eventDic.Remove(key);
        }
    }
    public void DelEvent<T, U, V>(EventKey key, CallBack<T, U, V> callBack) {
        if (CheckDelDelegate(key, callBack)) {
            eventDic[key] = (CallBack<T, U, V>)eventDic[key] - callBack;
            if (eventDic[key] == null) eventDic.Remove(key);
        }
    }

    /// <summary>
    /// 判断是否可以绑定事件监听
    /// </summary>
    /// <param name="key"></param>
    /// <param name="callBack"></param>
    /// <returns></returns>
    bool CheckAddDelegate(EventKey key, Delegate callBack) {
        //是否已经包含当前事件类型
        if (!eventDic.ContainsKey(key)) {
            // Placeholder so that the caller's cast and + work on a fresh key.
            eventDic.Add(key, null);
        }
        Delegate d = eventDic[key];
        // Types must match exactly: a CallBack<int> added to a key holding CallBack<float> is
        // logged and rejected, and the existing listeners stay untouched.
        if (d != null && d.GetType() != callBack.GetType()) {
            Debug.LogError("callBack type is error: type must" + d.GetType());
            return false;
        }
        return true;
    }
    bool CheckDelDelegate(EventKey key, Delegate callBack) {
        // Removing from a key that was never registered only logs.
        if (!eventDic.ContainsKey(key)) {
            Debug.LogError("not find this type:" + key);
            return false;
        }
        Delegate d = eventDic[key];
        if (d == null) {
            Debug.LogError("this event list is null:" + key);
            return false;
        }
        else if (d.GetType() != callBack.GetType()) {
            Debug.LogError("callBack type is error: type must" + d.GetType());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 派发无参数事件
    /// </summary>
    /// <param name="key"></param>
    public void TriggerEvent(EventKey key) {
        Delegate d;
        // A key with no listeners is skipped silently. A key whose listeners take other arguments
        // fails the as-cast and is logged, e.g. TriggerEvent<int> on a key registered with
        // CallBack<string>.
        if (eventDic.TryGetValue(key, out d)) {
            CallBack callBack = d as CallBack;
            if (callBack != null) {
                // Listeners run synchronously in the order they were added; an exception in one
                // stops the rest.
                callBack();
            }
            else {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }

    public void TriggerEvent<T>(EventKey key, T arg0) {
        Delegate d;
        if (eventDic.TryGetValue(key, out d)) {
            CallBack<T> callBack = d as CallBack<T>;
            if (callBack != null) {
                callBack(arg0);
            }
            else {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }

    public void TriggerEvent<T, U>(EventKey key, T arg0, U arg1) {
        Delegate d;
        if (eventDic.TryGetValue(key, out d)) {
            CallBack<T, U> callBack = d as CallBack<T, U>;
            if (callBack != null) {
                callBack(arg0, arg1);
            }
            else {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }
    public void TriggerEvent<T, U, V>(EventKey key, T arg0, U arg1, V arg2) {
        Delegate d;
        if (eventDic.TryGetValue(key, out d)) {
            CallBack<T, U, V> callBack = d as CallBack<T, U, V>;
            if (callBack != null) {
                callBack(arg0, arg1, arg2);
            }
            else {
                Debug.LogError("this event list is null:" + key);
            }
        }
    }
}
