/// <summary>
/// Sealed class with two static fields of its own type, one internal and one protected internal,
/// both null by default.
/// </summary>
internal sealed class DJZ
{
	internal static DJZ abj;

	protected internal static DJZ abk;
}
