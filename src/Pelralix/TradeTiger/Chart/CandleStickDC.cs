/*
 * Holds the screen geometry and pen of one drawn candle, which CandleStick copies by value into
 * its queue to place pattern outlines.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// X, Y, Width and Height describe the body rectangle, and X1, Y1 to X2, Y2 the wick line.
	/// DrawPattern treats Y1 as the wick top and Y2 as its bottom, and uses TickSpace as the
	/// horizontal gap between candles.
	/// </summary>
	public struct CandleStickDC
	{
		private float open;

		private float x;

		private float y;

		private float width;

		private float height;

		private float x1;

		private float y1;

		private float x2;

		private float y2;

		private float tickSpace;

		private System.Drawing.Pen pen;

		public float Open
		{
			get
			{
				return open;
			}
			set
			{
				open = value;
			}
		}

		public float X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public float Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public float Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		public float Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public float X1
		{
			get
			{
				return x1;
			}
			set
			{
				x1 = value;
			}
		}

		public float Y1
		{
			get
			{
				return y1;
			}
			set
			{
				y1 = value;
			}
		}

		public float X2
		{
			get
			{
				return x2;
			}
			set
			{
				x2 = value;
			}
		}

		public float Y2
		{
			get
			{
				return y2;
			}
			set
			{
				y2 = value;
			}
		}

		public float TickSpace
		{
			get
			{
				return tickSpace;
			}
			set
			{
				tickSpace = value;
			}
		}

		public System.Drawing.Pen Pen
		{
			get
			{
				return pen;
			}
			set
			{
				pen = value;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// base.Equals is ValueType.Equals, which compares every field, calling the Pen's own
		/// Equals; both operators route through here, boxing their operands.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is CandleStickDC))
			{
				return false;
			}
			return base.Equals((CandleStickDC)obj);
		}

		public static bool operator ==(CandleStickDC CandleStickDC1, CandleStickDC CandleStickDC2)
		{
			return CandleStickDC1.Equals(CandleStickDC2);
		}

		public static bool operator !=(CandleStickDC CandleStickDC1, CandleStickDC CandleStickDC2)
		{
			return !CandleStickDC1.Equals(CandleStickDC2);
		}
	}
}
