/*
 * Builds the predefined market-watch rows for smart search from the index masters in
 * Global.MarketData and from the FOPredefineMktWatch descriptions. UpdateResult clears the list
 * and reads the exchange and an optional watch name from the input's Params. LoadMarketData then
 * sends the request to the index loader, the F&O loader or both, and they append
 * SS_MarketWatchModel rows to one shared collection. Unless IsMoreClick is set, the loaders stop
 * at three rows and show the More text. ClearResult resets the rows, the input and IsMoreClick.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.SmartSearch
{
	internal class PredefinedMarketWatchModule : INotifyPropertyChanged, IModule
	{
		private ObservableCollection<ISearchResult> results;

		private ISearchResult selectedItem;

		/// <summary>
		/// When true the loaders add every match instead of stopping at three rows.
		/// </summary>
		private bool isMoreClick;

		private Visibility isMoreTextVisible;

		private SmartSearchInput inputData;

		public PredefinedMarketWatchModule()
		{
			this.results = new ObservableCollection<ISearchResult>();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public string Header
		{
			get
			{
				return BOJ.L;
			}
		}

		public SS_Modules ModuleName
		{
			get
			{
				return SS_Modules.PREDEFINEDMARKETWATCH;
			}
		}

		public int Priority
		{
			get
			{
				return 27;
			}
		}

		public ObservableCollection<ISearchResult> Result
		{
			get
			{
				return this.results;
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
				this.OnPropertyChanged("SelectedItem");
			}
		}

		public Visibility IsVisible
		{
			get
			{
				// Shown when there is at least one row, or when IsNoRecordsFound says an empty
				// list should still appear.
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
				this.OnPropertyChanged("IsMoreClick");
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
				this.OnPropertyChanged("IsMoreTextVisible");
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
				this.OnPropertyChanged("InputData");
			}
		}

		public bool IsNoRecordsFound
		{
			get
			{
				// True only when an unfocused input that has a market-watch module produced zero
				// rows, so a cleared module with null InputData is never in this state.
				return this.InputData != null && !this.InputData.IsFocusedModule && this.Result.Count == 0 && this.FetchSearchModule() != null;
			}
		}

		public List<KeywordDetail> GetKeywords(string aliasName)
		{
			throw new NotImplementedException();
		}

		public void LoadKeywords()
		{
			throw new NotImplementedException();
		}

		public void UpdateResult(SmartSearchInput data, bool isMore)
		{
			try
			{
				// Rows and the More text are reset first, so each call rebuilds the list rather
				// than adding to it.
				this.results.Clear();
				this.InputData = data;
				this.IsMoreTextVisible = Visibility.Collapsed;
				string specifiedMW = string.Empty;
				SS_Exchange exchange = SS_Exchange.None;
				SearchModule searchModule = this.FetchSearchModule();
				if (searchModule != null)
				{
					if (!data.IsFocusedModule || data.Params.ContainsKey(SS_Params.PredefinedMarketWatchName))
					{
						// A first call (isMore false) whose input has exactly one module lifts the
						// cap, except for a plain MARKETWATCH search.
						if (data.Modules.Count == 1)
						{
							if (!isMore && !this.IsMoreClick && searchModule.ModuleName != SS_Modules.MARKETWATCH)
							{
								this.IsMoreClick = true;
							}
						}
						else if (!isMore && this.IsMoreClick)
						{
							this.IsMoreClick = false;
						}
						if (data.Params.ContainsKey(SS_Params.Exchange))
						{
							// A failed parse overwrites exchange with SS_Exchange's default value,
							// and a missing key leaves None, which falls to the default branch.
							Enum.TryParse<SS_Exchange>(data.Params[SS_Params.Exchange].ToString(), out exchange);
						}
						if (data.Params.ContainsKey(SS_Params.PredefinedMarketWatchName))
						{
							// An empty name lists all groups, and a non-empty one keeps only
							// entries with that name.
							specifiedMW = data.Params[SS_Params.PredefinedMarketWatchName].ToString();
						}
						this.LoadMarketData(exchange, specifiedMW);
					}
				}
				if (this.IsMoreClick)
				{
					this.IsMoreTextVisible = Visibility.Visible;
				}
				this.OnPropertyChanged("IsVisible");
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->UpdateResult() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
			}
		}

		/// <summary>
		/// Called from ClearResult, where IsMoreClick is already false, so only the two
		/// notifications have an effect.
		/// </summary>
		private void RefreshVisibility()
		{
			if (this.IsMoreClick)
			{
				this.IsMoreTextVisible = Visibility.Visible;
			}
			this.OnPropertyChanged("IsMoreClick");
			this.OnPropertyChanged("IsVisible");
		}

		private void LoadMarketData(SS_Exchange exchange, string marketWatchName)
		{
			try
			{
				// NC and BC each load one index set, and NF and BF load only F&O. Any other value
				// loads both index sets and then F&O, and the three-row cap counts rows across all
				// of them in that order.
				switch (exchange)
				{
				case SS_Exchange.NC:
					this.LoadIndexMarketData(0, marketWatchName);
					break;
				case SS_Exchange.BC:
					this.LoadIndexMarketData(1, marketWatchName);
					break;
				case SS_Exchange.NF:
				case SS_Exchange.BF:
					this.LoadFOMarketData(marketWatchName);
					break;
				default:
					this.LoadIndexMarketData(2, marketWatchName);
					this.LoadFOMarketData(marketWatchName);
					break;
				}
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->LoadMarketData() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
			}
		}

		/// <summary>
		/// marketType 0 reads the NC masters and 1 the BC masters, while 2 runs two passes, NC then
		/// BC. Each pass lists either every group or only the entries whose trimmed IndexName
		/// equals the trimmed name.
		/// </summary>
		private void LoadIndexMarketData(int marketType, string marketWatchName)
		{
			try
			{
				for (int i = 0; i < 2; i++)
				{
					IEnumerable<Global.CashIndexMaster> enumerable = null;
					if (marketType < 2 && i > 0)
					{
						break;
					}
					if (marketType == 0 || (marketType == 2 && i == 0))
					{
						// A null group list ends the whole loop, so for type 2 a missing NC list
						// also skips the BC pass.
						if (Global.MarketData.ListIndexgroup == null)
						{
							break;
						}
						if (marketWatchName.IsNullOrEmptyWithTrim())
						{
							foreach (string group in Global.MarketData.ListIndexgroup)
							{
								// enumerable is replaced only when StrICompare accepts the group
								// against "TOP PERFORMERS". Any other group passes on the value
								// from an earlier iteration, or null.
								if (group.StrICompare("TOP PERFORMERS"))
								{
									enumerable = from x in Global.MarketData.NCIndexMaster.Values
									where x.Indexgroup.ToUpper() == @group.ToUpper()
									orderby x.IndexName
									select x;
								}
								this.LoadMarketDataWithGroups(enumerable, "NB", group);
							}
						}
						else
						{
							enumerable = from x in Global.MarketData.NCIndexMaster.Values
							where x.IndexName.Trim() == marketWatchName.Trim()
							orderby x.IndexName
							select x;
						}
						// Also runs after the group loop, passing the last enumerable with an
						// empty group value when no name was given.
						this.LoadMarketDataWithGroups(enumerable, "NB", marketWatchName.Trim());
					}
					else
					{
						if (Global.MarketData.BCListIndexgroup == null)
						{
							break;
						}
						if (marketWatchName.IsNullOrEmptyWithTrim())
						{
							foreach (string group in Global.MarketData.BCListIndexgroup)
							{
								if (group.StrICompare("TOP PERFORMERS"))
								{
									enumerable = from x in Global.MarketData.BCIndexMaster.Values
									where x.Indexgroup.ToUpper() == @group.ToUpper()
									orderby x.IndexName
									select x;
								}
								this.LoadMarketDataWithGroups(enumerable, "B", group);
							}
						}
						else
						{
							enumerable = from x in Global.MarketData.BCIndexMaster.Values
							where x.IndexName.Trim() == marketWatchName.Trim()
							orderby x.IndexName
							select x;
						}
						this.LoadMarketDataWithGroups(enumerable, "B", marketWatchName.Trim());
					}
				}
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->LoadMarketData() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
			}
		}

		private void LoadMarketDataWithGroups(IEnumerable<Global.CashIndexMaster> indexes, string exchangeTree, string groupValue)
		{
			try
			{
				// The queries are deferred, so Count and foreach each run them against the current
				// dictionary. A null sequence makes Count throw, which is logged and adds nothing.
				if (indexes.Count<Global.CashIndexMaster>() > 0)
				{
					foreach (Global.CashIndexMaster indexmst in indexes)
					{
						if (indexmst.IndexName.Trim().Contains("NSE SENSEX"))
						{
							// The rename is written to the enumerated master object, so it stays
							// on the Global.MarketData entry.
							indexmst.IndexName = indexmst.IndexName.Trim().Replace("NSE SENSEX", "SCRIP - SCRIP - SENSEX");
						}
						// The cap is checked before adding. With five matches, three rows are
						// added and the fourth shows the More text; with exactly three, no More
						// text appears.
						if (this.results.Count == 3 && !this.IsMoreClick)
						{
							this.IsMoreTextVisible = Visibility.Visible;
							break;
						}
						this.results.Add(new SS_MarketWatchModel
						{
							SymbolName = indexmst.IndexName,
							ExchangeTree = exchangeTree,
							ExpandGroupValue = groupValue
						});
					}
				}
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->LoadMarketDataWithGroups() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
			}
		}

		private void LoadFOMarketData(string marketWatchName)
		{
			try
			{
				foreach (FOPredefineMktWatch fOPredefineMktWatch in Enum.GetValues(typeof(FOPredefineMktWatch)))
				{
					// The count includes index rows added earlier in the same update, so once
					// there are three index rows no F&O row is added.
					if (this.results.Count == 3 && !this.isMoreClick)
					{
						this.IsMoreTextVisible = Visibility.Visible;
						break;
					}
					string value = fOPredefineMktWatch.GetDescription<FOPredefineMktWatch>();
					if (marketWatchName.IsNullOrEmptyWithTrim())
					{
						this.results.Add(new SS_MarketWatchModel
						{
							SymbolName = value,
							ExchangeTree = "F&O"
						});
					}
					else if (value == marketWatchName)
					{
						this.results.Add(new SS_MarketWatchModel
						{
							SymbolName = value,
							ExchangeTree = "F&O"
						});
					}
				}
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->LoadMarketDataWithGroups() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
			}
		}

		public void ClearResult()
		{
			this.results.Clear();
			this.InputData = null;
			this.IsMoreClick = false;
			this.RefreshVisibility();
		}

		/// <summary>
		/// Returns the first input module named PREDEFINEDMARKETWATCH or MARKETWATCH, or null when
		/// there is no input, no modules, no match or an exception.
		/// </summary>
		private SearchModule FetchSearchModule()
		{
			try
			{
				if (this.InputData != null && this.InputData.Modules.Count > 0)
				{
					return (from m in this.InputData.Modules
					where m.ModuleName == SS_Modules.PREDEFINEDMARKETWATCH || m.ModuleName == SS_Modules.MARKETWATCH
					select m).FirstOrDefault<SearchModule>();
				}
				return null;
			}
			catch (Exception ex)
			{
				SSUtility.Log("Exception in ZLJ->FetchSearchModule() - " + ex.Message + " ||STACK TRACE:" + ex.StackTrace, LogType.Exception);
				return null;
			}
		}
	}
}
