/*
 * Declares one static field, shared across the program, typed as its own sealed class.
 */
namespace A
{
	internal sealed partial class AJY
	{
		internal static AJY pf;
	}
}
