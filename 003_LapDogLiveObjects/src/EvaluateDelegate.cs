/*
 * Signature for a boolean test computed from a dictionary of named live objects.
 */
namespace LapDog.LiveObjects
{
    public delegate bool EvaluateDelegate(LiveDictionary<string, ILiveObject> dependencies);
}
