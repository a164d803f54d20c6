using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NSpring.Logging;
using static Pelralix.TradeTiger.Global.Extensions;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Process-wide event hub. Modules subscribe to and raise application-wide events through the
    /// single Reference instance. Each Raise method is a no-op when the matching event has no
    /// subscribers. Handlers run synchronously on the caller's thread, so a handler that throws
    /// propagates to the raiser and stops the later handlers.
    /// </summary>
    public sealed partial class GeneralEvents
    {
        #region Singleton

        /// <summary>
        /// Created eagerly during type initialization. The private constructor below prevents any
        /// other instance, so all modules share the same subscriber lists.
        /// </summary>
        public static readonly GeneralEvents Reference = new GeneralEvents();

        private GeneralEvents()
        {
        }

        #endregion

        #region EventDeclaration

        public delegate void OnLoggerHandler(object sender, string s, Level level);

        public event OnLoggerHandler OnLogger;


        public delegate void OnActivityLoggerHandler(Constants.Server serverType, OrderReportHeader header,
            string data);

        public event OnActivityLoggerHandler OnActivityLogger;


        public delegate bool OnKeyPressedHanlder(object sender, System.Windows.Forms.Keys keyData);

        public event OnKeyPressedHanlder OnKeyPressed;

        public delegate void OnToolWindowOpenCloseHanlder(object sender, string key, bool isOpen);

        public event OnToolWindowOpenCloseHanlder OnToolWindowOpenClose;

        public delegate void OnShowMessageBoxHanlder(object sender, string text, string caption, MessageBoxButton buttons,
            MessageBoxImage icon);

        public event OnShowMessageBoxHanlder OnShowMessageBox;


        public delegate void OnShowMessageBoxCustMgHanlder(object sender, string caption,
            MessageBoxButton buttons,
            MessageBoxImage icon,
            CustomMsg customMsg);

        public event OnShowMessageBoxCustMgHanlder OnShowMessageBoxCustMg;


        /// <summary>
        /// A public delegate field rather than an event. Any code can overwrite or clear the whole
        /// subscriber list with "=", and any code can invoke it directly without going through
        /// RaiseOnSyncIgniteResearch.
        /// </summary>
        public System.Action<Constants.TradeRequestTranCode, List<string>, bool, int> OnSyncRequest;

        public string Temp = "";


        public delegate void OnShowBrokerageLink(
            List<BrokerageDtls> lstBrokerageDtl,
            Constants.BrowserOption browserOption = Constants.BrowserOption.OpenSecure,
            TTModules? ttModules = null);

        public event OnShowBrokerageLink OnShowBrokerageBrowser;
        

        public delegate bool OnUnlockProcessHandler(TTModules tTModules);

        public event OnUnlockProcessHandler OnUnlockProcess;

        public delegate void OnLogOffCloseDocumentsHanlder();

        public delegate void OnOrderHandler(Constants.OrderTradeType ordType, Constants.NewOrderStatus orderStatus,
            MarketWatchItem mktItem);
        

        public event OnOrderHandler OnOrderHandlerEvents;

        #endregion

        public void RaiseOnShowMessageBox(object sender, string text, string caption,
            MessageBoxButton buttons, MessageBoxImage icon)
        {
            // The null check and the call read the event field twice. If another thread
            // unsubscribes the last handler in between, the call can throw NullReferenceException.
            // The chart overload with a time frame copies the delegate to a local first, which
            // avoids this.
            if (OnShowMessageBox != null) OnShowMessageBox(sender, text, caption, buttons, icon);
        }

        public void RaiseOnShowMessageBox(object sender, string text, string caption,
            Constants.MsgBoxButton buttons, Constants.MsgBoxIcon icon)
        {
            var buttonIcon = GetMsbButtonAndIcon(buttons, icon);
            if (OnShowMessageBox != null) OnShowMessageBox(sender, text, caption, buttonIcon.Item1, buttonIcon.Item2);
        }

        #region showmessagebox

        /// <summary>
        /// Maps the application's own button and icon enums onto the WPF MessageBox types.
        /// RetryCancel and AbortRetryIngore keep the initial OK because WPF MessageBoxButton has no
        /// such members. Error, Hanld and Stop all map to Hand, Information to Asterisk and Warning
        /// to Exclamation, since WPF gives these pairs the same underlying values.
        /// </summary>
        private static Tuple<MessageBoxButton, MessageBoxImage> GetMsbButtonAndIcon(Constants.MsgBoxButton inp_buttons,
            Constants.MsgBoxIcon inp_icon)
        {
            var image = MessageBoxImage.None;
            var buttons = MessageBoxButton.OK;

            switch (inp_buttons)
            {
                case Constants.MsgBoxButton.OK:
                    buttons = MessageBoxButton.OK;
                    break;
                case Constants.MsgBoxButton.OKCancel:
                    buttons = MessageBoxButton.OKCancel;
                    break;
                case Constants.MsgBoxButton.YesNo:
                    buttons = MessageBoxButton.YesNo;
                    break;
                case Constants.MsgBoxButton.YesNoCancel:
                    buttons = MessageBoxButton.YesNoCancel;
                    break;
                case Constants.MsgBoxButton.RetryCancel:
                    break;
                case Constants.MsgBoxButton.AbortRetryIngore:
                    break;
                default:
                    buttons = MessageBoxButton.OK;
                    break;
            }

            switch (inp_icon)
            {
                case Constants.MsgBoxIcon.Asterisk:
                    image = MessageBoxImage.Asterisk;
                    break;
                case Constants.MsgBoxIcon.Error:
                    image = MessageBoxImage.Hand;
                    break;
                case Constants.MsgBoxIcon.Exclamation:
                    image = MessageBoxImage.Exclamation;
                    break;
                case Constants.MsgBoxIcon.Hanld:
                    image = MessageBoxImage.Hand;
                    break;
                case Constants.MsgBoxIcon.Information:
                    image = MessageBoxImage.Asterisk;
                    break;
                case Constants.MsgBoxIcon.None:
                    image = MessageBoxImage.None;
                    break;
                case Constants.MsgBoxIcon.Question:
                    image = MessageBoxImage.Question;
                    break;
                case Constants.MsgBoxIcon.Stop:
                    image = MessageBoxImage.Hand;
                    break;
                case Constants.MsgBoxIcon.Warning:
                    image = MessageBoxImage.Exclamation;
                    break;
                default:
                    image = MessageBoxImage.None;
                    break;
            }

            return Tuple.Create(buttons, image);
        }

        /// <summary>
        /// Shortcut that shows an OK box with an Information icon and an empty caption.
        /// </summary>
        public void RaiseOnShowMessageBox(object sender, string text)
        {
            if (OnShowMessageBox != null)
                OnShowMessageBox(sender, text, "", MessageBoxButton.OK, MessageBoxImage.Information);
        }


        /// <summary>
        /// The caption argument is forwarded to subscribers, and
        /// the text comes through customMsg.
        /// </summary>
        public void RaiseOnShowMessageBox(object sender, string caption,
            Constants.MsgBoxButton buttons, Constants.MsgBoxIcon icon, CustomMsg customMsg)
        {
            var buttonIcon = GetMsbButtonAndIcon(buttons, icon);
            if (OnShowMessageBoxCustMg != null)
                OnShowMessageBoxCustMg(sender, caption, buttonIcon.Item1, buttonIcon.Item2, customMsg);
        }

        #endregion


        public void RaiseOnToolWindowOpenClose(object sender, string key, bool isOpen)
        {
            if (OnToolWindowOpenClose != null) OnToolWindowOpenClose(sender, key, isOpen);
        }

        /// <summary>
        /// This overload logs at Exception level, not Info. Use RaiseOnLoggerInfo or the overload
        /// that takes a Level for routine messages.
        /// </summary>
        public void RaiseOnLogger(object sender, string data)
        {
            if (OnLogger != null) OnLogger(sender, data, Level.Exception);
        }

        public void RaiseOnDebugLogger(object sender, string data)
        {
            if (OnLogger != null) OnLogger(sender, data, Level.Debug);
        }

        public void RaiseOnLoggerInfo(object sender, string data)
        {
            if (OnLogger != null) OnLogger(sender, data, Level.Info);
        }

        public void RaiseOnLoggerWarning(object sender, string data)
        {
            if (OnLogger != null) OnLogger(sender, data, Level.Warning);
        }

        public void RaiseOnLogger(object sender, string data, Level level)
        {
            if (OnLogger != null) OnLogger(sender, data, level);
        }

        public bool RaiseOnKeyPressed(object sender, System.Windows.Forms.Keys keyData)
        {
            // Returns false when nobody subscribes. With several subscribers, a multicast delegate
            // returns only the last handler's result, so earlier handlers' answers are lost.
            return OnKeyPressed != null && OnKeyPressed(sender, keyData);
        }

        public void RaiseOnActivityLogger(Constants.Server serverType, OrderReportHeader header, string data)
        {
            if (OnActivityLogger != null) OnActivityLogger(serverType, header, data);
        }

        public event OnLogOffCloseDocumentsHanlder OnLogOffCloseDocuments;

        public void RaiseOnLogOffCloseDocuments()
        {
            // Parameterless notification that documents should be closed on log-off. Subscribers
            // do their own cleanup.
            if (OnLogOffCloseDocuments != null) OnLogOffCloseDocuments();
        }

        public delegate void OnAdvanceGridThemeReflectionHanlder(string CurrentTheme);

        public event OnAdvanceGridThemeReflectionHanlder OnAdvanceGridThemeReflection;

        public void RaiseOnAdvanceGridThemeReflection(string CurrentTheme)
        {
            if (OnAdvanceGridThemeReflection != null) OnAdvanceGridThemeReflection(CurrentTheme);
        }

        /// <summary>
        /// Global handler for WPF access-key presses. It marks the press handled, so no access key
        /// fires, only when nothing else handled it, there is no target or scope, and Alt is not
        /// held. Holding Alt lets the normal access-key routing run.
        /// </summary>
        public static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            if (!e.Handled)
                if (e.Target == null)
                    if (e.Scope == null)
                        if ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt)
                        {
                            e.Scope = null;
                            e.Handled = true;
                        }
        }

        /// <summary>
        /// Method may be a MethodBase, for example from MethodBase.GetCurrentMethod(). In that case
        /// the log line is prefixed with the declaring type's full name and the method name. Any
        /// other object is passed through as the logging context as it stands. DeclaringType is
        /// dereferenced without a check.
        /// </summary>
        public void RaiseOnException(object Method, Exception ex)
        {
            MethodBase methodInfo = Method as MethodBase;
            if (null != methodInfo)
            {
                RaiseOnLogger(null, "Message" + methodInfo.DeclaringType.FullName + "| Method:" + methodInfo.Name +
                                                  "|| ex.Message =" + ex.Message + ex.ToString(), Level.Exception);
            }
            else
                RaiseOnLogger(Method,
                    ex.Message + ex.ToString(), Level.Exception);
        }

        public delegate void OnServerDataTypeChangedHanlder(Constants.FeedDataTypes serverDataType);

        public event OnServerDataTypeChangedHanlder OnServerDataTypeChanged;

        public void RaiseOnOnServerDataTypeChanged(Constants.FeedDataTypes serverDataType)
        {
            if (OnServerDataTypeChanged != null) OnServerDataTypeChanged(serverDataType);
        }

        public delegate void OnMarketDepthHandler(string exchangeShortName, string scripCode, bool isNew,
            Constants.TTModules moduleName, bool isAuto);

        public event OnMarketDepthHandler OnMarketDepthEvents;

        public void RaiseOnMarketDepth(string exchangeShortName, string scripCode, bool isNew,
            Constants.TTModules moduleName, bool isAuto)
        {
            if (OnMarketDepthEvents != null)
                OnMarketDepthEvents(exchangeShortName, scripCode, isNew, moduleName, isAuto);
        }

        public void RaiseOnOrder(Constants.OrderTradeType ordType, Constants.NewOrderStatus orderStatus,
            MarketWatchItem mktItem)
        {
            if (OnOrderHandlerEvents != null) OnOrderHandlerEvents(ordType, orderStatus, mktItem);
        }

        public delegate void OnAddToMarketWatchHandler(string sender, List<MarketWatchItem> marketWatchItem);

        public event OnAddToMarketWatchHandler OnAddToMarketWatch;

        public void RaiseOnAddToMarketWatch(string sender, List<MarketWatchItem> marketWatchItem)
        {
            if (OnAddToMarketWatch != null)
            {
                OnAddToMarketWatch(sender, marketWatchItem);
            }
        }

        public delegate void OnInvokeChartHandler(string scripName, int scripCode, bool isNew, string exCode);

        public event OnInvokeChartHandler OnInvokeChart;

        public void RaiseOnChart(string scripName, int scripCode, bool isNew, string exCode)
        {
            if (OnInvokeChart != null)
            {
                OnInvokeChart(scripName, scripCode, isNew, exCode);
            }
        }


        public delegate void OnInvokeChartWithTimeFrameHandler(string scripName, int scripCode, bool isNew, string exCode,
            int trendId);

        public event OnInvokeChartWithTimeFrameHandler OnInvokeChartWithTimeFrame;

        public void RaiseOnChart(string scripName, int scripCode, bool isNew, string exCode, int trendID)
        {
            // Copying to a local keeps the null test and the invoke on the same delegate instance,
            // even if another thread unsubscribes at that moment.
            OnInvokeChartWithTimeFrameHandler handler = OnInvokeChartWithTimeFrame;
            handler?.Invoke(scripName, scripCode, isNew, exCode, trendID);
        }


        public delegate void OnInvokePriceAlertHandler(string exchName, string scripCode, Constants.TTModules ttModules);

        public event OnInvokePriceAlertHandler OnInvokePriceAlert;

        public void RaiseOnPriceAlert(string exchName, string scripCode, Constants.TTModules ttModules)
        {
            if (OnInvokePriceAlert != null)
            {
                OnInvokePriceAlert(exchName, scripCode, ttModules);
            }
        }


        public delegate void OnFeedSubsUnsubscriptionReqHandler(List<MarketWatchItem> lstScrips, bool isSubscrib,
            Constants.TTModules ttModules);

        public event OnFeedSubsUnsubscriptionReqHandler OnFeedSubsUnsubscriptionReq;

        public void RaiseOnFeedSubUnsubscription(List<MarketWatchItem> lstScrips, bool isSubscrib,
            Constants.TTModules ttModules)
        {
            if (OnFeedSubsUnsubscriptionReq != null)
            {
                OnFeedSubsUnsubscriptionReq(lstScrips, isSubscrib, ttModules);
            }
        }

        public void RaiseOnSyncIgniteResearch(Constants.TradeRequestTranCode transCode, List<string> lstSync,
            bool isSendData, int updateFlag)
        {
            if (OnSyncRequest != null)
                OnSyncRequest(transCode, lstSync, isSendData, updateFlag);
        }

        /// <summary>
        /// The defaults, OpenSecure and no module, apply only when the caller omits the arguments.
        /// They are forwarded to subscribers unchanged.
        /// </summary>
        public void ShowBrokerageBrowser(
             List<BrokerageDtls> lstBrokerageDtl,
             Constants.BrowserOption browserOption = Constants.BrowserOption.OpenSecure,
            TTModules? ttModules = null)
        {
            if (OnShowBrokerageBrowser != null)
                OnShowBrokerageBrowser(lstBrokerageDtl, browserOption, ttModules);
        }

        /// <summary>
        /// With no subscriber the unlock counts as refused (false). With several, only the last
        /// handler's return value is seen.
        /// </summary>
        public bool RaiseOnUnlockProcess(TTModules tTModules)
        {
            if (OnUnlockProcess != null)
                return OnUnlockProcess(tTModules);

            return false;
        }
    }
}
