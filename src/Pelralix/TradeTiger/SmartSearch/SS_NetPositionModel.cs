/*
 * Holds one net position row for smart search results, with plain properties for the scrip,
 * exchange, quantity, price, MTM, BPL and product details, plus selection and action state. Only
 * IsSelected and ActionIndex raise PropertyChanged, so a bound view refreshes for those two alone.
 * Changes to any other property after binding go unannounced.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SS_NetPositionModel : INotifyPropertyChanged, ISearchResult
	{
		private string scripName;
		private string lblScripCode;
		private string exchange;
		private int quantity;
		private double price;
		private double mtm;
		private double bpl;
		private string segement;
		private string prdctype;
		private string bracktedqty;
		private string invs_type;
		private bool isselected;
		private int ActionIdx;

		public string ScripName
		{
			get
			{
				return this.scripName;
			}
			set
			{
				this.scripName = value;
			}
		}

		public string ScripCode
		{
			get
			{
				return this.lblScripCode;
			}
			set
			{
				this.lblScripCode = value;
			}
		}

		public string Exchange
		{
			get
			{
				return this.exchange;
			}
			set
			{
				this.exchange = value;
			}
		}

		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}

		public double Price
		{
			get
			{
				return this.price;
			}
			set
			{
				this.price = value;
			}
		}

		public double MTM
		{
			get
			{
				return this.mtm;
			}
			set
			{
				this.mtm = value;
			}
		}

		public double BPL
		{
			get
			{
				return this.bpl;
			}
			set
			{
				this.bpl = value;
			}
		}

		public string Segment
		{
			get
			{
				return this.segement;
			}
			set
			{
				this.segement = value;
			}
		}

		public string ProductType
		{
			get
			{
				return this.prdctype;
			}
			set
			{
				this.prdctype = value;
			}
		}

		public string BracktedQty
		{
			get
			{
				return this.bracktedqty;
			}
			set
			{
				this.bracktedqty = value;
			}
		}

		public string Invs_Type
		{
			get
			{
				return this.invs_type;
			}
			set
			{
				this.invs_type = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				return this.isselected;
			}
			set
			{
				this.isselected = value;
				// Raises the event on every assignment, even when the value is unchanged, unlike
				// ActionIndex.
				this.OnPropertyChanged("IsSelected");
			}
		}

		public int ActionIndex
		{
			get
			{
				return this.ActionIdx;
			}
			set
			{
				// Skips both the store and the notification when the value is the same, so setting
				// 2 over 2 raises nothing.
				bool flag = this.ActionIdx != value;
				if (flag)
				{
					this.ActionIdx = value;
					this.OnPropertyChanged("ActionIndex");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string PName)
		{
			// With no subscribers the event is null, so this check avoids a NullReferenceException
			// and the call does nothing.
			bool flag = this.PropertyChanged != null;
			if (flag)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
			}
		}
	}
}
