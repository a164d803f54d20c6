/*
 * Backs the market view with views loaded on every read, target-price statistics and counts per
 * recommendation type. When the market company tab is active, the callback passed at construction
 * raises notifications for seven properties, and clicking a grid cell opens that row's web link.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using A;
using Pelralix.TradeTiger.Global;
using GalaSoft.MvvmLight.Command;

#endregion

namespace Pelralix.TradeTiger.StockBoard
{
    internal class MarketViewVM : Notifier
    {
        public static MarketViewVM Reference;

        public MarketViewVM()
        {
			this.ViewClickCommand = new RelayCommand<object>(this.OnViewClick);

			Reference = this;
			HKN.A(this.OnNotifyPropertyChanged);
		}

		public RelayCommand<object> ViewClickCommand { get; set; }

		public void OnNotifyPropertyChanged()
        {
            // Notifications are skipped unless the market view tab is the current company tab.
            if (IFN.A().CurrentCompanyTab == eCompanyTab.MarketView)
            {
				this.NotifyPropertyChanged(GCN.A(4038));
				this.NotifyPropertyChanged(GCN.A(4061));
				this.NotifyPropertyChanged(GCN.A(4090));
				this.NotifyPropertyChanged(GCN.A(4119));
				this.NotifyPropertyChanged(GCN.A(4148));
				this.NotifyPropertyChanged(GCN.A(4175));
				this.NotifyPropertyChanged(GCN.A(4204));
			}
        }

		private void OnViewClick(object e)
        {
            try
            {
                if (e is DevExpress.Xpf.Grid.EditGridCellData o && o.Row != null)
                {
					string s = YFN.A(o.Row);

					// Only a non-empty, absolute http or https address is started, and anything
					// else is silently ignored.
					if (!string.IsNullOrEmpty(s)
						&& Uri.TryCreate(s.Trim(), UriKind.Absolute, out Uri uri)
						&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
					{
						Process process = Process.Start(uri.AbsoluteUri);
					}
				}
            }
            catch (Exception ex)
            {
				// Any failure, including one from Process.Start, is reported through GDN.A and is
				// not rethrown.
				GDN.A(GeneralEvents.Reference, GCN.A(4233), YFN.A(ex));
            }
        }

		public System.Collections.Generic.IEnumerable<MarketView> MarketViews
		{
			get
			{
				this.marketViews = ERN.A(IFN.A());
				return this.marketViews;
			}
		}

		System.Collections.Generic.IEnumerable<MarketView> marketViews;

		public float AvgTargetPrice
		{
			// An empty sequence gives 0, because Average on an empty sequence throws. For target
			// prices 100, 120 and 140 this returns 120.
			get => FRN.A(this).Count() > 0 ? FRN.A(this).Average(e => YAO.A(e)) : 0;
		}

		public float MinTargetPrice
		{
			get => FRN.A(this).Count() > 0 ? FRN.A(this).Min(e => YAO.A(e)) : 0;
		}

		public float MaxTargetPrice
		{
			get => FRN.A(this).Count() > 0 ? FRN.A(this).Max(e => YAO.A(e)) : 0;
		}

		private int CountViewsByRecoType(int recoType)
        {
            try
            {
                // Each view is mapped to a type through the first reco-type mapping whose key
                // matches. If any view has no match, First throws and the whole count falls back
                // to 0.
                return FRN.A(this).Select(view => JHP.A(IFN.A().GetStockRecoTypes().First(mapping => LHP.A(mapping) == KHP.A(view)))).Where(type => type == recoType).Count();
            }
            catch (Exception ex)
            {
                GDN.A(GeneralEvents.Reference, GCN.A(4258), YFN.A(ex));
                return 0;
            }
        }

		public int TotalBuyViews
		{
			get => this.CountViewsByRecoType(1);
		}

		public int TotalSellViews
		{
			get => this.CountViewsByRecoType(2);
		}

		public int TotalHoldViews
		{
			get => this.CountViewsByRecoType(3);
		}
	}
}
