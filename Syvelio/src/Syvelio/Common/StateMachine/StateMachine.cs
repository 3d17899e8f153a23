/*
 * A state machine that is itself a State, so machines can nest as states of other machines. It
 * holds one current state, swaps it in ChangeState by exiting the old one before entering the new
 * one, and forwards Update to that state.
 */
using UnityEngine;

namespace Syvelio.Common.StateMachine
{
    /// <summary>
    /// 状态机
    /// </summary>
    public class StateMachine : State
    {
        /// <summary>
        /// 当前状态
        /// </summary>
        public State CurrentState
        {
            get;
            private set;
        }

        /// <summary>
        /// 切换到指定状态
        /// </summary>
        public void ChangeState(State state, object data = null)
        {
            // Passing the current state again still exits and re-enters it.
            if (CurrentState != null)
            {
                CurrentState.Exit();
            }
            CurrentState = state;
            // Passing null leaves the machine with no current state, and Update then does nothing.
            if (CurrentState != null)
            {
                CurrentState.Enter(this, data);
            }
        }

        /// <summary>
        /// 切换到指定状态
        /// </summary>
        public void ChangeState<T>(object data = null) where T : State
        {
            // The state instance comes from the ObjectPool's GetUnique rather than from new.
            var state = TSingleton<ObjectPool>.Instance.GetUnique<T>();
            this.ChangeState(state, data);
        }

        /// <summary>
        /// When this machine is exited as a state, its current state is exited too.
        /// </summary>
        protected override void OnExit()
        {
            if (CurrentState != null)
            {
                CurrentState.Exit();
            }
            CurrentState = null;
        }

        public override void Update(float delta)
        {
            if (CurrentState != null)
            {
                CurrentState.Update(delta);
            }
        }
    }
}
