/*
 * Shortcut and helper logic for the smart search view model. It switches the window between
 * minimized and expanded, moves keyboard focus to the search box, and re-runs searches in the
 * selected regions. It also turns a chosen search result into a market watch item or an order.
 * Most methods read and write the shared SearchRegionList, SearchText and visibility/enable flags,
 * so what they do depends on state that other parts of the class have set. Region-level work goes
 * through IsSelectedModule and each region's UIElements, whose Execute calls do the searching.
 * Each method with a body catches its own exceptions, logs them through SSUtility.Log and returns
 * null or nothing instead of rethrowing.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Interop;
using System.Data;

using System.Data.Common;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Interactivity;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Media;
using Brushes = System.Windows.Media.Brushes;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
  public partial class SmartSearchViewModel : INotifyPropertyChanged
  {
    #region Function Definitation for Modules

    /// <summary>
    /// To minimize or maximize smart search plugin window
    /// </summary>
    /// <param name="IsMinimize"></param>
    void MinimizeOrMaximizeWindow(Boolean IsMinimize)
    {
      // The options panel and the search bar take opposite visibility: minimizing (true) hides the
      // options and shows the bar, and expanding does the reverse.
      try
      {
        IsSearchOptionVisible = !IsMinimize;
        IsSearchBarVisible = IsMinimize;
        // IsSearchBoxEnable is assigned twice and only the second value stays, so the box ends
        // enabled when expanding and disabled when minimizing.
        IsSearchBoxEnable = IsMinimize;
        IsSearchBoxEnable = !IsMinimize;

        // SSUtility is told about the new state only after the local flags above have been
        // updated.
        SSUtility.OnSmartSearchWndMinimized(IsMinimize);

        // IsWindowRepositionRequired mirrors IsSmartSearchReOpened: a reopened window requests
        // repositioning, and any other call clears the request.
        if (IsSmartSearchReOpened)
        {
          IsWindowRepositionRequired = true;
        }
        else
        {
          IsWindowRepositionRequired = false;
        }
      }
      catch (Exception objEx)
      {
        // The failure is logged with its message and stack trace and not rethrown, so the caller
        // sees no error and the flags keep whatever values were set before the exception.
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
      }
    }

    /// <summary>
    /// To set focus for search textbox
    /// </summary>
    public void SetFocusOnSearchTextBox()
    {
      try
      {
        // The options list is closed before the search box is re-enabled, so focus moves away from
        // the options.
        if (IsSearchOptionVisible)
        {
          IsSearchOptionVisible = false;
        }
        // Setting false before true makes the property change even when it was already true, so
        // any setter or binding logic that reacts only to a changed value runs again.
        IsSearchBoxEnable = false;
        IsSearchBoxEnable = true;
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
      }
    }

    /// <summary>
    /// Same steps as SetFocusOnSearchTextBox, plus a false-then-true pulse on IsSearchBoxFocus.
    /// </summary>
    public void SetSearchFocusFromShortcuts()
    {
      try
      {
        if (IsSearchOptionVisible)
        {
          IsSearchOptionVisible = false;
        }
        IsSearchBoxEnable = false;
        IsSearchBoxEnable = true;
        // Pulsing the focus flag re-requests focus even if the flag was already true from an
        // earlier call.
        IsSearchBoxFocus = false;
        IsSearchBoxFocus = true;
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
      }
    }

    /// <summary>
    /// To set loading screen visibility according to requstion of all modules
    /// </summary>
    void SetLoadingScreen()
    {
      try
      {
        // A null or empty search text takes the else branch and only expands the scrip region; a
        // non-empty text re-runs the searches.
        if (!string.IsNullOrEmpty(SearchText))
        {
          // Nothing is re-run until at least one region has already sent a request, so a list that
          // has not searched yet stays idle.
          if(SearchRegionList.Any(Region => Region.IsRequestSent == true))
          {
            for (int iRegionIndex = 0; iRegionIndex < SearchRegionList.Count; iRegionIndex++)
            {
              SmartSearchRegion Region = SearchRegionList[iRegionIndex];
              // Holding, DPSR, order book, net position, reports and scrip regions are skipped
              // here; only the remaining region types are refreshed, and only when selected.
              if ((!(Region is SS_HoldingModel)) && (!(Region is SS_DpsrRegion)) && (!(Region is SS_OrderBookRegion)) && (!(Region is SS_NetPositionRegion)) && (!(Region is SS_ReportsModel)) && (!(Region is SS_ScripRegion)))
              {
                if (IsSelectedModule(Region))
                {
                  // A new order region prepares its data before its options execute.
                  if (Region is SS_NewOrderModel)
                  {
                    (Region as SS_NewOrderModel).ProcessData();
                  }

                  for (int iOptIndex = 0; iOptIndex < Region.UIElements.Count; iOptIndex++)
                  {
                    // Each option is re-executed with the current text and its own IsDataLoading
                    // flag, rather than the fixed true that ChangeSelectedScreen passes.
                    Region.UIElements[iOptIndex].Execute(SearchText, Region.UIElements[iOptIndex].IsDataLoading);
                  }
                }
              }
            }
          }
        }
        else
        {
          // FirstOrDefault yields null when the list holds no scrip region; the call on it then
          // throws, and the catch below logs the exception.
          SearchRegionList.OfType<SS_ScripRegion>().FirstOrDefault().ExpandRegionByDefault(SearchText);
        }
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
      }
    }
    #endregion

    #region Function Definition to get selected screen helper
    /// <summary>
    /// To set default module activation
    /// </summary>
    IModule DefaultModuleActivation()
    {
      try
      {
        // The result stays null when no region is flagged as default.
        IModule Module = null;
        if(SearchRegionList.Any(Region => Region.IsDefaultModule == true))
        {
          // Flattens the options of all default regions and takes the first option that is also
          // flagged default. For example, a default region with options x (not default) and y
          // (default) returns y, and default regions with no default option give null.
          Module = SearchRegionList.Where(Region => Region.IsDefaultModule == true).
                                    SelectMany(Region =>Region.UIElements, (Region, Options) => new { Region, Options }).
                                    Where(v => v.Options.IsDefaultModule == true).
                                    Select(OptX => OptX.Options).FirstOrDefault();

        }
        return Module;
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
        // A failure also yields null, so callers get the same result for an error as for having no
        // default module.
        return null;
      }
    }

    /// <summary>
    /// To change selected screen
    /// </summary>
    /// <param name="ObjModuleName"></param>
    void ChangeSelectedScreen(object ObjModuleName)
    {
      try
      {
        SS_Modules SelectedModule = SS_Modules.NONE;
        // The argument is turned into a string and parsed by name into SS_Modules. A parsed value
        // of NONE ends the call.
        bool IsParsedSuccessfully = Enum.TryParse<SS_Modules>(Convert.ToString(ObjModuleName), out SelectedModule);
        if (SelectedModule == SS_Modules.NONE)
        {
          return;
        }
        // Nothing runs unless at least one region is marked selected.
        if (SearchRegionList.Any(Region => Region.IsSelected == true))
        {
          // Only a null search text stops the call; an empty string still executes the matching
          // options.
          if (SearchText == null)
          {
            return;
          }
          for (int iRegnCnt = 0; iRegnCnt < SearchRegionList.Count; iRegnCnt++)
          {
            SmartSearchRegion Region = SearchRegionList[iRegnCnt];
            // Holding regions are excluded, and every other region is used only when
            // IsSelectedModule accepts it.
            if (!(Region is SS_HoldingModel))
            {
              if (IsSelectedModule(Region))
              {
                for (int iOptCnt = 0; iOptCnt < Region.UIElements.Count; iOptCnt++)
                {
                  // Per region, only the first option whose Module matches is executed, with true
                  // as the second argument. Several regions can still each execute one matching
                  // option.
                  if (Region.UIElements[iOptCnt].Module == SelectedModule)
                  {
                    Region.UIElements[iOptCnt].Execute(SearchText, true);
                    break;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
      }
    }
    #endregion

    #region Function Definition For Keyboard Event Trigger
    /// <summary>
    /// To trigger the keyboard events defined in smart search for speed trade/normal trader
    /// </summary>
    /// <param name="e"></param>
    private void CtrlKeyDnTrigger(KeyEventArgs e)
    {
    }
    #endregion

    #region Function Definition Functional Regions
    /// <summary>
    /// To maintain scrip model details
    /// </summary>
    /// <param name="objModule"></param>
    MarketWatchItem ScripModelFormulator(IModule objModule)
    {
      try
      {
        // The item starts empty and each module case fills in ScripCode and Exchange; cases that
        // match nothing leave it as created.
        MarketWatchItem objMwi = new MarketWatchItem();
        switch (objModule.Module)
        {
          case SS_Modules.SCRIP:
            // objHolding is the module itself cast to the holding option type. It is null for
            // other module types, which sends them down the non-holding paths below.
            SS_HoldingOptionModel objHolding = objModule as SS_HoldingOptionModel;
            SS_ScripModel objEqModel = objModule.Model as SS_ScripModel;
            // If the model is not an SS_ScripModel, this case sets nothing and the item goes on
            // with its initial values.
            if (objEqModel != null)
            {
              switch (objEqModel.ScripType)
              {
                case ScripType.EQ:
                  // For equity, the first strike field greater than -1 decides the code, checked
                  // in the order StrikePrice, BseStrikePrice, NseStrikePrice. For example,
                  // StrikePrice -1 and BseStrikePrice 5 give BCScripcode on BSE, and all three at
                  // -1 set nothing.
                  if (objEqModel.StrikePrice > -1)
                  {
                    if (objHolding != null)
                    {
                      // A holding option in the ALL detail view uses FSCode on NSE; the break
                      // leaves the ScripType switch at once, skipping the NSE_E assignment below.
                      if (objHolding.DetailViewType == SS_ColumnType.ALL)
                      {
                        objMwi.ScripCode = objEqModel.FSCode;
                        objMwi.Exchange = ExchangeNames.NSE;
                        break;
                      }
                    }
                    objMwi.ScripCode = objEqModel.NCScripCode;
                    objMwi.Exchange = ConstantStrings.NSE_E;
                  }
                  else if (objEqModel.BseStrikePrice > -1)
                  {
                    objMwi.ScripCode = objEqModel.BCScripcode;
                    objMwi.Exchange = ExchangeNames.BSE;
                  }
                  else if (objEqModel.NseStrikePrice > -1)
                  {
                    objMwi.ScripCode = objEqModel.NCScripCode;
                    objMwi.Exchange = ConstantStrings.NSE_E;
                  }
                  break;
                case ScripType.NSEFU:
                  // For NSEFU, a holding option in the ALL view checks StrikePrice and uses FSCode
                  // on NSE. Every other module checks FutStrikePrice and uses NCScripCode on
                  // NSE_E.
                  if (objHolding != null)
                  {
                    if (objHolding.DetailViewType == SS_ColumnType.ALL)
                    {
                      if (objEqModel.StrikePrice == -1)
                      {
                        // A strike of -1 is treated as an invalid contract: the user sees the
                        // invalid-scrip error and null is returned, so no ExchangeCode or ScripKey
                        // is built.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
                  GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                  CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return null;
                      }
                      objMwi.ScripCode = objEqModel.FSCode;
                      objMwi.Exchange = ExchangeNames.NSE;
                      break;
                    }
                  }
                  if (objEqModel.FutStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
              GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
              CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objEqModel.NCScripCode;
                  objMwi.Exchange = ConstantStrings.NSE_E;
                  break;
                case ScripType.BSEIN:
                  // BSEIN, NSEIN, NSEOI and NSECO follow one pattern. A -1 in the type's own
                  // strike field aborts with the same error. Otherwise the matching code is used:
                  // BCScripcode on BSE, or NCScripCode, OptScripCode or CallScripCode on NSE_E.
                  if (objEqModel.BseStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
                    GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objEqModel.BCScripcode;
                  objMwi.Exchange = ExchangeNames.BSE;
                  break;
                case ScripType.NSEIN:
                  if (objEqModel.NseStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
                    GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objEqModel.NCScripCode;
                  objMwi.Exchange = ConstantStrings.NSE_E;
                  break;
                case ScripType.NSEOI:
                  if (objEqModel.OptStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
              GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
              CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objEqModel.OptScripCode;
                  objMwi.Exchange = ConstantStrings.NSE_E;
                  break;
                case ScripType.NSECO:
                  if (objEqModel.CallStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
              GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
              CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objEqModel.CallScripCode;
                  objMwi.Exchange = ConstantStrings.NSE_E;
                  break;
                // Other scrip types leave the item unfilled but still reach the key computation
                // after the outer switch.
                default:
                  break;
              }
            }
            break;
          // Currency scrips use the same -1 rules but map to NSE_CD with FSCode or BSE_CD with
          // CDScripCode. For equity, StrikePrice is checked before CDStrikePrice, and if both are
          // -1 nothing is set.
          case SS_Modules.CURRSCRIP:
            SS_ScripModel objCuModel = objModule.Model as SS_ScripModel;
            if (objCuModel != null)
            {
              switch (objCuModel.ScripType)
              {
                case ScripType.EQ:
                  if (objCuModel.StrikePrice > -1)
                  {
                    objMwi.ScripCode = objCuModel.FSCode;
                    objMwi.Exchange = ConstantStrings.NSE_CD;
                  }
                  else if (objCuModel.CDStrikePrice > -1)
                  {
                    objMwi.ScripCode = objCuModel.CDScripCode;
                    objMwi.Exchange = ConstantStrings.BSE_CD;
                  }
                  break;
                case ScripType.NSEFU:
                  if (objCuModel.StrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
              GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
              CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objCuModel.FSCode;
                  objMwi.Exchange = ConstantStrings.NSE_CD;
                  break;
                case ScripType.BSEIN:
                  if (objCuModel.CDStrikePrice == -1)
                  {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(ConstantStrings.MsgInvalidScripFO,
              GlobalReferences.World, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
              CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return null;
                  }
                  objMwi.ScripCode = objCuModel.CDScripCode;
                  objMwi.Exchange = ConstantStrings.BSE_CD;
                  break;

                default:
                  break;
              }
            }
            break;
          case SS_Modules.DPSR:
            SS_DpsrModel objMIModel = objModule.Model as SS_DpsrModel;
            if (objMIModel != null)
            {
              // The DPSR row's scrip code is converted to a company code through the exchange code
              // of its exchange name.
              objMwi.ScripCode = GlobalReferences.GetCompanyCode(GlobalReferences.GetExchangeCode(objMIModel.Exchange), objMIModel.ScripCode);
              objMwi.Exchange = objMIModel.Exchange;
            }
            break;
          case SS_Modules.NETPOSITION:
            SS_NetPositionModel objNPModel = objModule.Model as SS_NetPositionModel;
            if (objNPModel != null)
            {
              // Net position rows already carry the company code and exchange, so both are copied
              // as they are.
              objMwi.ScripCode = objNPModel.CompanyCode;
              objMwi.Exchange = objNPModel.Exchange;
            }
            break;
          case SS_Modules.ORDERBOOK:
            SS_OrderBookModel objOBModel = objModule.Model as SS_OrderBookModel;
            if (objOBModel != null)
            {
              // NSE and BSE order book rows go through the same company-code lookup, and
              // NSE_E/BSE_E rows copy their CompanyCode. Any other exchange leaves ScripCode
              // unset, but the exchange is still copied.
              switch (objOBModel.Exchange)
              {
                case ExchangeNames.NSE:
                case ExchangeNames.BSE:
                  objMwi.ScripCode = GlobalReferences.GetCompanyCode(GlobalReferences.GetExchangeCode(objOBModel.Exchange), objOBModel.ScripCode);
                  break;
                case ConstantStrings.NSE_E:
                case ConstantStrings.BSE_E:
                  objMwi.ScripCode = objOBModel.CompanyCode;
                  break;
              }
              objMwi.Exchange = objOBModel.Exchange;
            }
            break;
          // Reports and new order modules add nothing, leaving the item with its initial values.
          case SS_Modules.REPORTS:
            break;
          case SS_Modules.NEWORDER:
            break;
        }

        // ExchangeCode and ScripKey are computed for every path that reaches this point, even when
        // no branch set Exchange or ScripCode.
        objMwi.ExchangeCode = Global.Utility.GetExchangeCode(objMwi.Exchange).ToString();
        // The key is built from ExchangeCode, so this line must come after the one above.
        objMwi.ScripKey = GlobalReferences.GetScripKey(objMwi.ExchangeCode, objMwi.ScripCode);
        return objMwi;
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
        // Any exception, including a null objModule, ends in a logged error and a null item.
        return null;
      }
    }

    #endregion

    #region Helper Function Definition for Order Placement

    /// <summary>
    /// Turns a smart search action and its row data into an order: the action decides which row
    /// type objData must be, and the row's exchange decides which builder runs. Returns null when
    /// objData is not that type, when the exchange or action has no case, or on an exception.
    /// </summary>
    IOrder OrderParameterFillUp(SS_ActionType BuySell, Object objData)
    {
      IOrder Order = null;
      try
      {
        switch (BuySell)
        {
          case SS_ActionType.Buy:
          case SS_ActionType.Sell:
            MarketWatchItem ObjMi = objData as MarketWatchItem;
            if (ObjMi != null)
            {
              // Buy and Sell share one builder: a default cash order for the item's exchange, with
              // Symbol copied and the side set from the action.
              Order = GlobalReferences.GetOrderData(GlobalReferences.GetGlobalExchangeDetailsByRemarks(ObjMi.Exchange), AdvOrderType.DEFAULT, null, ProductType.CASH);
              Order.Symbol = ObjMi.Symbol;
              Order.BuySell = BuySell == SS_ActionType.Buy ? BuySellType.BUY : BuySellType.SELL;
            }
            break;

          case SS_ActionType.SquareOff:
          case SS_ActionType.AddToPosition:
            SS_NetPositionModel ObjNPOM = objData as SS_NetPositionModel;
            if (ObjNPOM != null)
            {
              // On NSE or BSE, square-off and add-to-position both go to AddToPosition, which
              // receives the action to tell them apart.
              switch (ObjNPOM.Exchange)
              {
                case ExchangeNames.NSE:
                case ExchangeNames.BSE:
                  Order = AddToPosition(BuySell, ObjNPOM);
                  break;

                case ConstantStrings.NSE_E:
                case ConstantStrings.BSE_E:
                case ConstantStrings.NSE_CD:
                case ConstantStrings.BSE_CD:
                  // On NSE_E, BSE_E, NSE_CD and BSE_CD only square-off builds an order, through
                  // the square-off report overload with OrderInvoke.BUY; add-to-position on these
                  // exchanges returns null.
                  if (BuySell == SS_ActionType.SquareOff)
                  {
                    Order = OrderParameterFillUp(ReportsName.SquareOffReport, objData, OrderType.DEFAULT, OrderInvoke.BUY, false);
                  }
                  break;
              }
            }
            break;

          case SS_ActionType.Cancel:
          case SS_ActionType.Modify:
            SS_OrderBookModel ObjOBM = objData as SS_OrderBookModel;
            //Common Properties
            OrderType OT = BuySell == SS_ActionType.Modify ? OrderType.AMENDED : OrderType.CANCEL;
            // Modify is sent as an AMENDED order and Cancel as CANCEL, and both use
            // OrderInvoke.MODIFY below.
            if (ObjOBM != null)
            {
              // NSE and BSE rows pass the row's Type1 and exchange to the four-argument overload.
              // The four exchanges below pass the whole row to the order book report overload, and
              // any other exchange returns null.
              switch (ObjOBM.Exchange)
              {
                case ExchangeNames.NSE:
                case ExchangeNames.BSE:
                  Order = OrderParameterFillUp(OT, ObjOBM.Type1, ObjOBM.Exchange, OrderInvoke.MODIFY);
                  break;

                case ConstantStrings.NSE_E:
                case ConstantStrings.BSE_E:
                case ConstantStrings.NSE_CD:
                case ConstantStrings.BSE_CD:
                  Order = OrderParameterFillUp(ReportsName.OrderBookReports, objData, OT, OrderInvoke.MODIFY, false);
                  break;
              }
            }
            break;//OrderBook Section...
        }
        // Any action type without a case returns null here.
        return Order;
      }
      catch (Exception objEx)
      {
        SSUtility.Log(ConstantStrings.ClassName + ConstantStrings.ParameterizedConstructor_Method1
          + ConstantStrings.Exception + objEx.Message
          + Constants.StackTrace + objEx.StackTrace, LogType.Exception);
        return null;
      }
    }

    #endregion
  }
}
