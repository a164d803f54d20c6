/*
 * Supplies the fundamental view with data for the currently selected scrip and a list of scrip
 * names, and raises change notifications only while the fundamental company tab is active.
 */
#region

using System.Collections.Generic;
using A;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StockBoard
{
	public partial class FundamentalViewVM : Notifier
	{
		public static FundamentalViewVM Reference;

		public FundamentalViewVM()
		{
            Reference = this;
            HKN.A(OnNotifyPropertyChanged);

        }

		private FundamentalView fundViewData;

		public FundamentalView FundViewData
		{
			// Each read fetches again and overwrites the field, so a value that was set lasts only
			// until the next read.
			get => fundViewData = GRN.A(IFN.A(), IFN.A().SelectedScripCode);
			set
			{
				fundViewData = value;
                RCN.A(this, GCN.A(4293));
			}
		}

		public void OnNotifyPropertyChanged()
		{
			if(IFN.A().CurrentCompanyTab == eCompanyTab.FundamentalView)
			{
				RCN.A(this, GCN.A(4293));
			}
		}

		public List<string> CmbScripNames
		{
			get => HRN.A(IFN.A());
		}
	}
}
