namespace TORVITRO.Core
{
    /// <summary>
    /// Runs one State at a time over a model object; Pulse executes the current state, which may change
    /// to the next one from inside its Execute.
    /// </summary>
    public class StateMachine : DisposableBase
    {
        private object mModel = null;
        private State mState = null;

        public StateMachine(object pModel)
            : base()
        {
            this.mModel = pModel;
        }

        public object Model
        {
            get { return this.mModel; }
        }

        public void ChangeState(State pState)
        {
            this.mState = pState;
            this.mState.Enter(this);
        }

        public void Pulse(float pDelta)
        {
            if (this.mState != null)
            {
                this.mState.Execute(this, pDelta);
            }
        }

        public override void Dispose()
        {
            this.mState = null;
            this.mModel = null;

            base.Dispose();
        }
    }
}
