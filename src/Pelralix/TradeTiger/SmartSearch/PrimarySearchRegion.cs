/*
 * Search region that owns two result modules, OLJ then PLJ, and forwards region-level calls to
 * them in that order. B marks the region as having content, has every module rebuild its results
 * from the same input with isMore false, then raises Result. C clears every module, and D stores
 * the expand-all flag; both then raise Result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
	internal class PrimarySearchRegion : SmartSearchRegion, INotifyPropertyChanged
	{
		private bool isExpand;

		public PrimarySearchRegion(string d) : base(d)
		{
			base.Modules.Add(new OLJ());
			base.Modules.Add(new PLJ());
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
			// Each module gets the same input, and Result is raised only once, after all of them
			// have updated.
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
