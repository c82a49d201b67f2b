// Stand-in for the Unity engine (UnityEngine.MonoBehaviour: life cycle messages found by name, coroutines), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only these eleven messages are ever looked up, so a method named after any other Unity
    /// message, such as FixedUpdate or OnGUI, is never called in this stub, unlike in Unity.
    /// </summary>
    internal enum Message
    {
        Awake,
        OnEnable,
        Start,
        Update,
        LateUpdate,
        OnDisable,
        OnDestroy,
        OnApplicationPause,
        OnApplicationQuit,
        OnTriggerEnter,
        OnTriggerExit
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

        internal bool awakeSent, enableSent, startSent;
        internal readonly List<Coroutine> ownCoroutines = new List<Coroutine>();

        static MethodInfo[] Messages(Type type)
        {
            MethodInfo[] found;
            if (!messageCache.TryGetValue(type, out found))
            {
                found = new MethodInfo[(int)Message.OnTriggerExit + 1];
                for (int i = 0; i < found.Length; i++)
                {
                    for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name == ((Message)i).ToString() && !m.IsAbstract && !m.ContainsGenericParameters
                                && m.GetParameters().Length == (i == (int)Message.OnApplicationPause || i >= (int)Message.OnTriggerEnter ? 1 : 0))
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

        internal void Send(Message message, params object[] args)
        {
            MethodInfo m = Messages(GetType())[(int)message];
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(this, args.Length == 0 ? null : args);
                // Any message method that returns an IEnumerator runs here as a coroutine, Update
                // and Awake included, whereas Unity refuses to run those two as coroutines.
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
            if (active && !awakeSent)
            {
                awakeSent = true;
                Send(Message.Awake);
                if (destroyed)
                {
                    return;
                }
                active = go.activeInHierarchy;
            }
            bool should = active && enabled;
            if (should && !enableSent)
            {
                enableSent = true;
                Send(Message.OnEnable);
            }
            else if (!should && enableSent)
            {
                enableSent = false;
                Send(Message.OnDisable);
            }
            if (!go.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }

        internal void Shutdown()
        {
            if (enableSent)
            {
                enableSent = false;
                Send(Message.OnDisable);
            }
            if (awakeSent)
            {
                Send(Message.OnDestroy);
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
                Debug.LogError("Coroutine couldn't be startSent because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            ownCoroutines.Add(c);
            EngineLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        /// <summary>
        /// This stub has only the Coroutine handle overload; Unity can also stop a coroutine by its
        /// IEnumerator or by its method name.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in ownCoroutines.ToArray())
            {
                c.Stop();
            }
        }
    }
}
