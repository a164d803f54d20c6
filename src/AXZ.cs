/// <summary>
/// Sealed class with one internal static field of its own type, null by default.
/// </summary>
internal sealed class AXZ
{
	internal static AXZ ro;
}
