namespace TORVITRO.Core
{
    /// <summary>
    /// One state of a StateMachine: Enter runs when the machine changes to it, Execute on each pulse.
    /// </summary>
    public class State
    {
        public virtual void Enter(StateMachine pStateMachine)
        {
        }

        public virtual void Execute(StateMachine pStateMachine, float pDelta)
        {
        }
    }
}
