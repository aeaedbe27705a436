// Stands in for the engine's coroutine types: YieldInstruction, Coroutine and WaitForSeconds. A coroutine
// is an IEnumerator stepped once per frame by UnityEngine.Internal.PlayerLoop; what it yields says when
// it goes on (null: next frame; WaitForSeconds; a WWW or AsyncOperation when done; another Coroutine when
// finished; a nested IEnumerator runs in place).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_waitFor;
        float m_resumeTime;
        int m_lastFrame = -1;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        // Whether the frame loop should step it now.
        internal bool Ready
        {
            get
            {
                if (m_done || m_lastFrame == Time.frameCount)
                {
                    return false;
                }
                switch (m_waitFor)
                {
                    case WaitForSeconds _:
                        return Time.time >= m_resumeTime;
                    case WWW www:
                        return www.isDone;
                    case AsyncOperation op:
                        return op.isDone;
                    case Coroutine other:
                        return other.m_done;
                    default:
                        return true;
                }
            }
        }

        internal void Run()
        {
            m_lastFrame = Time.frameCount;
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    break;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                    {
                        m_done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_waitFor = current;
                if (current is WaitForSeconds wait)
                {
                    m_resumeTime = Time.time + wait.m_seconds;
                }
                return;
            }
            m_owner.m_coroutines.Remove(this);
        }
    }
}
