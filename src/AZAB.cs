/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class AZAB
{
	protected internal static AZAB rt;
}
