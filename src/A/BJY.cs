/*
 * Declares one static field typed as its own sealed class, reachable within the assembly.
 */
namespace A
{
	internal sealed partial class BJY
	{
		protected internal static BJY th;
	}
}
