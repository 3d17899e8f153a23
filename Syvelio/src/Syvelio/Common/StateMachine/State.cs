/*
 * Base class for states driven by a StateMachine. Enter binds the owning machine and data and then
 * runs the OnEnter hook, and Exit unbinds the machine before OnExit. Subclasses override the hooks
 * and Update.
 */
using UnityEngine;

namespace Syvelio.Common.StateMachine
{
    /// <summary>
    /// 状态机状态基类
    /// </summary>
    public class State
    {
        /// <summary>
        /// 所属状态机
        /// </summary>
        public StateMachine Controller
        {
            get;
            private set;
        }

        /// <summary>
        /// 数据
        /// </summary>
        public object Data
        {
            get;
            set;
        }

        public void Enter(StateMachine stateMachine, object data = null)
        {
            Controller = stateMachine;
            Data = data;
            Debug.LogFormat("State.Enter {0}", ToString());
            // Controller and Data are set before OnEnter, so overrides can read them.
            OnEnter();
        }

        public void Exit()
        {
            // Cleared before OnExit runs, so OnExit overrides see a null Controller.
            Controller = null;
            OnExit();
        }

        public virtual void Update(float delta)
        {
        }

        /// <summary>
        /// 重载该方法
        /// </summary>
        protected virtual void OnEnter()
        {
        }

        /// <summary>
        /// 重载该方法
        /// </summary>
        protected virtual void OnExit()
        {
        }
    }
}
