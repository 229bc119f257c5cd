// Stand-in for the Unity engine (headless): MonoBehaviour (a concrete, addable script host) with
// coroutines, and the yield instructions the scheduler in EngineLoop understands.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken, m_bStarted;
        internal List<Routine> m_lstRoutines = new List<Routine>();

        internal void ResetState()
        {
            m_bAwoken = m_bStarted = false;
            m_lstRoutines = new List<Routine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_bDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var r = new Routine { m_owner = this, m_root = routine, m_handle = new Coroutine() };
            r.m_stack.Push(routine);
            m_lstRoutines.Add(r);
            EngineLoop.s_lstRoutines.Add(r);
            EngineLoop.Step(r);
            return r.m_handle;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Routine r in m_lstRoutines.ToArray()) if (r.m_root == routine) r.Finish();
        }

        public void StopAllCoroutines()
        {
            foreach (Routine r in m_lstRoutines.ToArray()) r.Finish();
        }
    }

    internal sealed class Routine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal Coroutine m_handle;
        internal object m_wait;
        internal float m_fResumeAt;
        internal int m_iFrame;

        internal void Finish()
        {
            m_handle.m_bDone = true;
            m_owner.m_lstRoutines.Remove(this);
            EngineLoop.s_lstRoutines.Remove(this);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_bDone;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true in this stub, whereas Unity's isDone stays false until the operation has
        /// finished.
        /// </summary>
        public bool isDone { get { return true; } }
    }
}
