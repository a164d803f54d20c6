internal sealed class CJY
{
	protected internal static CJY xj;
}
