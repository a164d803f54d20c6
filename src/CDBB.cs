/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class CDBB
{
	protected internal static CDBB wm;
}
