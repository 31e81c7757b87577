// Stand-in for Unity's coroutines: a coroutine runs to its first yield at once, then on later
// frames after Update. It may yield null or any value (one frame), WaitForSeconds (scaled time),
// WaitForSecondsRealtime (unscaled time) or an async request (done on the next frame).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        private readonly int m_Frame = Time.frameCount;
        public bool isDone { get { return Time.frameCount > m_Frame; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static List<Coroutine> s_Running = new List<Coroutine>();

        private MonoBehaviour m_Owner;
        private IEnumerator m_Routine;
        private double m_ResumeAt;
        private int m_Frame;
        internal bool m_Done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine };
            c.Step();
            if (!c.m_Done) s_Running.Add(c);
            return c;
        }

        private void Step()
        {
            m_Frame = Time.frameCount;
            bool more = false;
            Host.Safely(() => more = m_Routine.MoveNext());
            if (!more)
            {
                m_Done = true;
                return;
            }
            if (m_Routine.Current is WaitForSeconds wait) m_ResumeAt = Time.s_Time + wait.m_Seconds - 1e-6;
            else if (m_Routine.Current is WaitForSecondsRealtime realtime) m_ResumeAt = Time.s_UnscaledTime + realtime.m_Seconds - 1e-6;
        }

        private bool Ready()
        {
            switch (m_Routine.Current)
            {
                case WaitForSeconds _: return Time.s_Time >= m_ResumeAt;
                case WaitForSecondsRealtime _: return Time.s_UnscaledTime >= m_ResumeAt;
                case AsyncOperation request: return request.isDone;
                default: return true;
            }
        }

        /// <summary>Resumes, once a frame, each coroutine whose owner is alive and active and whose wait is over.</summary>
        internal static void RunFrame()
        {
            foreach (var c in s_Running.ToArray())
            {
                if (c.m_Owner == null) c.m_Done = true;
                if (c.m_Done || c.m_Frame == Time.frameCount || !c.m_Owner.gameObject.activeInHierarchy || !c.Ready()) continue;
                c.Step();
            }
            s_Running.RemoveAll(c => c.m_Done);
        }
    }
}
