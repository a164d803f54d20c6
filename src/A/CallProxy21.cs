/*
 * Sealed class holding one internal static field typed as itself, nothing else.
 */
namespace A
{
		internal sealed class CallProxy21
    {
        internal static CallProxy21 Instance;
		}
}
