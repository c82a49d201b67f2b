/*
 * A shared event hub, created on first use. It maps event names to callbacks taking the event name
 * and a payload. Listeners are added and removed by name. DispatchEvent calls the listeners
 * registered under a name in the order they were added.
 */
using System;
using System.Collections.Generic;

public class EventMgr
{
    private static EventMgr _Instance;
    public static EventMgr Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new EventMgr();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// A name's list stays in the map even after every callback is removed from it.
    /// </summary>
    private Dictionary<string, List<Action<string, object>>> listeners = new Dictionary<string, List<Action<string, object>>>();

    public void AddListener(string evt, Action<string, object> call)
    {
        List<Action<string, object>> list;
        if (!listeners.TryGetValue(evt, out list))
        {
            list = new List<Action<string, object>>();
            listeners[evt] = list;
        }
        // Duplicates are kept: a callback added twice runs twice per dispatch.
        list.Add(call);
    }

    public void RemoveListener(string evt, Action<string, object> call)
    {
        List<Action<string, object>> list;
        if (listeners.TryGetValue(evt, out list))
        {
            // List.Remove drops only the first equal delegate. Delegates are equal when their
            // method and target match, so passing the same instance method again works. An unknown
            // name is ignored.
            list.Remove(call);
        }
    }

    public void DispatchEvent(string evt, object obj = null)
    {
        List<Action<string, object>> list;
        if (!listeners.TryGetValue(evt, out list))
        {
            return;
        }
        //监听者在派发中移除自己或别人时，按派发开始时的名单走，已移除的不再调用
        Action<string, object>[] calls = list.ToArray();
        for (int i = 0; i < calls.Length; i++)
        {
            // When a callback was registered twice and one copy is removed mid-dispatch, Contains
            // is still true, so both snapshot copies still run.
            if (list.Contains(calls[i]))
            {
                calls[i](evt, obj);
            }
        }
    }
}
