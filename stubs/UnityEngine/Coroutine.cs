// Stand-in for the Unity engine (UnityEngine.Coroutine and the yield instructions), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingFor;
        double resumeAt;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner.ownCoroutines.Remove(this);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return waitingFor is WaitForEndOfFrame; }
        }

        internal bool Ready
        {
            get
            {
                object w = waitingFor;
                if (w is WaitForEndOfFrame)
                {
                    return false;
                }
                if (w is WaitForSeconds)
                {
                    return Time.timeValue + 1e-6 >= resumeAt && Time.frameCount > yieldFrame;
                }
                if (w is Coroutine c)
                {
                    return c.done;
                }
                if (w is AsyncOperation op)
                {
                    return op.isDone;
                }
                return Time.frameCount > yieldFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool moved;
                try
                {
                    moved = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        foreach (Coroutine waiter in EngineLoop.coroutines.ToArray())
                        {
                            if (!waiter.done && ReferenceEquals(waiter.waitingFor, this))
                            {
                                waiter.Advance();
                            }
                        }
                        return;
                    }
                    continue;
                }
                object current = e.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    resumeAt = Time.timeValue + w.seconds;
                }
                return;
            }
        }
    }
}
