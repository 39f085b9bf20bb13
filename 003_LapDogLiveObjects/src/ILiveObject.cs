namespace LapDog.LiveObjects
{
    /// <summary>
    /// Encapsulates an object whch can track internal updates and update accordingly.
    /// </summary>
    public interface ILiveObject
    {
        /// <summary>
        /// Signaled when an update has occurred internally. Example: Timer triggered.
        /// </summary>
        event UpdateDelegate SignalUpdate;
    }
}
