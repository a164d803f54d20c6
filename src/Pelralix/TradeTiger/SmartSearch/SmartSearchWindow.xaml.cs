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
  public partial class SmartSearchWindow : Window
  {
    private SmartSearchViewModel _objViewModel;
    private Thread _updatePriceThread;
    private CQueue<Tick> pri = new CQueue<Tick>("SmartSearchPriceQueue");

    private SmartSearchWindow()
    {
      this.InitializeComponent();
      this._objViewModel = new SmartSearchViewModel();
      this.DataContext = (object) this._objViewModel;
    }

    public void Dispose()
    {
    }

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        if (e.ButtonState != MouseButtonState.Pressed)
          return;
        this.DragMove();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.Fire_Exception((object) this, "Error:" + ex.ToString());
      }
    }

    private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
    }

    private void btnPrev_Click(object sender, RoutedEventArgs e)
    {
      this.PerformSearch();
    }

    private void PerformSearch()
    {
      try
      {
        ScripSearchModule scripSearchModule = this._objViewModel.SearchResult.OfType<MarketSearchRegion>().FirstOrDefault<MarketSearchRegion>().Modules.ElementAt<IModule>(0) as ScripSearchModule;
        if (scripSearchModule == null)
          return;
        SSUtility.PerformSearch(scripSearchModule, SS_ColumnType.ALL);
      }
      catch (Exception ex)
      {
        SSUtility.Log("[btnPrev_Click] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private void btnNext_Click(object sender, RoutedEventArgs e)
    {
      this.SearchATMIVScrip();
    }

    private void SearchATMIVScrip()
    {
      try
      {
        ScripSearchModule scripSearchModule = this._objViewModel.SearchResult.OfType<MarketSearchRegion>().FirstOrDefault<MarketSearchRegion>().Modules.ElementAt<IModule>(0) as ScripSearchModule;
        if (scripSearchModule == null)
          return;
        SSUtility.PerformSearch(scripSearchModule, SS_ColumnType.ATM);
      }
      catch (Exception ex)
      {
        SSUtility.Log("[btnNext_Click] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private static void ApplyAnimation(GridViewColumn Column, double From, double To)
    {
      try
      {
        DoubleAnimation timeline = new DoubleAnimation();
        timeline.From = new double?(From);
        timeline.To = new double?(To);
        timeline.Duration = new Duration(TimeSpan.FromSeconds(0.3));
        Storyboard storyboard = new Storyboard();
        storyboard.Children.Add((Timeline) timeline);
        Storyboard.SetTarget((DependencyObject) timeline, (DependencyObject) Column);
        Storyboard.SetTargetProperty((DependencyObject) timeline, new PropertyPath((object) GridViewColumn.WidthProperty));
        storyboard.Begin();
      }
      catch (Exception ex)
      {
        SSUtility.Log("[ApplyAnimation] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    private SS_Modules GetSmartSearchModule(int SelectedIndex)
    {
      try
      {
        switch (SelectedIndex)
        {
          case 0:
            return SS_Modules.SCRIP;
          case 1:
            return SS_Modules.CURRSCRIP;
          case 2:
            return SS_Modules.DPSR;
          case 3:
            return SS_Modules.NETPOSITION;
          case 4:
            return SS_Modules.ORDERBOOK;
          case 5:
            return SS_Modules.STOCKIDEA;
          case 6:
            return SS_Modules.ALPHADELIVERYPICKS;
          case 7:
            return SS_Modules.DERIVATIVECALLS;
          case 8:
            return SS_Modules.MOMENTUM;
          case 9:
            return SS_Modules.SMARTCHART;
          case 10:
            return SS_Modules.MID;
          case 11:
            return SS_Modules.CTFT;
          case 12:
            return SS_Modules.INTRADAYCALL;
          case 13:
            return SS_Modules.NEWS;
          case 14:
            return SS_Modules.CORPORATEACTIONS;
          case 15:
            return SS_Modules.EARNINGS;
          case 16:
            return SS_Modules.MACROEVENTS;
          case 17:
            return SS_Modules.UPCOMINGIPO;
          case 18:
            return SS_Modules.OPENNOWIPO;
          case 19:
            return SS_Modules.TOBELISTEDIPO;
          case 20:
            return SS_Modules.NEWLISTINGIPO;
          case 21:
            return SS_Modules.TOOLS;
          case 22:
            return SS_Modules.FAQ;
          case 23:
            return SS_Modules.STOCKIDEAALL;
          case 24:
            return SS_Modules.STOCKIDEANEW;
          default:
            return SS_Modules.NONE;
        }
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SetCommonScripTypeSelection] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return SS_Modules.NONE;
      }
    }

    private SS_ModuleType GetModuleTypeFromModuleName(string ModuleName)
    {
      try
      {
        if (ModuleName != null)
        {
          switch (ModuleName)
          {
            case "SCRIP":
              return SS_ModuleType.Scrip;
            case "CURRSCRIP":
              return SS_ModuleType.CurrScrip;
            case "DPSR":
              return SS_ModuleType.Dpsr;
            case "NPSR":
              return SS_ModuleType.NetPosition;
            case "OBSR":
              return SS_ModuleType.OrderBook;
          }
        }
        return SS_ModuleType.None;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[GetModuleTypeFromModuleName] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
        return SS_ModuleType.None;
      }
    }

    public bool GetSearchWndState()
    {
      return this._objViewModel.IsMinimized;
    }

    public void SetSearchWndState(bool isMinimized)
    {
      this._objViewModel.IsMinimized = isMinimized;
    }

    public static void LogExceptionNInfo(object logData, LogType logType = LogType.Exception)
    {
      if (logType != LogType.Exception)
      {
        if (logType != LogType.Informatiom)
          return;
        GeneralEvents.Reference.Fire_MyMessageBox(null, string.Format(Constants.AppName + " [SSInfo] " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "\n{0}\n", logData));
      }
      else
        GeneralEvents.Reference.Fire_Exception(null, string.Format(Constants.AppName + " [SSError] " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "\n{0}\n", logData));
    }

    public void SetPopupLocation()
    {
      try
      {
        double horizontalOffset = this.popupFilterList.HorizontalOffset;
        this.popupFilterList.HorizontalOffset = horizontalOffset + 1.0;
        this.popupFilterList.HorizontalOffset = horizontalOffset;
      }
      catch (Exception ex)
      {
        SSUtility.Log("[SetPopupLocation]" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public bool IsSearchPopupOpen()
    {
      return this._objViewModel.IsPopupOpen;
    }

    private void SmartSearchControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        switch (Keyboard.Modifiers)
        {
          case ModifierKeys.Alt:
            if (e.Key != Key.Space)
              break;
            e.Handled = true;
            break;
          case ModifierKeys.Control:
            if (e.Key != Key.Insert)
              break;
            if (this.Topmost)
            {
              this.Topmost = false;
              this.Hide();
            }
            e.Handled = true;
            break;
        }
      }
      catch (Exception ex)
      {
        SSUtility.Log("[KeyDown] \n" + ex.Message + "\n" + ex.StackTrace, LogType.Exception);
      }
    }

    public Thread UpdatePriceThread
    {
      get
      {
        return this._updatePriceThread;
      }
      set
      {
        this._updatePriceThread = value;
      }
    }
  }
}
