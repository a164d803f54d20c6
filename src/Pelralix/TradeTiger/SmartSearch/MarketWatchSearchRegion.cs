/*
 * Search region that owns three result modules, added in a fixed order by the constructor, and
 * passes each region-level call on to them. B marks the region as having content, has every module
 * rebuild its results from the same input with isMore false, then raises Result. C clears every
 * module, and D stores the expand-all flag; both then raise Result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
	internal class MarketWatchSearchRegion : SmartSearchRegion, INotifyPropertyChanged
	{
		private bool isExpand;

		public MarketWatchSearchRegion(string d) : base(d)
		{
			base.Modules.Add(new PredefinedMarketWatchModule());
			base.Modules.Add(new VLJ());
			base.Modules.Add(new ULJ());
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public override bool IsExpand
		{
			get
			{
				return this.isExpand;
			}
			set
			{
				this.isExpand = value;
				this.OnPropertyChanged("IsExpand");
			}
		}

		internal override List<KeywordDetail> A(string d)
		{
			throw new NotImplementedException();
		}

		internal override void B(SmartSearchInput d)
		{
			base.HasContent = true;
			// Modules run in the order they were added, so PredefinedMarketWatchModule fills its
			// list before VLJ and ULJ.
			foreach (IModule module in base.Modules)
			{
				module.UpdateResult(d, false);
			}
			this.OnPropertyChanged("Result");
		}

		internal override void C()
		{
			foreach (IModule module in base.Modules)
			{
				module.ClearResult();
			}
			this.OnPropertyChanged("Result");
		}

		internal override void D(bool d)
		{
			base.IsAllExpand = d;
			this.OnPropertyChanged("Result");
		}
	}
}
