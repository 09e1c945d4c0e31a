// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// A coroutine runs to its first yield at once; EngineHost.Frame resumes it when what it waits on is done.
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

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int pass, frameSet;
        internal Coroutine waiter;
        enum Kind { Frame, Fixed, Scaled, Real, Routine, Web }
        Kind kind;
        double until;
        object waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { EngineHost.Report(e); more = false; }
            if (done) return;
            if (!more)
            {
                done = true;
                var w = waiter;
                waiter = null;
                if (w != null && !w.done) w.Step();
                return;
            }
            pass = EngineHost.pass;
            frameSet = EngineHost.frame;
            kind = Kind.Frame;
            waitOn = routine.Current;
            if (waitOn is IEnumerator e2 && !(waitOn is WWW)) waitOn = owner.StartCoroutine(e2);
            switch (waitOn)
            {
                case Coroutine c when !c.done: kind = Kind.Routine; c.waiter = this; break;
                case WaitForFixedUpdate _: kind = Kind.Fixed; break;
                case WaitForSeconds s: kind = Kind.Scaled; until = Time.now + s.seconds; break;
                case WaitForSecondsRealtime r: kind = Kind.Real; until = Time.real + r.seconds; break;
                case WWW _: kind = Kind.Web; break;
            }
        }

        internal bool Ready(bool fixedStep)
        {
            if (kind == Kind.Fixed) return fixedStep;
            if (fixedStep || frameSet >= EngineHost.frame) return false;
            switch (kind)
            {
                case Kind.Routine: return ((Coroutine)waitOn).done;
                case Kind.Scaled: return Time.now >= until - 1e-5;
                case Kind.Real: return Time.real >= until - 1e-5;
                case Kind.Web: return ((WWW)waitOn).isDone;
                default: return true;
            }
        }
    }
}
