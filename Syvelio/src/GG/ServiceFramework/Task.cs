using System;
using System.Collections.Generic;

namespace GG.ServiceFramework
{
    /// <summary>
    /// A piece of work that finishes later with a Result. A started task is pulsed once a frame by the
    /// ServiceCenter until it completes; a plain Task has no work and completes with null on its first
    /// pulse. Continue chains work on the result: when the continuation returns a Task, the task from
    /// Continue completes with that task's Result.
    /// </summary>
    public class Task
    {
        // Started tasks that have not completed yet.
        private static List<Task> sPending = new List<Task>();

        private bool mStarted = false;
        private bool mCompleted = false;
        private object mResult = null;
        private List<Action> mContinuations = new List<Action>();

        public Task()
        {
        }

        public object Result
        {
            get { return this.mResult; }
        }

        internal bool IsCompleted
        {
            get { return this.mCompleted; }
        }

        public Task Start()
        {
            if (!this.mStarted && !this.mCompleted)
            {
                this.mStarted = true;
                sPending.Add(this);
            }
            return this;
        }

        /// <summary>
        /// Runs pContinuation with this task once it has completed (at once if it already has); a task
        /// nobody started is started here.
        /// </summary>
        public Task Continue(Func<Task, object> pContinuation)
        {
            Task tNext = new Task();
            // Completed by this task, never pulsed itself.
            tNext.mStarted = true;

            Action tRun = () =>
            {
                object tValue = pContinuation(this);
                Task tInner = tValue as Task;
                if (tInner == null)
                {
                    tNext.Complete(tValue);
                }
                else
                {
                    tInner.Start()._WhenCompleted(() => tNext.Complete(tInner.Result));
                }
            };

            this._WhenCompleted(tRun);
            this.Start();
            return tNext;
        }

        /// <summary>
        /// Called once a frame while the task is pending; a task with work overrides it and calls
        /// Complete when the work is done.
        /// </summary>
        protected virtual void OnPulse()
        {
            this.Complete(null);
        }

        protected void Complete(object pResult)
        {
            if (this.mCompleted)
            {
                return;
            }
            this.mCompleted = true;
            this.mResult = pResult;
            sPending.Remove(this);

            List<Action> tContinuations = this.mContinuations;
            this.mContinuations = new List<Action>();
            for (int i = 0; i < tContinuations.Count; ++i)
            {
                tContinuations[i]();
            }
        }

        /// <summary>
        /// Pulses every pending task once; the ServiceCenter calls this every frame.
        /// </summary>
        internal static void PulseAll()
        {
            Task[] tTasks = sPending.ToArray();
            for (int i = 0; i < tTasks.Length; ++i)
            {
                if (!tTasks[i].mCompleted)
                {
                    tTasks[i].OnPulse();
                }
            }
        }

        /// <summary>
        /// Forgets every pending task; the ServiceCenter that pulses them is going away.
        /// </summary>
        internal static void DropAll()
        {
            sPending.Clear();
        }

        private void _WhenCompleted(Action pAction)
        {
            if (this.mCompleted)
            {
                pAction();
            }
            else
            {
                this.mContinuations.Add(pAction);
            }
        }
    }
}
