namespace Lapdog.CodeBlocks
{
    /// <summary>
    /// A generalized delegate that is used internally in an operational Code Block
    /// </summary>
    /// <param name="input">A general input object.</param>
    /// <param name="args">Any additional arguments.</param>
    /// <returns>A general output object.</returns>
    public delegate object BlockDelegate(object input, params object[] args);

    /// <summary>
    /// Represents a method that can execute within a <see cref="CodeBlock"/>.
    /// </summary>
    public delegate void BasicBlock();

    /// <summary>
    /// Represents a method that can execute within a <see cref="CodeBlock"/>.
    /// </summary>
    public delegate object AccessorBlock();

    /// <summary>
    /// Represents a method that can execute within a <see cref="CodeBlock"/>.
    /// </summary>
    /// <param name="input">A general input.</param>
    public delegate void ProcedureBlock(object input);

    /// <summary>
    /// Represents a method that can execute within a <see cref="CodeBlock"/>.
    /// </summary>
    /// <param name="input">The input to this delegate.</param>
    /// <returns>Any output from this delegate, if not <code>null</code></returns>
    public delegate object FunctionBlock(object input);
}
