/// <summary>
/// Sealed class with one protected internal static field of its own type, null by default.
/// </summary>
internal sealed class DDBB
{
	protected internal static DDBB aal;
}
