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
  /// <summary>
  /// The one smart search window: the main window's scrip search shortcuts (MainWindow.OpenScripComboLbxList,
  /// CloseScripComboLbxList) show and hide it.
  /// </summary>
  public partial class SmartSearchWindow : Window
  {
    private static SmartSearchWindow _instance = (SmartSearchWindow) null;
    private static readonly object syncRoot = new object();

    public static SmartSearchWindow Instance
    {
      get
      {
        if (SmartSearchWindow._instance == null)
        {
          object syncRoot = SmartSearchWindow.syncRoot;
          bool lockTaken = false;
          try
          {
            Monitor.Enter(syncRoot, ref lockTaken);
            if (SmartSearchWindow._instance == null)
              SmartSearchWindow._instance = new SmartSearchWindow();
          }
          finally
          {
            if (lockTaken)
              Monitor.Exit(syncRoot);
          }
        }
        return SmartSearchWindow._instance;
      }
    }
  }
}
