// Stand-in for the Unity engine (UnityEngine.MonoBehaviour: life cycle messages found by name, coroutines), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnDisable = 5, OnDestroy = 6,
            OnApplicationPause = 7, OnApplicationQuit = 8;
        static readonly string[] messageNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy",
            "OnApplicationPause", "OnApplicationQuit" };
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

        internal bool awoken, isOn, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        static MethodInfo[] Messages(Type type)
        {
            MethodInfo[] found;
            if (!messageCache.TryGetValue(type, out found))
            {
                found = new MethodInfo[messageNames.Length];
                for (int i = 0; i < messageNames.Length; i++)
                {
                    for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name == messageNames[i] && !m.IsAbstract && !m.ContainsGenericParameters
                                && m.GetParameters().Length == (i == OnApplicationPause ? 1 : 0))
                            {
                                found[i] = m;
                                break;
                            }
                        }
                    }
                }
                messageCache[type] = found;
            }
            return found;
        }

        internal void Send(int message, params object[] args)
        {
            MethodInfo m = Messages(GetType())[message];
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(this, args.Length == 0 ? null : args);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal override void Refresh()
        {
            if (destroyed || go == null)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Send(Awake);
                if (destroyed)
                {
                    return;
                }
                active = go.activeInHierarchy;
            }
            bool should = active && enabled;
            if (should && !isOn)
            {
                isOn = true;
                Send(OnEnable);
            }
            else if (!should && isOn)
            {
                isOn = false;
                Send(OnDisable);
            }
            if (!go.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }

        internal void Shutdown()
        {
            if (isOn)
            {
                isOn = false;
                Send(OnDisable);
            }
            if (awoken)
            {
                Send(OnDestroy);
            }
            StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Stop();
            }
        }
    }
}
