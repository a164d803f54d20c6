/*
 * Sealed class holding one internal static field typed as itself, nothing else.
 */
namespace A
{
		internal sealed class CallProxy74
    {
        internal static CallProxy74 Instance;
		}
}
