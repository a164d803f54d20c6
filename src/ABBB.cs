/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class ABBB
{
	protected internal static ABBB ny;
}
