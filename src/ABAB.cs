/// <summary>
/// Sealed class with one internal static field of its own type, null by default.
/// </summary>
internal sealed class ABAB
{
	internal static ABAB nx;
}
