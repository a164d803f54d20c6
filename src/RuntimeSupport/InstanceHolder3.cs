/*
 * Declares only an internal static Instance field of its own type, initially null.
 */
namespace RuntimeSupport
{
    internal sealed class InstanceHolder3
    {
        internal static InstanceHolder3 Instance;
    }
}
