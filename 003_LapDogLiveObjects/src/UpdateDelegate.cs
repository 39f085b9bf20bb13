namespace LapDog.LiveObjects
{
    /// <summary>
    /// Signal that the value has changed.
    /// </summary>
    /// <param name="message">
    /// Optional message.
    /// </param>
    public delegate void UpdateDelegate(object sender, string message);
}
