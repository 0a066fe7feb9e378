// Stand-in for Unity 5 coroutines and yield instructions: a coroutine runs to its first yield at
// once, then Engine resumes it on later frames (null: next frame; WaitForSeconds: when the game
// time has passed; WaitForEndOfFrame: at the frame's end; AsyncOperation, WWW or another
// coroutine: when that is done).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int m_DoneFrame = Time.frameCount + 1;
        public bool isDone { get { return Time.frameCount >= m_DoneFrame; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        /// <summary>True when what the coroutine waits on allows it to go on at this point of the frame.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (m_Wait is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= m_YieldFrame;
            if (endOfFrame || Time.frameCount <= m_YieldFrame) return false;
            if (m_Wait is WaitForSeconds) return Time.time >= m_WaitUntil;
            if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
            if (m_Wait is WWW) return ((WWW)m_Wait).isDone;
            if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
            return true;
        }

        internal void Step()
        {
            if (m_Done) return;
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                Stop();
                return;
            }
            m_Wait = m_Routine.Current;
            m_YieldFrame = Time.frameCount;
            if (m_Wait is WaitForEndOfFrame && !Engine.s_InFrame) m_YieldFrame++;
            if (m_Wait is IEnumerator) m_Wait = m_Owner.StartCoroutine((IEnumerator)m_Wait);
            if (m_Wait is WaitForSeconds) m_WaitUntil = Time.time + ((WaitForSeconds)m_Wait).m_Seconds;
        }
    }
}
