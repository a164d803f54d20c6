/*
 * Closes windows owned by the main window whose title matches a fixed string, and logs any
 * exception instead of letting it escape. Matches are gathered in one pass and closed in a second,
 * so no window is closed while OwnedWindows is being enumerated.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
  public sealed partial class TradeTigerClient
  {








    private void CloseOwnedWindows()
    {
      try
      {
        List<Window> windowsToClose = new List<Window>();
        IEnumerator enumerator = MainWindow.Reference.OwnedWindows.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            Window window = (Window) enumerator.Current;
            if (string.Equals(window.Title, ""))
              windowsToClose.Add(window);
          }
        }
        finally
        {
          // The enumerator is disposed only when it implements IDisposable, as a foreach loop
          // would do.
          IDisposable disposable = enumerator as IDisposable;
          if (disposable != null)
            disposable.Dispose();
        }
        foreach (Window window in windowsToClose)
          window.Close();
      }
      catch (Exception ex)
      {
        // An exception from any Close call stops the windows after it from closing; the exception
        // is only logged and not rethrown.
        GeneralEvents.Reference.LogException(ex);
      }
    }



  }
}
