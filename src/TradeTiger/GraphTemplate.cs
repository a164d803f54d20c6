using System;
using System.Collections.Generic;

namespace TradeTiger
{
	/// <summary>
	/// Old chart template. Older files keep their graphs in arr, newer ones in arr_New; the file
	/// converter moves arr into arr_New before converting.
	/// </summary>
	[Serializable]
	public class GraphTemplate
	{
		public MyConstant.GraphDataType GRAPHData_TYPE;

		public int GRAPHInterval_TYPE;

		public int GraphInterval;

		public bool IsCorpActRequired;

		public bool IsDataWindowVisible;

		public bool IsHorzontalLineEnabled;

		public bool IsVerticalLineEnabled;

		public int NOofDaysinXYRange;

		public List<GraphObject> arr;

		public List<GraphObject> arr_New;
	}
}
