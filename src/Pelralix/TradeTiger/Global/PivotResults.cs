/*
 * Holds a pivot value with three resistance and three support levels as floats. It does no
 * computing or checking; each property simply stores what the caller sets.
 */
namespace Pelralix.TradeTiger.Global
{
	public class PivotResults
	{
		private float resistance1;

		private float resistance2;

		private float resistance3;

		private float pivot;

		private float support1;

		private float support2;

		private float support3;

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
	}
}
