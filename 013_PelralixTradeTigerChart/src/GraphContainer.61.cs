using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;

using System.Windows.Interop;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using ActiproSoftware.Windows.Themes;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OrderServices;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl,IDisposable
    {
        #region XAML methods


        #endregion
    }
}
