/*
 * Hosts an embedded order-entry control (buysellOrder1) and relays its events outward as this
 * window's own events. The window closes itself after a send or a close click. Property setters
 * push the IM code and the contact and group names into the control. BindData and SetPriceFocus
 * fill the control's fields and run on the control's dispatcher thread when called from another
 * thread. Closing the window by any route raises OnBuySellCloseClick. IMCode must be set before a
 * send click arrives; otherwise the null code throws, the error goes out through OnRaiseError and
 * the window stays open.
 */
using System;

namespace Pelralix.Messenger {
    
    
    /// <summary>
    /// WndBuySellOrder
    /// </summary>
    public partial class WndBuySellOrder : System.Windows.Window {
        
        #region OnRaiseError
        /// <summary>
        /// Raised by RaiseError, both for errors the control reports and for exceptions caught
        /// here; the text then carries the method name, the exception message and the stack trace.
        /// </summary>
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;
        #endregion

        #region OnOpenScrip
         public delegate void OnOpenScripHandler();
         public event  OnOpenScripHandler OnOpenAddScrip;
        #endregion

        #region OnSendReq
        public delegate void OnSendReqHandler(string message);
        /// <summary>
        /// Raised only from a send click when the stored IM code equals "sski" ignoring case.
        /// </summary>
        public event OnSendReqHandler OnSendReguest;
        #endregion

        #region OnSendIMReq
        public delegate void OnSendIMReqHandler(string IMCode, string Group, string Contact, string Message);
        /// <summary>
        /// Raised with the control's four values unchanged, after which the window closes.
        /// </summary>
        public event OnSendIMReqHandler OnSendIMRequest;
        #endregion

        #region OnBuySellCloseClick
        public delegate void OnCloseHandler();
        /// <summary>
        /// Raised from Window_Closing, so it fires on every close, not only on the control's close
        /// button.
        /// </summary>
        public event OnCloseHandler OnBuySellCloseClick;
        #endregion

        #region OnMarketDepthClick
        public delegate void OnMarketDepthHandler(string Exchange,string scripCode);
        public event OnMarketDepthHandler OnMarketDepthClick;
        #endregion

        /// <summary>
        /// IM Code
        /// </summary>
        private string iMCode;
        /// <summary>
        /// IM Code (Read Write)
        /// </summary>
        public string IMCode
        {
            get { return iMCode; }
            set 
            { 
                // The code is kept here as well because the send-click handler reads this field,
                // not the control's copy.
                iMCode = value;
                buysellOrder1.IMCode = iMCode;
            }
        }


        /// <summary>
        /// Contact Name
        /// </summary>
        public string ContactName
        {
            // Write-only: the value is not kept in the window and goes straight to the control.
            set
            {
                buysellOrder1.ContactName = value;
            }
        }

        /// <summary>
        /// Group Name
        /// </summary>
        public string GroupName
        {
            set
            {
                buysellOrder1.GroupName = value;
            }
        }

        /// <summary>
        ///  Display Contact Name
        /// </summary>
        public string DisplayContactNames
        {
            set
            {
                // Only the control's visible To list text changes; the contact and group names
                // used for sending are set separately.
                buysellOrder1.txtTolist.Text = value;
            }
        }


        /// <summary>
        /// Window constructor
        /// </summary>
        public WndBuySellOrder()
        {
            InitializeComponent();
            // Event wiring has to follow InitializeComponent, because buysellOrder1 is created
            // there and would still be null before it.
            InitializeBuySellOrder();
        }


        /// <summary>
        /// Intialize Buysell order event handler
        /// </summary>
        private void InitializeBuySellOrder()
        {
            // Each handler is subscribed once per window instance, and each forwards to this
            // window's matching event or action.
            buysellOrder1.OnRaiseError += new Chat.BuySellOrder.OnRaiseErrorHandler(buysellOrder1_OnRaiseError);
            buysellOrder1.OnSendMessageClick += new Chat.BuySellOrder.OnSendMsgHandler(buysellOrder1_OnSendMessageClick);
            buysellOrder1.OnSendMessageIM += new Chat.BuySellOrder.OnSendMsgIMHandler(buysellOrder1_OnSendMessageIM);
            buysellOrder1.OnShowScripClick += new Chat.BuySellOrder.OnShowScripHandler(buysellOrder1_OnShowScripClick);
            buysellOrder1.OnSendErrorMessage += new Chat.BuySellOrder.OnSendErrorMsgHandler(buysellOrder1_OnSendErrorMessage);
            buysellOrder1.OnCloseClick += new Chat.BuySellOrder.OnCloseHandler(buysellOrder1_OnCloseClick);
            buysellOrder1.OnMarketDepthClick += new Chat.BuySellOrder.OnMarketDepthHandler(buysellOrder1_OnMarketDepthClick);
        }

