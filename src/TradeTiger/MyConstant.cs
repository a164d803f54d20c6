namespace TradeTiger
{
	/// <summary>
	/// Constants of the old chart templates.
	/// </summary>
	public class MyConstant
	{
		public enum GraphDataType
		{
			Intraday,
			Daily,
			XYRange
		}
	}
}
