namespace A
{
	/// <summary>
	/// Call proxy used by the old chart parameters: sets the start offset of a parameter in its
	/// data series.
	/// </summary>
	internal static class fi
	{
		internal static void we(TradeTiger.CBaseParam param, int startIndexInData)
		{
			param.StartIndexInData = startIndexInData;
		}
	}
}
