/*
 * Search region built around a single TLJ module, to which it forwards each region-level call. B
 * marks the region as having content, updates the module from the input with isMore false, and
 * raises Result. C clears the module, and ApplyToModules passes a string to its C method. D stores
 * the expand-all flag, and each of these raises Result at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
	internal class SingleModuleSearchRegion : SmartSearchRegion, INotifyPropertyChanged
	{
		private bool isExpand;

		public SingleModuleSearchRegion(string d) : base(d)
		{
			base.Modules.Add(new TLJ());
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

		public void UpdateInput(SmartSearchInput input)
		{
			throw new NotImplementedException();
		}

		internal override List<KeywordDetail> A(string d)
		{
			throw new NotImplementedException();
		}

		internal override void B(SmartSearchInput d)
		{
			base.HasContent = true;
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

		/// <summary>
		/// Every module is cast to TLJ. This holds only because the constructor adds nothing else,
		/// and any other module type would make the cast throw InvalidCastException.
		/// </summary>
		public void ApplyToModules(string value)
		{
			foreach (IModule module in base.Modules)
			{
				((TLJ)module).C(value);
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
