// Stand-in for NGUI's EventDelegate: a serialized target + method name (so a cloned object's delegates point at the
// clone), called through a cached delegate or by finding the method by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    [NonSerialized] Callback mCachedCallback;

    public EventDelegate(Callback call)
    {
        mTarget = call.Target as MonoBehaviour;
        mMethodName = call.Method.Name;
        mCachedCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>
    /// Calls the cached callback, or the named method (public or private, no parameters) on the target.
    /// </summary>
    public bool Execute()
    {
        if (mCachedCallback != null && (ReferenceEquals(mTarget, null) || ReferenceEquals(mCachedCallback.Target, mTarget)))
        {
            mCachedCallback();
            return true;
        }
        mCachedCallback = null;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
            return false;
        for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(mMethodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (method != null)
            {
                // DoNotWrapExceptions: a handler's exception reaches the engine's log as it was thrown.
                method.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
        }
        return false;
    }

    bool Matches(Callback call)
    {
        if (mCachedCallback != null && mCachedCallback == call)
            return true;
        return !ReferenceEquals(mTarget, null) && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }

    /// <summary>
    /// Runs every delegate of the list; the list may change while it runs (a delegate may remove itself).
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                    break;
                if (list[i] != del)
                    continue;
            }
            ++i;
        }
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del.Matches(callback))
                return;
        }
        list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
