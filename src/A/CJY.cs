/*
 * Declares one static field of its own sealed class type, shared program-wide.
 */
namespace A
{
	internal sealed partial class CJY
	{
		protected internal static CJY xj;
	}
}
