/*
 * Declares only a static Instance field of its own type, initially null.
 */
namespace RuntimeSupport
{
    internal sealed class InstanceHolder1
    {
        protected internal static InstanceHolder1 Instance;
    }
}
