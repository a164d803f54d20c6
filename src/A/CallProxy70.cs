/*
 * Sealed class holding one internal static field typed as itself, nothing else.
 */
namespace A
{
		internal sealed class CallProxy70
    {
        internal static CallProxy70 Instance;
		}
}
