/*
 * Folds each WECB.A value into a 32-bit FNV-1a hash; null input returns zero.
 */
using A;

internal sealed class WHY
{
	internal static uint A(string e)
	{
		uint result = 0u;
		if (e != null)
		{
			result = 2166136261u;
			int num = 0;
			while (num < VKY.A(e))
			{
				result = (WECB.A(e, num) ^ result) * 16777619u;
				num++;
			}
		}
		return result;
	}
}
