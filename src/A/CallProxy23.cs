/*
 * Sealed class holding one protected internal static field typed as itself.
 */
namespace A
{
		internal sealed class CallProxy23
    {
        protected internal static CallProxy23 Instance;
		}
}
