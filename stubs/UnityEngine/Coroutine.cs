// Stand-in for Unity's coroutines and yield instructions: a coroutine runs its IEnumerator until the first
// yield at once, then the frame loop resumes it as the yielded value asks (next frame, seconds, end of frame,
// fixed update, a nested routine, another coroutine, a custom instruction or an async operation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal string MethodName;
        internal bool Done;
        internal Func<bool> Ready;
        internal EngineHost.Phase Phase;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Root = routine;
            Stack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            Owner.m_Coroutines.Remove(this);
        }

        // Runs until the next yield that waits; returns false once finished.
        internal void Step()
        {
            while (!Done)
            {
                var top = Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Done) return;
                if (!more)
                {
                    Stack.Pop();
                    if (Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                if (Wait(top.Current)) return;
            }
        }

        // Sets what the coroutine waits for; returns false when it goes on at once.
        bool Wait(object y)
        {
            Phase = EngineHost.Phase.Update;
            Ready = null;
            if (y == null) { var frame = Time.frameCount; Ready = () => Time.frameCount > frame; return true; }
            var seconds = y as WaitForSeconds;
            if (seconds != null) { var at = Time.time + seconds.NSeconds; Ready = () => Time.time >= at; return true; }
            if (y is WaitForEndOfFrame) { Phase = EngineHost.Phase.EndOfFrame; return true; }
            if (y is WaitForFixedUpdate) { Phase = EngineHost.Phase.Fixed; return true; }
            var nested = y as IEnumerator;
            if (nested != null) { Stack.Push(nested); return false; }
            var other = y as Coroutine;
            if (other != null) { if (other.Done) return false; Ready = () => other.Done; return true; }
            var custom = y as CustomYieldInstruction;
            if (custom != null) { Ready = () => !custom.keepWaiting; return true; }
            var op = y as AsyncOperation;
            if (op != null) { Ready = () => op.isDone; return true; }
            return WaitFrame();
        }

        bool WaitFrame()
        {
            var frame = Time.frameCount;
            Ready = () => Time.frameCount > frame;
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public float NSeconds;
        public WaitForSeconds(float seconds) { NSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        float m_Progress;
        /// <summary>
        /// Nothing here reads this flag. In Unity, setting it to false holds a scene load at
        /// progress 0.9, and isDone stays false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public virtual bool isDone { get { return m_IsDone; } }
        public virtual float progress { get { return m_IsDone ? 1f : m_Progress; } }
        public event Action<AsyncOperation> completed;

        internal void SetProgress(float p) { m_Progress = p; }
        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            var c = completed;
            if (c != null) c(this);
        }
    }
}