        private void buysellOrder1_OnMarketDepthClick(string Exchange,string scripCode)
        {
            // With no subscriber the click is ignored.
            if (OnMarketDepthClick != null)
            {
                OnMarketDepthClick(Exchange, scripCode);
            }
        }


        /// <summary>
        /// When Instant Message code click
        /// </summary>
        private void buysellOrder1_OnSendMessageIM(string IMCode,string Group,string Contact,string Message)
        {
            if (OnSendIMRequest != null)
            {
                OnSendIMRequest(IMCode,Group,Contact,Message);
            }
            // The window closes whether or not anyone handled the request. Closing also raises
            // OnBuySellCloseClick through Window_Closing.
            this.Close();
        }


        /// <summary>
        /// OnCloseClick event
        /// </summary>
        private void buysellOrder1_OnCloseClick()
        {
            this.Close();
        }


        /// <summary>
        /// Raise Error
        /// </summary>
        /// <param name="message"></param>
        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
            {
                OnRaiseError(message);
            }
        }

        /// <summary>
        /// On open scrip in market watch
        /// </summary>
        private void buysellOrder1_OnShowScripClick()
        {
            // Exceptions thrown by the subscriber are caught here and reported through
            // OnRaiseError rather than reaching the control.
            try
            {
                if(OnOpenAddScrip != null)
                {
                    OnOpenAddScrip();
                }
            }
            catch (Exception ex)
            {
                // Message format is "method: message-->stack trace".
                RaiseError("buysellOrder1_OnShowScripClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// On send message
        /// </summary>
        private void buysellOrder1_OnSendMessageClick(string msg)
        {
            try
            {
                // For example "SSKI" matches and forwards the message. Any other code sends
                // nothing, but the window still closes. A null iMCode throws here, so Close is
                // skipped.
                if (iMCode.ToLower() == "sski")
                {
                    if (OnSendReguest != null)
                    {
                        OnSendReguest(msg);
                    }
                }
                this.Close();
            }
            catch (Exception ex)
            {
                RaiseError("buysellOrder1_OnSendMessageClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }


        /// <summary>
        /// On Buysell order raise error
        /// </summary>
        private void buysellOrder1_OnRaiseError(string message)
        {
            RaiseError(message);
        }


        /// <summary>
        /// Used by Window_Loaded as the index into the order type list. The default 0 selects the
        /// first entry, the same one F1 chooses.
        /// </summary>
        public int OrderType { get; set; }
        /// <summary>
        /// On Form load event
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The variable only gives the anonymous method a concrete delegate type, which
            // Dispatcher.Invoke needs for its Delegate parameter.
            System.Windows.Forms.MethodInvoker minvoker = null;
            try
            {
                // Order type and price enabling are set before the thread check, so they assume
                // the load event runs on the control's thread.
                buysellOrder1.cboOrderType.SelectedIndex = this.OrderType;
                buysellOrder1.txtPrice.IsEnabled = true;
                // Both branches clear the same five context menus. Off the UI thread, Invoke
                // blocks the caller until the delegate has run at SystemIdle priority.
                if (buysellOrder1.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    buysellOrder1.txtPrice.ContextMenu = null;
                    buysellOrder1.txtScrip.ContextMenu = null;
                    buysellOrder1.txtTarget1.ContextMenu = null;
                    buysellOrder1.txtTarget2.ContextMenu = null;
                    buysellOrder1.txtStopLoss.ContextMenu = null;
                }
                else
                {
                    buysellOrder1.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.SystemIdle,
                        minvoker = delegate()
                        {
                            buysellOrder1.txtPrice.ContextMenu = null;
                            buysellOrder1.txtScrip.ContextMenu = null;
                            buysellOrder1.txtTarget1.ContextMenu = null;
                            buysellOrder1.txtTarget2.ContextMenu = null;
                            buysellOrder1.txtStopLoss.ContextMenu = null;
                        });
                }
                // Focus goes to the order type list once setup is done, so the keyboard starts
                // there.
                buysellOrder1.cboOrderType.Focus();
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded: " + ex.Message + "-->" + ex.StackTrace);
            }
        }


        /// <summary>
        /// On Send Error Message
        /// </summary>
        private void buysellOrder1_OnSendErrorMessage(string errMsg)
        {
            // Shown modally with this window as owner, so the caller waits until the user presses
            // OK.
            System.Windows.MessageBox.Show(this, errMsg, "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
        }


        /// <summary>
        /// Bind Data
        /// </summary>
        public void BindData(string scripName, string exchange, string scripCode, double price)
        {
            // This serves the same delegate-typing role as in Window_Loaded.
            System.Windows.Forms.MethodInvoker minvoker = null;
            try
            {
                // Focus is requested before the fields are filled. Both the focus call and the
                // assignments run on the UI thread.
                if (buysellOrder1.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    buysellOrder1.cboOrderType.Focus();
                    buysellOrder1.lblExchange.Content = exchange;
                    buysellOrder1.txtScrip.Text = scripName;
                    // Math.Round uses round-half-to-even by default, so 2.125 becomes 2.12 and
                    // 123.456 becomes 123.46. ToString adds no trailing zeros, so 100.0 shows as
                    // "100".
                    buysellOrder1.txtPrice.Text = Math.Round(price, 2).ToString();
                    // The scrip code is stored only on the control. The name shown in txtScrip is
                    // display text.
                    buysellOrder1.ScripCode = scripCode;
                }
                else
                {
                    // A synchronous Invoke means that when BindData returns, the fields are
                    // already filled.
                    buysellOrder1.Dispatcher.Invoke(
                      System.Windows.Threading.DispatcherPriority.SystemIdle,
                      minvoker = delegate()
                      {
                          buysellOrder1.cboOrderType.Focus();
                          buysellOrder1.lblExchange.Content = exchange;
                          buysellOrder1.txtScrip.Text = scripName;
                          buysellOrder1.txtPrice.Text = Math.Round(price, 2).ToString();
                          buysellOrder1.ScripCode = scripCode;
                      });
                }
            }
            catch (Exception ex)
            {
                RaiseError("BindData: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Set price focus
        /// </summary>
        public void SetPriceFocus(double price)
        {
            // This serves the same delegate-typing role as in BindData.
            System.Windows.Forms.MethodInvoker minvoker = null;
            try
            {
                if (buysellOrder1.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    // The price is re-enabled and focus moves past it to the first target, so the
                    // next typed value goes into Target 1.
                    buysellOrder1.txtPrice.Text = Math.Round(price, 2).ToString();
                    buysellOrder1.txtPrice.IsEnabled = true;
                    buysellOrder1.txtTarget1.Focus();
                }
                else
                {
                    buysellOrder1.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.SystemIdle,
                        minvoker = delegate()
                        {
                            buysellOrder1.txtPrice.Text = Math.Round(price, 2).ToString();
                            buysellOrder1.txtPrice.IsEnabled = true;
                            buysellOrder1.txtTarget1.Focus();
                        });
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through OnRaiseError with the "BindData" prefix.
                RaiseError("BindData: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// On Closing Event of Window
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cancel argument is never set, so subscribers cannot stop the close from here.
            if (OnBuySellCloseClick != null)
            {
                OnBuySellCloseClick();
            }
        }

        /// <summary>
        /// On Preview Key Down (F1 And F2)
        /// </summary>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // PreviewKeyDown tunnels, so these keys are seen before the focused field gets
                // them. F1 selects order type index 0 and F2 selects index 1. Other keys are not
                // marked handled and pass on unchanged.
                switch (e.Key)
                {
                    case System.Windows.Input.Key.F1:
                        buysellOrder1.cboOrderType.SelectedIndex = 0;
                        break;
                    case System.Windows.Input.Key.F2:
                        buysellOrder1.cboOrderType.SelectedIndex = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("Window_PreviewKeyDown: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
