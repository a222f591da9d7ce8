// Stand-in for Unity's yield instructions and the coroutine scheduler (null, WaitForSeconds, nested coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        object waitFor;
        int frameYielded;
        double resumeAt;

        internal bool Ready()
        {
            if (waitFor is WaitForSeconds) return Player.Due(resumeAt);
            if (waitFor is Coroutine c) return c.done;
            if (waitFor is AsyncOperation op) return op.done;
            // Any other yielded value waits one frame here, even ones Unity treats otherwise, such
            // as WaitForEndOfFrame or WaitForFixedUpdate.
            return Time.frameCount > frameYielded;
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            if (done) return;
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Player.Report(e); }
            if (!more || !owner) { done = true; return; }
            waitFor = routine.Current;
            frameYielded = Time.frameCount;
            if (waitFor is WaitForSeconds w) resumeAt = Time.now + w.seconds;
            else if (waitFor is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
        }
    }
}
