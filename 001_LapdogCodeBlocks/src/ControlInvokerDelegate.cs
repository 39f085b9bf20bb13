/*
 * Gives CodeBlock's ControlInvoker a concrete type for the UI host's BeginInvoke.
 */
namespace Lapdog.CodeBlocks
{
    internal delegate void ControlInvokerDelegate(object stateInfo);
}
