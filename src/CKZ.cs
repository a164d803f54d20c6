/// <summary>
/// Sealed class with one internal static field of its own type, null by default.
/// </summary>
internal sealed class CKZ
{
	internal static CKZ xo;
}
