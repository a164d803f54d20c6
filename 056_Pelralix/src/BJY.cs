internal sealed class BJY
{
	protected internal static BJY th;
}
