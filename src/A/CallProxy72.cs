/*
 * Sealed class holding one protected internal static field typed as itself.
 */
namespace A
{
		internal sealed class CallProxy72
    {
        protected internal static CallProxy72 Instance;
		}
}
