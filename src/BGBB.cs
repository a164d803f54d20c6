/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class BGBB
{
	protected internal static BGBB sw;
}
