using System;
using System.Drawing;

namespace TradeTiger
{
	/// <summary>
	/// One graph of an old chart template, as the file converter reads it.
	/// </summary>
	[Serializable]
	public class GraphObject
	{
		public string GraphName;

		public string Caption;

		public bool IsSelfGraph;

		public bool IsOwnScalling;

		public int GraphType;

		public string HostGraphName;

		public object Param;

		public int Position;

		public int Proportion;

		public Color UpColor;

		public Color DownColor;

		public bool IsVisible;
	}
}
