/*
 * Signature for an action run on a target object, returning nothing.
 */
namespace LapDog.LiveObjects
{
    public delegate void ExecuteDelegate(object target);
}
