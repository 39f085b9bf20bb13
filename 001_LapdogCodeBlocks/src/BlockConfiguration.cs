/*
 * Selects which delegate cast and call CodeBlock.InvokeInternal performs.
 */
namespace Lapdog.CodeBlocks
{
    public enum BlockConfiguration
    {
        Basic,
        Accessor,
        Procedure,
        Function
    }
}
