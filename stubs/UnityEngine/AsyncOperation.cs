// Stand-in for the Unity engine (UnityEngine.AsyncOperation: completes on the next frame), written from this project's callers.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Action onComplete;
        bool done;
        bool allow = true;
        bool started;

        internal void Begin()
        {
            EngineLoop.frameStart.Add(Tick);
        }

        void Tick()
        {
            started = true;
            if (allow)
            {
                Complete();
            }
        }

        internal void Complete()
        {
            EngineLoop.frameStart.Remove(Tick);
            if (done)
            {
                return;
            }
            done = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return done ? 1f : started ? 0.9f : 0f; }
        }

        /// <summary>
        /// Only a setter here, whereas Unity's allowSceneActivation can also be read.
        /// </summary>
        public bool allowSceneActivation
        {
            set { allow = value; }
        }
    }
}
