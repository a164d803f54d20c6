/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class CNBB
{
	protected internal static CNBB xz;
}
