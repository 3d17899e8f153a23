namespace TORVITRO.Service
{
    /// <summary>
    /// What an InnerTask update returns: its state and, once finished, a handle (a follow-up
    /// KeyValuePair of name and IEnumerator or Task to wait on next, or any other value).
    /// </summary>
    public struct InnerTaskResult
    {
        public RoutineState state;
        public object handle;

        public InnerTaskResult(RoutineState pState, object pHandle)
        {
            state = pState;
            handle = pHandle;
        }
    }
}
