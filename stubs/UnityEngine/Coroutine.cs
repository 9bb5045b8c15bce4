// Stand-in for UnityEngine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds (scaled
// time) and WaitForEndOfFrame, resumed by the stand-in's player loop.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        private object waitFor;
        private int frame;
        private double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.routine = routine;
            this.name = name;
        }

        internal void Wait(object current)
        {
            waitFor = current;
            frame = Time.frameCount;
            WaitForSeconds seconds = current as WaitForSeconds;
            if (seconds != null) resumeAt = Time.scaled + seconds.seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitFor is WaitForSeconds) return Time.scaled + 1e-6 >= resumeAt;
            WWW www = waitFor as WWW;
            if (www != null) return www.isDone;
            Coroutine other = waitFor as Coroutine;
            if (other != null) return other.done;
            return frame < Time.frameCount;
        }
    }
}
