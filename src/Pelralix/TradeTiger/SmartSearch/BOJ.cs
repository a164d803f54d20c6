/*
 * Two smart-search modules, one for chart templates and one for market indices, rebuild an
 * observable result list whenever UpdateResult receives a SmartSearchInput, then raise
 * property-change notifications so bound views refresh. Both cap the list at three entries unless
 * IsMoreClick is set, in which case every match is added. The "more" text shows when an entry was
 * cut off or when IsMoreClick is on. The chart-template module pulls items from
 * SSUtility.GetSearchData and exposes two filtered views over one list. The indices module filters
 * MarketData.IndexValues into an intermediate collection, prunes it by application in FillResult,
 * then copies fields into SS_AllIndices results.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch {
	/// <summary>
	/// IsNoRecordsFound and IsVisible are computed on read from InputData and results, so they only
	/// reflect a search after UpdateResult or ClearResult has run.
	/// </summary>
	internal class ChartTemplateSearchModule : global::System.ComponentModel.INotifyPropertyChanged, global::Pelralix.TradeTiger.SmartSearch.IModule
	{
		/// <summary>
		/// One backing list is shared by IntradayView and DailyView, so clearing and refilling it
		/// is what both filtered views show.
		/// </summary>
		private ObservableCollection<ISearchResult> results = new ObservableCollection<ISearchResult>();

		private ICollectionView intradayView;

		private ICollectionView dailyView;

		private ISearchResult selectedItem;

		private bool isMoreClick;

		private Visibility isMoreTextVisible;

		private SmartSearchInput inputData;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Header => global::BOJ.L;

		public SS_Modules ModuleName => SS_Modules.CHARTTEMPLATE;

		public int Priority => 25;

		public ObservableCollection<ISearchResult> Result => this.results;

		public ICollectionView IntradayView
		{
			get
			{
				if (this.intradayView == null)
				{
					// The view is built on first access and cached. Every item in results must be
					// an SS_ChartTemplateModel, because the filter casts each item directly
					// instead of testing its type.
					CollectionViewSource source = new CollectionViewSource();
					source.Source = this.results;
					this.intradayView = source.View;
					this.intradayView.Filter = d => global::IEM.A((SS_ChartTemplateModel)d) == SS_ChartTemplateType.INTRADAY;
				}
				return this.intradayView;
			}
		}

		public ICollectionView DailyView
		{
			get
			{
				if (this.dailyView == null)
				{
					CollectionViewSource source = new CollectionViewSource();
					source.Source = this.results;
					this.dailyView = source.View;
					this.dailyView.Filter = d => global::IEM.A((SS_ChartTemplateModel)d) == SS_ChartTemplateType.DAILY;
				}
				return this.dailyView;
			}
		}

		public ISearchResult SelectedItem
		{
			get
			{
				return this.selectedItem;
			}
			set
			{
				this.selectedItem = value;
				this.OnPropertyChanged(global::LSJ.A(413));
			}
		}

		public Visibility IsVisible
		{
			get
			{
				// The module stays visible when chart templates were requested but none came back,
				// which lets a no-records state be shown instead of collapsing.
				if (this.Result.Count != 0 || this.IsNoRecordsFound)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		public bool IsMoreClick
		{
			get
			{
				return this.isMoreClick;
			}
			set
			{
				this.isMoreClick = value;
				this.OnPropertyChanged(global::LSJ.A(438));
			}
		}

		public Visibility IsMoreTextVisible
		{
			get
			{
				return this.isMoreTextVisible;
			}
			set
			{
				this.isMoreTextVisible = value;
				this.OnPropertyChanged(global::LSJ.A(461));
			}
		}

		public SmartSearchInput InputData
		{
			get
			{
				return this.inputData;
			}
			set
			{
				this.inputData = value;
				this.OnPropertyChanged(global::LSJ.A(496));
			}
		}

		public bool IsNoRecordsFound
		{
			get
			{
				// Returns true only when chart templates were requested and the list is empty. An
				// empty list with no such request gives false.
				if (!this.IsChartTemplateRequested() || this.Result.Count != 0)
				{
					return false;
				}
				return true;
			}
		}

		public List<KeywordDetail> GetKeywords(string aliasName)
		{
			throw global::EVJ.A();
		}

		public void OnPropertyChanged(string d)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(d));
			}
		}

		public void LoadKeywords()
		{
			throw global::EVJ.A();
		}

		public void UpdateResult(SmartSearchInput data, bool isMore)
		{
			this.results.Clear();
			this.InputData = data;
			this.IsMoreTextVisible = Visibility.Collapsed;
			// Results load only when the input has a module matching CHART and its
			// ChartSuggestionPanel parameter is a List<SS_ChartEnum> containing CHARTTEMPLATE.
			// Otherwise results stay empty after the Clear above.
			if (this.InputData != null && this.InputData.Modules.Count > 0 && data.Modules.Any(d => global::GYJ.A(d) == SS_Modules.CHART)
				 && this.InputData.Params.ContainsKey(SS_Params.ChartSuggestionPanel)
				 && this.InputData.Params[SS_Params.ChartSuggestionPanel] is List<SS_ChartEnum> list && list != null
				 && list.Any(d => d == SS_ChartEnum.CHARTTEMPLATE))
			{
				// If CHARTTEMPLATE is the only panel requested, IsMoreClick is switched on so the
				// full list shows. With other panels present, it is reset so only three show. A
				// call with isMore true leaves the flag unchanged. Example: list {CHARTTEMPLATE}
				// with isMore false sets IsMoreClick to true, so every fetched item is added.
				if (list.Count == 1)
				{
					if (!isMore && !this.IsMoreClick)
					{
						this.IsMoreClick = true;
					}
				}
				else if (!isMore && this.IsMoreClick)
				{
					this.IsMoreClick = false;
				}
				// Nothing is fetched while the GetSearchData delegate is unset.
				if (SSUtility.GetSearchData != null)
				{
					IEnumerator<ISearchResult> enumerator = SSUtility.GetSearchData(this.ModuleName, null).GetEnumerator();
					while (enumerator.MoveNext())
					{
						// The cap is checked before adding, so at most three items are added, and
						// the more text appears only if a fourth exists. Example: five items with
						// IsMoreClick false adds three, the fourth sets Visible and the loop
						// breaks.
						if (this.results.Count == 3 && !this.IsMoreClick)
						{
							this.IsMoreTextVisible = Visibility.Visible;
							break;
						}
						this.results.Add(enumerator.Current);
					}
				}
			}
			// This runs even when nothing was loaded, so bindings re-read the now-empty state.
			this.NotifyResultChanged();
		}

		/// <summary>
		/// Clearing InputData makes IsChartTemplateRequested false, so IsNoRecordsFound becomes
		/// false and IsVisible collapses once results are empty.
		/// </summary>
		public void ClearResult()
		{
			this.results.Clear();
			this.IsMoreClick = false;
			this.InputData = null;
			this.NotifyResultChanged();
		}

		private void NotifyResultChanged()
		{
			// With IsMoreClick on, the more text is shown even if nothing was cut off.
			if (this.IsMoreClick)
			{
				this.IsMoreTextVisible = Visibility.Visible;
			}
			this.OnPropertyChanged(global::LSJ.A(515));
			this.OnPropertyChanged(global::LSJ.A(548));
		}

		private bool IsChartTemplateRequested()
		{
			// This condition mirrors the guard in UpdateResult, so the two must stay in step. Any
			// exception while reading the input is logged and treated as not requested.
			try
			{
				if (this.InputData != null && this.InputData.Modules.Count > 0 && this.InputData.Modules.Any(d => global::GYJ.A(d) == SS_Modules.CHART)
					 && this.InputData.Params.ContainsKey(SS_Params.ChartSuggestionPanel)
					 && this.InputData.Params[SS_Params.ChartSuggestionPanel] is List<SS_ChartEnum> source && source.Any(d => d == SS_ChartEnum.CHARTTEMPLATE))
				{
					return true;
				}
				return false;
			}
			catch (global::System.Exception ex)
			{
				global::VVJ.A(global::WVJ.A(global::LSJ.A(567), global::YVJ.A(ex), global::LSJ.A(652), global::XVJ.A(ex)), LogType.Exception);
				return false;
			}
		}
	}

	/// <summary>
	/// IsNoRecordsFound is always false here, so IsVisible depends only on whether any result
	/// exists.
	/// </summary>
	internal class IndicesSearchModule : global::System.ComponentModel.INotifyPropertyChanged, global::Pelralix.TradeTiger.SmartSearch.IModule
	{
		/// <summary>
		/// This holds the MarketIndex entries that passed filtering in UpdateResult, before
		/// FillResult prunes them and converts them to results.
		/// </summary>
		private ObservableCollection<MarketIndex> indices = new ObservableCollection<MarketIndex>();

		private ObservableCollection<ISearchResult> results = new ObservableCollection<ISearchResult>();

		private ICollectionView customView;

		private ICollectionView savedView;

		private ISearchResult selectedItem;

		private bool isMoreClick;

		private Visibility isMoreTextVisible;

		private SmartSearchInput inputData;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Header => global::BOJ.P;

		public SS_Modules ModuleName => SS_Modules.ALLINDICES;

		public int Priority => 30;

		public ObservableCollection<ISearchResult> Result => this.results;

		public ICollectionView CustomView
		{
			get
			{
				if (this.customView == null)
				{
					CollectionViewSource source = new CollectionViewSource();
					source.Source = this.results;
					this.customView = source.View;
					// Both views use a type pattern, so items that are not SS_ChartBookModel are
					// excluded rather than causing a cast failure.
					this.customView.Filter = d => d is SS_ChartBookModel m && global::KEM.A(m) == SS_ChartBookType.PREDEFINE;
				}
				return this.customView;
			}
		}

		public ICollectionView SavedView
		{
			get
			{
				if (this.savedView == null)
				{
					CollectionViewSource source = new CollectionViewSource();
					source.Source = this.results;
					this.savedView = source.View;
					this.savedView.Filter = d => d is SS_ChartBookModel m && global::KEM.A(m) == SS_ChartBookType.SAVEDMW;
				}
				return this.savedView;
			}
		}

		public ISearchResult SelectedItem
		{
			get
			{
				return this.selectedItem;
			}
			set
			{
				this.selectedItem = value;
				this.OnPropertyChanged(global::LSJ.A(413));
			}
		}

		public Visibility IsVisible
		{
			get
			{
				if (this.Result.Count != 0)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		public bool IsMoreClick
		{
			get
			{
				return this.isMoreClick;
			}
			set
			{
				this.isMoreClick = value;
				this.OnPropertyChanged(global::LSJ.A(438));
			}
		}

		public Visibility IsMoreTextVisible
		{
			get
			{
				return this.isMoreTextVisible;
			}
			set
			{
				this.isMoreTextVisible = value;
				this.OnPropertyChanged(global::LSJ.A(461));
			}
		}

		public SmartSearchInput InputData
		{
			get
			{
				return this.inputData;
			}
			set
			{
				this.inputData = value;
				this.OnPropertyChanged(global::LSJ.A(496));
			}
		}

		public bool IsNoRecordsFound => false;

		public List<KeywordDetail> GetKeywords(string aliasName)
		{
			throw global::EVJ.A();
		}

		public void OnPropertyChanged(string d)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(d));
			}
		}

		public void LoadKeywords()
		{
			throw global::EVJ.A();
		}

		public void UpdateResult(SmartSearchInput data, bool isMore)
		{
			this.results.Clear();
			this.InputData = data;
			this.IsMoreTextVisible = Visibility.Collapsed;
			// Cleared on every call so filtered indices don't pile up across searches.
			this.indices.Clear();
			if (this.IsIndicesRequested())
			{
				foreach (KeyValuePair<string, MarketIndex> indexValue in MarketData.IndexValues)
				{
					// An index qualifies when four of its values are all greater than zero, or
					// when the HWJ.A comparison against a fixed string holds. It must also fail
					// the FWJ.A test to be kept.
					if ((global::MWJ.A(indexValue.Value) > 0f && global::LWJ.A(indexValue.Value) > 0f && global::KWJ.A(indexValue.Value) > 0f && global::JWJ.A(indexValue.Value) > 0f) || global::HWJ.A(global::IWJ.A(indexValue.Value), global::LSJ.A(659)))
					{
						if (!global::FWJ.A(global::GWJ.A(indexValue.Value)))
						{
							this.indices.Add(indexValue.Value);
						}
					}
				}
				// FillResult runs only when indices were requested. Otherwise results stay empty.
				this.FillResult();
			}
			if (this.IsMoreClick)
			{
				this.IsMoreTextVisible = Visibility.Visible;
			}
			// Only one notification is raised here, unlike the chart-template module's
			// NotifyResultChanged.
			this.OnPropertyChanged(global::LSJ.A(548));
		}

		/// <summary>
		/// For Trader, items passing both GXJ.A checks are removed. For TradeTigerPro, items
		/// passing either HWJ.A check are removed. Other AppIDs keep every index. The loops walk a
		/// ToList copy, because removing from an ObservableCollection while enumerating it throws.
		/// </summary>
		public void FillResult()
		{
			try
			{
				if (Constants.AppID == Constants.AppIDs.Trader)
				{
					foreach (MarketIndex item in this.indices.ToList())
					{
						if (global::GXJ.A(global::IWJ.A(item), global::LSJ.A(674)) && global::GXJ.A(global::IWJ.A(item), global::LSJ.A(681)))
						{
							this.indices.Remove(item);
						}
					}
				}
				else if (Constants.AppID == Constants.AppIDs.TradeTigerPro)
				{
					foreach (MarketIndex item2 in this.indices.ToList())
					{
						if (global::HWJ.A(global::IWJ.A(item2), global::LSJ.A(674)) || global::HWJ.A(global::IWJ.A(item2), global::LSJ.A(681)))
						{
							this.indices.Remove(item2);
						}
					}
				}
				// This follows the same three-entry cap as the chart-template module. Example: six
				// indices with IsMoreClick false yields three results, and the more text becomes
				// visible at the fourth.
				for (int i = 0; i < this.indices.Count; i++)
				{
					if (this.results.Count == 3 && !this.IsMoreClick)
					{
						this.IsMoreTextVisible = Visibility.Visible;
						break;
					}
					MarketIndex index = this.indices[i];
					ObservableCollection<ISearchResult> resultCollection = this.Result;
					// Each result is a new SS_AllIndices filled with five values taken from its
					// MarketIndex.
					SS_AllIndices sS_AllIndices = new SS_AllIndices();
					global::ZWJ.A(sS_AllIndices, global::IWJ.A(index));
					global::YWJ.A(sS_AllIndices, global::GWJ.A(index));
					global::WWJ.A(sS_AllIndices, global::XWJ.A(index));
					global::UWJ.A(sS_AllIndices, global::VWJ.A(index));
					global::SWJ.A(sS_AllIndices, global::TWJ.A(index));
					resultCollection.Add(sS_AllIndices);
				}
			}
			catch (global::System.Exception ex)
			{
				// Exceptions are logged and swallowed, so results may hold only the entries added
				// before the failure.
				global::VVJ.A(global::WVJ.A(global::LSJ.A(692), global::YVJ.A(ex), global::LSJ.A(652), global::XVJ.A(ex)), LogType.Exception);
			}
		}

		/// <summary>
		/// Unlike the chart-template version, InputData is kept and IsMoreTextVisible is not reset.
		/// </summary>
		public void ClearResult()
		{
			this.results.Clear();
			this.IsMoreClick = false;
			this.OnPropertyChanged(global::LSJ.A(548));
		}

		/// <summary>
		/// Returns true when any module matches INDICES or ALLINDICES. Missing input, an empty
		/// module list or an exception all give false.
		/// </summary>
		private bool IsIndicesRequested()
		{
			try
			{
				if (this.InputData != null && this.InputData.Modules.Count > 0)
				{
					return this.InputData.Modules.Any(d => global::GYJ.A(d) == SS_Modules.INDICES || global::GYJ.A(d) == SS_Modules.ALLINDICES);
				}
				return false;
			}
			catch (global::System.Exception ex)
			{
				global::VVJ.A(global::WVJ.A(global::LSJ.A(787), global::YVJ.A(ex), global::LSJ.A(652), global::XVJ.A(ex)), LogType.Exception);
				return false;
			}
		}
	}
}
