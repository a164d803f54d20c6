/// <summary>
/// Sealed class with one internal static field of its own type, null by default.
/// </summary>
internal sealed class DDAB
{
	internal static DDAB aak;
}
