internal sealed class AJY
{
	internal static AJY pf;
}
