/// <summary>
/// Sealed class with one internal static field of its own type, null by default.
/// </summary>
internal sealed class DFCB
{
	internal static DFCB aau;
}
