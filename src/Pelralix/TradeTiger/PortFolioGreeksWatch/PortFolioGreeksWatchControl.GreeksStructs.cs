/*
 * Holds the data shapes and helpers of the portfolio greeks watch: a value type carrying one
 * option's greeks and prices, a serializable scrip record with a quantity, the control's event
 * delegate signatures, a grid colour converter, a process-wide logger, and the settings and
 * resource accessors. The converter reads the bound row's current and previous values for a greek
 * chosen by the binding parameter, then picks the up or down brush from the application settings.
 * When a conversion throws, it reports the exception through the shared logger instance. That
 * logger's InitializeLog must run before any LogException call. Settings and Resources are single
 * static instances reached through Default and ResourceManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using NSpring.Logging;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PortFolioGreeksWatch.Properties;
using Pelralix.TradeTiger.Tools;

// ReSharper disable CheckNamespace
namespace Pelralix.TradeTiger.PortFolioGreeksWatch
// ReSharper restore CheckNamespace
{   
    /// <summary>
    /// PortFolioGreekWatch user control
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Mutable value type holding one option's pricing inputs, market prices and greeks, with
        /// separate Put fields next to the delta, gamma, theta and vega ones. Because it is a
        /// struct, each assignment or list read yields a copy, so a change must be written back to
        /// the collection to take effect.
        /// </summary>
        public struct greeks
        {
            

            public  int token     
            { 
              get; 
              set; 
            }
            public  double strikeprice     { 
              get; 
              set; 
            }
            public  string underlying     { get; set; }
            public  int futtoken     { get; set; }
            public  double delta     { get; set; }
            public  double gamma     { get; set; }
            public  double theta     { get; set; }
            public  double vega     { get; set; }
            public  string expiry     { get; set; }
            public  double rho     { get; set; }
            public  double volatility     { get; set; }
            public  int daysrem     { get; set; }
            public  string optiontype     { get; set; }
            public  double Ltp     { get; set; }
            public  double CalcValue     { get; set; }
            public  double spotprice     { get; set; }
            public  double vanna     { get; set; }
            public  double volga     { get; set; }
            public  double dvegadtime     { get; set; }
            public  int qty     { get; set; }
            public  double interestrate     { get; set; }
            public  string exchg     { get; set; }
            public  double offerPrice     { get; set; }
            public  double bidPrice     { get; set; }
            public  double preLTP     { get; set; }
            public  double vegaPut     { get; set; }
            public  double thetaPut     { get; set; }
            public  double deltaPut     { get; set; }
            public  double gammaPut     { get; set; }
            public  string currency     { get; set; }
            /// <summary>The greek a volatility payoff is drawn for (CIndPayoff: "Delta" draws the linear payoff squared).</summary>
            public  string greekname     { get; set; }
        }

        /// <summary>
        /// Serializable record of a scrip and its quantity; the quantity is a string here, unlike
        /// the int qty in greeks.
        /// </summary>
        [Serializable]
        public struct MarketWatchItemWithQty
        {
            public string Exchange { get; set; }
            public string ExchangeShortName { get; set; }
            public string qty { get; set; }
            public string ScripCode { get; set; }
            public string ScripName { get; set; }
        }

        #region Delegate & Events

        /// <summary>
        /// Event signatures for the control. The list-based ones carry several scrips at once, the
        /// single-scrip ones pass exchange and scrip code as separate strings, and the order ones
        /// pass either one IOrder or a list of OrderInfo with a boolean flag.
        /// </summary>
        public delegate void OnLoadPortfolioScripsEventHandler(
                               List<MarketWatchItemWithQty> marketWatchItem);
        public delegate void OnMultipleScripsAddedEventHanlder(
                                                        List<MarketWatchItem> items);
        public delegate void OnMultipleScripRemovedEventHanlder(
                           object sender, string mktName, List<MarketWatchItem> marketWatchItems);
        public delegate void OnGetScripFeedEventHandler(
                                object sender, List<MarketWatchItem> marketWatchItems);
        public delegate void OnAddInPortfolioWatchEventHandler(PortFolioGreeksWatchControl sender,
                                 List<MarketWatchItem> items, string caption);
        public delegate void OnSingleScripAddedEventHandler(
                                 object sender, string exchName, string scripCode, string exchShortName, string scripName);
        public delegate void OnSingleScripRemovedEventHanlder(
                                 object sender, string mktName, string exchName, string scripCode);
        public delegate void OnSendOrderEventHandler(IOrder order);
        public delegate void OnSendBulkOrderEventHandler(List<OrderInfo> e, bool fwindow);
        public delegate void OnLoadAddscripEventHandler(object sender);
        
        #endregion

    }
}
namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Multi-binding converter that colours a greek cell by comparing the row's current value of
    /// that greek with its previous value.
    /// </summary>
    public class UpDownColorConverter : IMultiValueConverter
    {
        #region Fields

        /// <summary>
        /// Overwritten by each Convert call with the parsed binding parameter. Being a field, one
        /// converter instance shared by several bindings keeps only the last parsed value.
        /// </summary>
        private int _greekId;

        #endregion
        
        #region Constructor

        public UpDownColorConverter()
        {
        }

        #endregion

        #region IMultiValueConverter Members

        /// <summary>
        /// Expects values[1] to be the row's DataRowView and parameter to be a greek id; values[0]
        /// only gates the result, and a null there yields UnsetValue so the binding falls back. A
        /// parameter that is null or not an integer, a value that is not a row, or an id other than
        /// 1 or 2 each yields null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        { 
            if (values[0] == null) return DependencyProperty.UnsetValue;
            DataRowView _gCurRowView = values[1] as DataRowView;
            if (parameter != null)
            {
                if (Int32.TryParse(System.Convert.ToString(parameter),out _greekId))
                {
                    if (_gCurRowView != null)
                    {
                        DataRow _gCurRow = _gCurRowView.Row;
                        try
                        {
                            // Id 1 compares column d to pd and id 2 compares g to pg, both as
                            // decimals. For d 0.45 and pd 0.40 the up brush comes back, while
                            // equal values or d 0.35 give the down brush.
                            switch (_greekId)
                                    {
                                        case 1:
                                            {
                                                if (System.Convert.ToDecimal(_gCurRow["d"]) >
                                                    System.Convert.ToDecimal(_gCurRow["pd"]))
                                                    return Settings.Default.UpColorBrush;
                                                if (System.Convert.ToDecimal(_gCurRow["d"]) <=
                                                    System.Convert.ToDecimal(_gCurRow["pd"]))
                                                    return Settings.Default.DownColorBrush;

                                            }
                                            break;
                                        case 2:
                                            {
                                                if (System.Convert.ToDecimal(_gCurRow["g"]) >
                                                    System.Convert.ToDecimal(_gCurRow["pg"]))
                                                    return Settings.Default.UpColorBrush;
                                                if (System.Convert.ToDecimal(_gCurRow["g"]) <=
                                                    System.Convert.ToDecimal(_gCurRow["pg"]))
                                                    return Settings.Default.DownColorBrush;

                                            }
                                            break;
                                        default:
                                            return null;
                                    }
                            
                        }
                        catch (Exception ex)
                        {
                            // A column that is missing, or a value that cannot become a decimal
                            // such as DBNull, throws here. The exception is logged and the method
                            // falls through to return null, so the cell gets no brush.
                            PortfolioLogger.Reference.LogException("ConvertException", ex);
                        }
                    }
                    else return null;
                }
                else return null;
            }
            return null;
        }


        /// <summary>
        /// Colours flow one way only; converting back returns a single UnsetValue however many
        /// target types are asked for.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[] { DependencyProperty.UnsetValue };
        }
        #endregion
    }
    /// <summary>
    /// Logging wrapper created eagerly in a static field and reached through Reference. The public
    /// constructor still allows separate instances, each starting with no logger.
    /// </summary>
    public class PortfolioLogger
    {
        private NSpring.Logging.Logger _gLogger;
        public PortfolioLogger()
        {
        }
        private static PortfolioLogger _gInstance = new PortfolioLogger();

        public static PortfolioLogger Reference
        {
            get { return _gInstance; }
        }
        
        /// <summary>
        /// Must run before LogException, which reads _gLogger directly. The logger is looked up by
        /// file name, given its buffer size and registered with InitLogger; calling this again
        /// replaces the held logger.
        /// </summary>
        public void InitializeLog(string fileName, int bufferSize)
        {
            _gLogger = NSpring.Logging.Logger.GetLogger(fileName);
            _gLogger.SetBufferSize(bufferSize);
            _gLogger.CheckForDuplicateLines = true;
            NSpring.Logging.Logger.InitLogger(_gLogger);
            
        }

        public void LogException(string errMessage, Exception ex)
        {
            if (_gLogger.IsExceptionOn)
            {
                // Joins the name, exception type and stack trace with "----||----", giving for
                // example ConvertException----||----System.InvalidCastException----||---- followed
                // by the trace. The exception's Message is not part of the line.
                _gLogger.Write(Level.Exception, errMessage + "----||----" + ex.GetType() + "----||----" + ex.StackTrace);
            }
        }

        public void LogClose()
        {
            // Unlike LogException, this checks for a logger first, so closing before InitializeLog
            // does nothing.
            if (_gLogger != null)
            {
                _gLogger.Close();
            }
        }
        
    }
}
namespace Pelralix.TradeTiger.PortFolioGreeksWatch.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }

        /// <summary>
        /// Synchronized wraps the single instance so property access is locked across threads, and
        /// every reader shares this one object through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Application-scoped, so there is no setter. When no configured value exists, the "Green"
        /// default string is turned into a Brush by the settings type conversion.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public global::System.Windows.Media.Brush UpColorBrush {
            get {
                return ((global::System.Windows.Media.Brush)(this["UpColorBrush"]));
            }
        }

        /// <summary>
        /// Same pattern as UpColorBrush with a "Red" default; the converter returns it when the
        /// current value is not above the previous one.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Windows.Media.Brush DownColorBrush {
            get {
                return ((global::System.Windows.Media.Brush)(this["DownColorBrush"]));
            }
        }
    }
}
namespace Pelralix.TradeTiger.PortFolioGreeksWatch.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first access and then cached in resourceMan for later calls. The base
                // name comes from the call in the constructor argument, and lookups use this
                // class's assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::A.JB.A(14958), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Stored for resource lookups and stays null until set.
            set {
                resourceCulture = value;
            }
        }
    }
}
