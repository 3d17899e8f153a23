namespace TORVITRO.Service
{
    /// <summary>
    /// State of an InnerTask after an update.
    /// </summary>
    public enum RoutineState
    {
        Running,
        Success,
        Failure,
        Aborted,
    }
}
