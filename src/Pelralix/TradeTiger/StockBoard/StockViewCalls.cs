#region

using System;
using System.Collections.Generic;
using System.Linq;
using A;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StockBoard
{
	[Serializable]
	public class StockViewCalls : ObservableCollectionEx<StockViewDashBoard>
	{
		public StockViewCalls()
		{
		}

		/// <summary>
		/// Items are added one by one in enumeration order.
		/// </summary>
		public StockViewCalls(IEnumerable<StockViewDashBoard> lstCalls)
		{
			foreach (var dash in lstCalls)
			{
                Add(dash);
			}
		}

		public IEnumerable<StockViewDashBoard> GetCalls<T>(string fieldName, T value)
		{
			return null;
		}

		public new void Add(StockViewDashBoard item)
		{
            base.Add(item);
		}

		public void Update(StockViewDashBoard item)
		{
			try
			{
				// Items match on StockViewId. An existing item is replaced at its own index,
				// keeping its position, and an unknown id is appended. Only the first item with
				// that id is ever updated.
				var selectedItem = this.FirstOrDefault(e => e.StockViewId == item.StockViewId);
				if (selectedItem == null)
				{
                    Add(item);
				}
				else
				{
					var ind = IndexOf(selectedItem);
                    this[ind] = item;
				}
			}
			catch (Exception ex)
			{
				GDN.A(GeneralEvents.Reference, GCN.A(4318), YFN.A(ex));
			}
		}
	}
}
