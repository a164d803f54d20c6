using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.SmartSearch
{
  // SmartSearchWindow's members of another version of the search regions: nothing calls, names or wires them.
  public partial class SmartSearchWindow : Window
  {
    private IModule GetActiveModule()
    {
      try
      {
        if (this._objViewModel.LstSelectedRegion.Any<SmartSearchRegion>((Func<SmartSearchRegion, bool>) (obj => obj.Visibility == Visibility.Visible && obj.GetType() == typeof (ScripSearchRegion))))
        {
          IModule module = this._objViewModel.LstSelectedRegion.Where<SmartSearchRegion>((Func<SmartSearchRegion, bool>) (obj => obj.Visibility == Visibility.Visible)).SelectMany<SmartSearchRegion, IModule, Tuple<SmartSearchRegion, IModule>>((Func<SmartSearchRegion, IEnumerable<IModule>>) (obj => obj.LstModules), (Func<SmartSearchRegion, IModule, Tuple<SmartSearchRegion, IModule>>) ((obj, lvItems) => new Tuple<SmartSearchRegion, IModule>(obj, lvItems))).Where<Tuple<SmartSearchRegion, IModule>>((Func<Tuple<SmartSearchRegion, IModule>, bool>) (itemTuple => itemTuple.Item2.LstSelectedItems != null)).Select<Tuple<SmartSearchRegion, IModule>, IModule>((Func<Tuple<SmartSearchRegion, IModule>, IModule>) (itemTuple => itemTuple.Item2)).FirstOrDefault<IModule>();
          if (module != null)
            return module;
        }
        return (IModule) null;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[GetActiveModule] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return (IModule) null;
      }
    }

    private void OpenModule(ISearchResult obj, SS_Modules Module)
    {
      try
      {
        if (Module != SS_Modules.DPSR)
          return;
        SS_DpsrModel ssDpsrModel = obj as SS_DpsrModel;
        if (ssDpsrModel == null)
          return;
        SSUtility.OnOpenReports(ReportsName.SECURITYWISEINQ, false, ssDpsrModel.ScripName, ssDpsrModel.Isin);
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SearchControl_OpenModuleClick] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void EnQPriceTick(Tick tick)
    {
      if (tick == null)
        return;
      this.ProcessSearchQ(tick);
    }

    private void ProcessPQ()
    {
      while (true)
      {
        try
        {
          Tick tick = this.pri.Deq();
          if (tick == null)
          {
            this.pri = (CQueue<Tick>) null;
            break;
          }
          this.ProcessSearchQ(tick);
        }
        catch (Exception ex)
        {
          SSUtility.Log("[ProcessPriceQ] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        }
      }
    }

    private void ProcessSearchQ(Tick tick)
    {
      try
      {
        if (!this._objViewModel.IsPopupOpen)
          return;
        if (this.Dispatcher.CheckAccess())
          this.RefreshSearch(tick);
        else
          this.Dispatcher.Invoke(DispatcherPriority.Normal, (Delegate) new ThreadStart(() => this.RefreshSearch(tick)));
      }
      catch (Exception ex)
      {
        SSUtility.Log("[ProcessSearchQ] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private void RefreshSearch(Tick tick)
    {
      try
      {
        foreach (SmartSearchRegion smartSearchRegion in (IEnumerable<SmartSearchRegion>) this._objViewModel.LstSelectedRegion)
        {
          if (smartSearchRegion is MarketSearchRegion)
          {
            switch (tick.Exchange)
            {
              case Constants.ExCode.NSE:
              case Constants.ExCode.BSE:
              case Constants.ExCode.FNO:
              case Constants.ExCode.SLBM:
                (smartSearchRegion.LstModules.ElementAt<IModule>(0) as ScripSearchModule)?.RefreshSearchResult(tick);
                continue;
              case Constants.ExCode.NCDEX:
              case Constants.ExCode.NCX:
              case Constants.ExCode.MCX:
                (smartSearchRegion.LstModules.ElementAt<IModule>(1) as CurrencyScripSearchModule)?.RefreshSearchResult(tick);
                continue;
              default:
                continue;
            }
          }
        }
      }
      catch (Exception ex)
      {
        SSUtility.Log("[ProcessSearchQ] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private void SetLatestScrip()
    {
      try
      {
        if (!this._objViewModel.LstSelectedRegion.Any<SmartSearchRegion>((Func<SmartSearchRegion, bool>) (obj => obj.Visibility == Visibility.Visible)))
          return;
        ISearchResult searchResult = this._objViewModel.LstSelectedRegion.Where<SmartSearchRegion>((Func<SmartSearchRegion, bool>) (obj => obj.GetType() == typeof (ScripSearchRegion) && obj.Visibility == Visibility.Visible)).SelectMany<SmartSearchRegion, IModule, Tuple<SmartSearchRegion, IModule>>((Func<SmartSearchRegion, IEnumerable<IModule>>) (obj => obj.LstModules), (Func<SmartSearchRegion, IModule, Tuple<SmartSearchRegion, IModule>>) ((obj, lvItems) => new Tuple<SmartSearchRegion, IModule>(obj, lvItems))).Where<Tuple<SmartSearchRegion, IModule>>((Func<Tuple<SmartSearchRegion, IModule>, bool>) (itemTuple => itemTuple.Item2.LstSelectedItems != null)).Select<Tuple<SmartSearchRegion, IModule>, ISearchResult>((Func<Tuple<SmartSearchRegion, IModule>, ISearchResult>) (itemTuple => itemTuple.Item2.LstSelectedItems)).FirstOrDefault<ISearchResult>();
        if (searchResult == null || searchResult.SelectedCellIndex <= -1)
          return;
        searchResult.SelectedCellIndex = -1;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[UpdateSearchLatestScrip] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private MarketWatchItem GetMarketWatchItem(SS_ScripModel scripData)
    {
      try
      {
        MarketWatchItem marketWatchItem = new MarketWatchItem();
        switch ((int) scripData.DataType)
        {
          case 1:
            if ((double) scripData.BPrice1 > -1.0)
            {
              marketWatchItem.ScripExchange = scripData.Exchange;
              marketWatchItem.BuySell = "Buy";
              break;
            }
            if ((double) scripData.SPrice1 > -1.0)
            {
              marketWatchItem.ScripExchange = scripData.TotalSellVolume;
              marketWatchItem.BuySell = "Sell";
              break;
            }
            break;
          case 2:
            if ((double) scripData.BPrice1 == -1.0)
            {
              CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
              return (MarketWatchItem) null;
            }
            marketWatchItem.ScripExchange = scripData.Exchange;
            marketWatchItem.BuySell = "Buy";
            break;
          case 3:
            if ((double) scripData.SPrice1 == -1.0)
            {
              CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
              return (MarketWatchItem) null;
            }
            marketWatchItem.ScripExchange = scripData.TotalSellVolume;
            marketWatchItem.BuySell = "Sell";
            break;
        }
        marketWatchItem.TokenNo = Convert.ToInt64(marketWatchItem.ScripExchange);
        marketWatchItem.ScripLongName = string.Concat(marketWatchItem.Exchange, marketWatchItem.ScripCode);
        return marketWatchItem;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[GetMarketWatchItem] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return (MarketWatchItem) null;
      }
    }

    private MarketWatchItem GetMarketWatchItem(IModule Iobj)
    {
      try
      {
        MarketWatchItem marketWatchItem = new MarketWatchItem();
        switch (Iobj.Module)
        {
          case SS_Modules.SCRIP:
            ScripSearchModule scripSearchModule = Iobj as ScripSearchModule;
            SS_ScripModel scripData1 = Iobj.LstSelectedItems as SS_ScripModel;
            if (scripData1 == null)
              break;
            switch ((int) scripData1.DataType)
            {
              case 1:
                if ((double) scripData1.BPrice1 > -1.0)
                {
                  if (scripSearchModule != null && SSGlobal.GetSelectedColumnType(scripSearchModule) == SS_ColumnType.ALL)
                  {
                    marketWatchItem.ScripExchange = scripData1.Exchange;
                    marketWatchItem.BuySell = "Ask";
                  }
                  else
                  {
                    marketWatchItem.ScripExchange = scripData1.TotalBuyVolume;
                    marketWatchItem.BuySell = "Buy";
                  }
                }
                else if ((double) scripData1.BPrice3 > -1.0)
                {
                  marketWatchItem.ScripExchange = scripData1.TotalSellVolume;
                  marketWatchItem.BuySell = "Sell";
                }
                else if ((double) scripData1.LastTradedPrice > -1.0)
                {
                  marketWatchItem.ScripExchange = scripData1.TotalBuyVolume;
                  marketWatchItem.BuySell = "Buy";
                }
                break;
              case 2:
                if (scripSearchModule != null && SSGlobal.GetSelectedColumnType(scripSearchModule) == SS_ColumnType.ALL)
                {
                  if ((double) scripData1.BPrice1 == -1.0)
                  {
                    CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return (MarketWatchItem) null;
                  }
                  marketWatchItem.ScripExchange = scripData1.Exchange;
                  marketWatchItem.BuySell = "Ask";
                }
                else
                {
                  if ((double) scripData1.SPrice1 == -1.0)
                  {
                    CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return (MarketWatchItem) null;
                  }
                  marketWatchItem.ScripExchange = scripData1.TotalBuyVolume;
                  marketWatchItem.BuySell = "Buy";
                }
                break;
              case 3:
                if ((double) scripData1.BPrice3 == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData1.TotalSellVolume;
                marketWatchItem.BuySell = "Sell";
                break;
              case 4:
                if ((double) scripData1.LastTradedPrice == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData1.TotalBuyVolume;
                marketWatchItem.BuySell = "Buy";
                break;
              case 5:
                if ((double) scripData1.ATMCallsIV == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData1.ATMCallsExchangeToken;
                marketWatchItem.BuySell = "Buy";
                break;
              case 6:
                if ((double) scripData1.ATMPutsIV == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData1.ATMPutsExchangeToken;
                marketWatchItem.BuySell = "Buy";
                break;
            }
            break;
          case SS_Modules.CURRSCRIP:
            SS_ScripModel scripData2 = Iobj.LstSelectedItems as SS_ScripModel;
            if (scripData2 == null)
              break;
            switch ((int) scripData2.DataType)
            {
              case 1:
                if ((double) scripData2.BPrice1 > -1.0)
                {
                  marketWatchItem.ScripExchange = scripData2.Exchange;
                  marketWatchItem.BuySell = "Buy";
                }
                else if ((double) scripData2.SPrice1 > -1.0)
                {
                  marketWatchItem.ScripExchange = scripData2.TotalSellVolume;
                  marketWatchItem.BuySell = "Sell";
                }
                break;
              case 2:
                if ((double) scripData2.BPrice1 == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData2.Exchange;
                marketWatchItem.BuySell = "Buy";
                break;
              case 3:
                if ((double) scripData2.SPrice1 == -1.0)
                {
                  CustomMessageBox.CustomMessageBox.Show("Basket", Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                  return (MarketWatchItem) null;
                }
                marketWatchItem.ScripExchange = scripData2.TotalSellVolume;
                marketWatchItem.BuySell = "Sell";
                break;
            }
            break;
          case SS_Modules.DPSR:
            SS_DpsrModel ssDpsrModel = Iobj.LstSelectedItems as SS_DpsrModel;
            if (ssDpsrModel == null)
              break;
            marketWatchItem.ScripExchange = string.Concat(ssDpsrModel.ScripName.Trim(), ssDpsrModel.Isin);
            marketWatchItem.BuySell = ssDpsrModel.ScripName;
            break;
          case SS_Modules.NETPOSITION:
            SS_NetPositionModel ssNetPositionModel = Iobj.LstSelectedItems as SS_NetPositionModel;
            if (ssNetPositionModel == null)
              break;
            marketWatchItem.ScripExchange = string.Concat(ssNetPositionModel.Exchtoken.Trim(), ssNetPositionModel.LTP);
            marketWatchItem.BuySell = ssNetPositionModel.Exchtoken;
            break;
          case SS_Modules.ORDERBOOK:
            SS_OrderBookModel ssOrderBookModel = Iobj.LstSelectedItems as SS_OrderBookModel;
            if (ssOrderBookModel == null)
              break;
            marketWatchItem.ScripExchange = string.Concat(ssOrderBookModel.NotifyToken.Trim(), ssOrderBookModel.LTP);
            marketWatchItem.BuySell = ssOrderBookModel.NotifyToken;
            break;
        }
        marketWatchItem.TokenNo = Convert.ToInt64(marketWatchItem.ScripExchange);
        marketWatchItem.ScripLongName = string.Concat(marketWatchItem.Exchange, marketWatchItem.ScripCode);
        return marketWatchItem;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[GetMarketWatchItem] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return (MarketWatchItem) null;
      }
    }

    public void UpdateNewsRegion(SS_Modules module)
    {
      try
      {
        if (this._objViewModel.LastActiveModule == null)
          return;
        NewsSearchRegion part = this._objViewModel.LstSelectedRegion.OfType<NewsSearchRegion>().FirstOrDefault<NewsSearchRegion>();
        if (part == null)
          return;
        if (this._objViewModel.LastActiveModule != null)
        {
          switch (module)
          {
            case SS_Modules.NEWS:
              (part.LstModules.ElementAt<IModule>(0) as NewsModule)?.RefreshNews();
              break;
            case SS_Modules.CORPORATEACTIONS:
              (part.LstModules.ElementAt<IModule>(1) as CorporateActionsModule)?.RefreshNews();
              break;
            case SS_Modules.EARNINGS:
              (part.LstModules.ElementAt<IModule>(2) as EarningsModule)?.RefreshNews();
              break;
            case SS_Modules.MACROEVENTS:
              (part.LstModules.ElementAt<IModule>(3) as MacroEventsModule)?.RefreshNews();
              break;
            case SS_Modules.UPCOMINGIPO:
              (part.LstModules.ElementAt<IModule>(4) as UpcomingIpoModule)?.RefreshNews();
              break;
            case SS_Modules.OPENNOWIPO:
              (part.LstModules.ElementAt<IModule>(5) as OpenNowIpoModule)?.RefreshNews();
              break;
            case SS_Modules.TOBELISTEDIPO:
              (part.LstModules.ElementAt<IModule>(6) as ToBeListedIpoModule)?.RefreshNews();
              break;
            case SS_Modules.NEWLISTINGIPO:
              (part.LstModules.ElementAt<IModule>(7) as NewListingIpoModule)?.RefreshNews();
              break;
          }
        }
        part.ClearLastQueryData("News");
      }
      catch (Exception ex)
      {
        SSUtility.Log("[Update News] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private bool CanUpdateNewsModule(SS_Modules module)
    {
      try
      {
        bool flag = false;
        if (this._objViewModel.LastActiveModule.Modules.Count > 0)
        {
          SS_Modules ssModules = this._objViewModel.LastActiveModule.Modules[0].Module;
          switch (ssModules)
          {
            case SS_Modules.NEWS:
              flag = module == SS_Modules.NEWS;
              break;
            case SS_Modules.UPCOMINGIPO:
            case SS_Modules.OPENNOWIPO:
            case SS_Modules.TOBELISTEDIPO:
            case SS_Modules.NEWLISTINGIPO:
              flag = true;
              break;
          }
        }
        return flag;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[get_CanMoveLeft]\n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return false;
      }
    }

    public void UpdateSearchModuleVisibility(bool isloggedIn)
    {
      try
      {
        this._objViewModel.UpdateVisibility(isloggedIn);
      }
      catch (Exception ex)
      {
        SSUtility.Log("[UpdateSearchModuleVisibility] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void UpdateRecentSearchScripList(bool isloggedIn)
    {
      try
      {
        this._objViewModel.UpdateRecentScripList(isloggedIn);
      }
      catch (Exception ex)
      {
        SSUtility.Log("[UpdateRecentSearchScripList] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void SetFocusOnSearchBox()
    {
      try
      {
        this._objViewModel.SetFocusOnSearchBox();
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SetFocusOnSearchBox()]" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void SetSearchFocusFromShortcuts()
    {
      try
      {
        this._objViewModel.SetSearchFocusFromShortcuts();
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SetSearchFocusFromShortcuts()]" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void SetFocusedModule(string LastFocusedWnd)
    {
      try
      {
        if (this._objViewModel == null)
          return;
        this._objViewModel.LastFocusedWindow = LastFocusedWnd;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SetFocusedModule()]" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public void UpdateWorldIndex(WorldIndice worldIndex)
    {
      if (this._objViewModel == null)
        return;
      this._objViewModel.UpdateWorldIndex(worldIndex);
    }

    public void UpdateWorldIndices(ObservableCollection<WorldIndice> worldIndice)
    {
      if (this._objViewModel == null)
        return;
      this._objViewModel.UpdateWorldIndices(worldIndice);
    }
  }
}
