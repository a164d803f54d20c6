/*
 * Declares only a static Instance field of its own type, initially null.
 */
namespace RuntimeSupport
{
    internal sealed class InstanceHolder2
    {
        protected internal static InstanceHolder2 Instance;
    }
}
