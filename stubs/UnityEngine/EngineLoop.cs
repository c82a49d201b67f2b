// Stand-in for the Unity engine (the player loop: what the Unity player does every frame), written for this project's host and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame here lasts exactly this long, whereas Unity's frame time follows the real
        /// frame rate.
        /// </summary>
        public static float FrameTime = 1f / 30f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Action> frameStart = new List<Action>();

        public static void Step()
        {
            Time.Advance(FrameTime);
            foreach (Action a in frameStart.ToArray())
            {
                a();
            }
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (!b.startSent && b.enableSent && !b.destroyed)
                {
                    b.startSent = true;
                    b.Send(Message.Start);
                }
            }
            // Physics steps exactly once per frame here, whereas Unity steps it on a fixed
            // timestep, which can mean zero or several times in one frame.
            Physics.Simulate();
            foreach (MonoBehaviour b in live)
            {
                if (b.startSent && b.enableSent && !b.destroyed)
                {
                    b.Send(Message.Update);
                }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour b in live)
            {
                if (b.startSent && b.enableSent && !b.destroyed)
                {
                    b.Send(Message.LateUpdate);
                }
            }
            RunCoroutines(true);
            DestroyPending();
        }

        public static void Run(float seconds)
        {
            double end = Time.unscaledTimeValue + seconds - FrameTime * 0.001;
            while (Time.unscaledTimeValue < end)
            {
                Step();
            }
        }

        public static void Pause(bool paused)
        {
            Broadcast(Message.OnApplicationPause, paused);
        }

        internal static void Broadcast(Message message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.awakeSent)
                {
                    b.Send(message, args);
                }
            }
        }

        public static void Reset()
        {
            foreach (Transform root in roots.ToArray())
            {
                root.go.DestroyNow();
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            frameStart.Clear();
            Physics.Clear();
            GameObject.ClearPlaceholders();
            AssetBundle.UnloadAllAssetBundles(true);
            Input.Clear();
            Time.Reset();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (endOfFrame ? c.WaitsForEndOfFrame : c.Ready))
                {
                    c.Advance();
                }
            }
        }

        static void DestroyPending()
        {
            Object[] pending = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in pending)
            {
                if (!o.destroyed)
                {
                    o.DestroyNow();
                }
            }
        }
    }
}
