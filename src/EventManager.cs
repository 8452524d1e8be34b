/*
 * Keyed publish/subscribe built on reflection. Each Add overload splits a delegate into its target
 * and MethodInfo and stores them, with a parameter count, under a string key in one static
 * dictionary. Trigger packs its arguments into an object array and invokes, in registration order,
 * only the listeners whose stored count equals the array length. Remove matches on the same
 * target, method and count, and Clear drops every key, so listeners of different arities can share
 * one key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One registered listener. Trigger calls the stored method on Target through reflection, with a
/// null Target for static methods.
/// </summary>
public struct Events
{
    public MethodInfo info;
    public object Target;
    /// <summary>
    /// Set by whichever Add overload registered the listener, and compared against the argument
    /// count at trigger time.
    /// </summary>
    public int ParamCount;

    public void Trigger(params object[] objList)
    {
        // Reflection wraps any exception thrown by the listener in a TargetInvocationException.
        info.Invoke(Target, objList);
    }
}

/// <summary>
/// 事件管理系统
/// 1.避免直接依赖
/// 2.多对一之间的事件通知
/// 3.可以不需要关心事件的调用顺序
/// </summary>
public class EventManager
{
    //存储一系列注册事件的字典，一个事件对应一个函数列表
    private static Dictionary<string, List<Events>> FuncDict = new Dictionary<string, List<Events>>();

    //注册事件--参数类型
    public static void Add<T1>(string key, Action<T1> func)
    {
        // Only the count 1 is stored, not T1, so trigger-time matching is by argument count alone.
        Add(key, func.Target, func.Method, 1);
    }

    //注册事件--无参数
    public static void Add(string key, Action func)
    {
        Add(key, func.Target, func.Method, 0);
    }

    //注册事件--2个参数
    public static void Add<T1, T2>(string key, Action<T1, T2> func)
    {
        Add(key, func.Target, func.Method, 2);
    }

    //注册事件--3个参数
    public static void Add<T1, T2, T3>(string key, Action<T1, T2, T3> func)
    {
        Add(key, func.Target, func.Method, 3);
    }

    //注册事件--4个参数
    public static void Add<T1, T2, T3, T4>(string key, Action<T1, T2, T3, T4> func)
    {
        Add(key, func.Target, func.Method, 4);
    }

    /// <summary>
    /// 增加事件监听
    /// </summary>
    /// <param name="key">事件名</param>
    /// <param name="target">事件所属对象</param>
    /// <param name="method">事件所属对象的方法</param>
    /// <param name="paramNum">参数量</param>
    private static void Add(string key, object target, MethodInfo method, int paramNum)
    {
        List<Events> list = null;
        // The first listener for a key creates its list. Duplicates are not checked, so adding the
        // same delegate twice makes it run twice per trigger.
        if (!FuncDict.TryGetValue(key, out list))
        {
            list = new List<Events>();
            FuncDict[key] = list;
        }

        Events events = new Events();
        events.info = method;
        events.Target = target;
        events.ParamCount = paramNum;
        FuncDict[key].Add(events);
    }


    //移除事件--参数类型
    public static void Remove<T1>(string key, Action<T1> func)
    {
        Remove(key, func.Target, func.Method, 1);
    }

    //移除事件--无参数
    public static void Remove(string key, Action func)
    {
        Remove(key, func.Target, func.Method, 0);
    }

    //移除事件--2个参数
    public static void Remove<T1, T2>(string key, Action<T1, T2> func)
    {
        Remove(key, func.Target, func.Method, 2);
    }

    //移除事件--3个参数
    public static void Remove<T1, T2, T3>(string key, Action<T1, T2, T3> func)
    {
        Remove(key, func.Target, func.Method, 3);
    }

    //移除事件--4个参数
    public static void Remove<T1, T2, T3, T4>(string key, Action<T1, T2, T3, T4> func)
    {
        Remove(key, func.Target, func.Method, 4);
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="key">事件名</param>
    /// <param name="target">事件所属对象</param>
    /// <param name="method">事件所属对象的方法</param>
    /// <param name="paramNum">参数量</param>
    private static void Remove(string key, object target, MethodInfo method, int paramNum)
    {
        List<Events> list = null;
        // Matches are collected first and removed after the loop, because removing from a List
        // while foreach enumerates it throws.
        List<Events> removeList = new List<Events>();
        if (FuncDict.TryGetValue(key, out list))
        {
            foreach (var funcInfo in list)
            {
                // Target is compared by reference, so removal needs the same object that was
                // registered. Every matching entry, duplicates included, is removed.
                if (funcInfo.Target == target && funcInfo.info == method && paramNum == funcInfo.ParamCount)
                {
                    removeList.Add(funcInfo);
                }
            }
            if (removeList.Count > 0)
            {
                foreach (var removeItem in removeList)
                {
                    list.Remove(removeItem);
                }
                removeList.Clear();
            }
        }
    }

    //清除所有事件
    public static void Clear()
    {
        FuncDict.Clear();
    }

    //触发事件
    public static void Trigger(string key)
    {
        // The zero-argument form reaches only listeners registered with a plain Action.
        Trigger(key, new object[] { });
    }

    //触发事件
    public static void Trigger<T1>(string key, T1 t1)
    {
        object[] objList = new object[] { t1 };
        Trigger(key, objList);
    }

    //触发事件
    public static void Trigger<T1, T2>(string key, T1 t1, T2 t2)
    {
        object[] objList = new object[] { t1, t2 };
        Trigger(key, objList);
    }

    //触发事件
    public static void Trigger<T1, T2, T3>(string key, T1 t1, T2 t2, T3 t3)
    {
        object[] objList = new object[] { t1, t2, t3 };
        Trigger(key, objList);
    }

    //触发事件
    public static void Trigger<T1, T2, T3, T4>(string key, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        object[] objList = new object[] { t1, t2, t3, t4 };
        Trigger(key, objList);
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="key">事件名</param>
    /// <param name="objlist">参数列表</param>
    private static void Trigger(string key, params object[] objlist)
    {
        List<Events> ls = null;
        // An unknown key is a no-op.
        if (FuncDict.TryGetValue(key, out ls))
        {
            int len = objlist.Length;
            // Listeners must not add or remove on this key while it is being triggered, since the
            // foreach enumerates the live list.
            foreach (var func in ls)
            {
                // Example: Trigger<int>(k, 5) builds a one-element array and skips listeners
                // registered under k with Action or Action<T1,T2>.
                if (func.ParamCount == len)
                {
                    func.Trigger(objlist);
                }
            }
        }
    }
}
