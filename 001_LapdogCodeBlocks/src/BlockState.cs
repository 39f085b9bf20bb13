namespace Lapdog.CodeBlocks
{
    /// <summary>
    /// Declares the state of a CodeBlock
    /// </summary>
    public enum BlockState
    {
        /// <summary>
        /// CodeBlock itself only assigns Pending, Queued, Executing and Finished.
        /// </summary>
        Detached,
        Attached,
        Pending,
        Queued,
        Executing,
        Finished
    }
}
