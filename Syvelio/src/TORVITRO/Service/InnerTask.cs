using System.Collections;
using GG.ServiceFramework;
using UnityEngine;

namespace TORVITRO.Service
{
    /// <summary>
    /// A wait inside a GeoQuery routine: a number of seconds, a nested IEnumerator (stepped once per
    /// update; its last yielded value becomes the handle) or a Task (its Result becomes the handle).
    /// </summary>
    public class InnerTask
    {
        float endTime = 0.0f;
        IEnumerator routine = null;
        Task task = null;
        object last = null;
        bool aborted = false;

        public InnerTask(float seconds)
        {
            endTime = Time.time + seconds;
        }

        public InnerTask(IEnumerator e)
        {
            routine = e;
        }

        public InnerTask(Task t)
        {
            task = t.Start();
        }

        public InnerTaskResult Update()
        {
            if (aborted)
                return new InnerTaskResult(RoutineState.Aborted, null);
            if (routine != null)
            {
                if (routine.MoveNext())
                {
                    last = routine.Current;
                    return new InnerTaskResult(RoutineState.Running, null);
                }
                return new InnerTaskResult(RoutineState.Success, last);
            }
            if (task != null)
            {
                if (!task.IsCompleted)
                    return new InnerTaskResult(RoutineState.Running, null);
                return new InnerTaskResult(RoutineState.Success, task.Result);
            }
            if (Time.time < endTime)
                return new InnerTaskResult(RoutineState.Running, null);
            return new InnerTaskResult(RoutineState.Success, null);
        }

        public void Terminate()
        {
            aborted = true;
        }
    }
}
