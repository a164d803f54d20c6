/*
 * Holds one set of Camarilla pivot figures: a pivot value, a range, six resistance levels and six
 * support levels, all as single-precision floats. The class does no calculation and checks
 * nothing. Whatever a caller assigns to a property is what later reads return, so any ordering
 * between levels is up to the code that fills it in.
 */
namespace Pelralix.TradeTiger.Global
{
	public class PivotCamarilla
	{
		private float resistance1;

		private float resistance2;

		private float resistance3;

		private float resistance4;

		private float resistance5;

		private float resistance6;

		private float range;

		private float pivot;

		private float support1;

		private float support2;

		private float support3;

		private float support4;

		private float support5;

		private float support6;

		public float Resistance1
		{
			get
			{
				return this.resistance1;
			}
			set
			{
				this.resistance1 = value;
			}
		}

		public float Resistance2
		{
			get
			{
				return this.resistance2;
			}
			set
			{
				this.resistance2 = value;
			}
		}

		public float Resistance3
		{
			get
			{
				return this.resistance3;
			}
			set
			{
				this.resistance3 = value;
			}
		}

		public float Resistance4
		{
			get
			{
				return this.resistance4;
			}
			set
			{
				this.resistance4 = value;
			}
		}

		public float Resistance5
		{
			get
			{
				return this.resistance5;
			}
			set
			{
				this.resistance5 = value;
			}
		}

		public float Resistance6
		{
			get
			{
				return this.resistance6;
			}
			set
			{
				this.resistance6 = value;
			}
		}

		public float Range
		{
			get
			{
				return this.range;
			}
			set
			{
				this.range = value;
			}
		}

		public float Pivot
		{
			get
			{
				return this.pivot;
			}
			set
			{
				this.pivot = value;
			}
		}

		public float Support1
		{
			get
			{
				return this.support1;
			}
			set
			{
				this.support1 = value;
			}
		}

		public float Support2
		{
			get
			{
				return this.support2;
			}
			set
			{
				this.support2 = value;
			}
		}

		public float Support3
		{
			get
			{
				return this.support3;
			}
			set
			{
				this.support3 = value;
			}
		}

		public float Support4
		{
			get
			{
				return this.support4;
			}
			set
			{
				this.support4 = value;
			}
		}

		public float Support5
		{
			get
			{
				return this.support5;
			}
			set
			{
				this.support5 = value;
			}
		}

		public float Support6
		{
			get
			{
				return this.support6;
			}
			set
			{
				this.support6 = value;
			}
		}
	}
}
