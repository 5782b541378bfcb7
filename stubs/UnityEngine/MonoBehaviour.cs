// Stands in for the Unity engine: MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, isOn;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.startCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.findMethod(GetType(), methodName, true);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            IEnumerator routine = EngineHost.call(this, m, value) as IEnumerator;
            return routine == null ? null : EngineHost.startCoroutine(this, routine, methodName);
        }

        // stops the coroutines started by that name
        public void StopCoroutine(string methodName) { EngineHost.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.methodName == methodName); }
        public void StopAllCoroutines() { EngineHost.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this)); }

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.PendingInvoke { owner = this, methodName = methodName, time = Time.time + time }); }
    }

    public class YieldInstruction { }

    // waits for game time (scaled by Time.timeScale)
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal int stepFrame, stepPhase;
        internal bool done;
        internal Coroutine waiter;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone is given here, while Unity's AsyncOperation also has progress, priority and
        /// allowSceneActivation.
        /// </summary>
        public bool isDone { get; internal set; }
    }
}
