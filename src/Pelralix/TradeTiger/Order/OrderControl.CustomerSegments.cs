namespace Pelralix.TradeTiger.Order
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.LookUp;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;

    public partial class OrderControl
    {
        private GridControl gs;
        private string gt;
        private string ho;
        private long gu;
        private long gv;
        private OrderInfo gw = new OrderInfo();
        private List<string> gx;
        private List<string> gy;
        private List<string> gz;
        private List<string> ha;
        private List<string> hb;
        private List<string> hc;
        private List<string> hd;
        private List<string> he;
        private List<string> hf;
        private List<string> hg;
        private string futOpt;
        private Pelralix.TradeTiger.Global.Exchange orderSettingExchange;
        private List<RiskData> riskDataList = new List<RiskData>();
        private bool hk;
        private bool hl;
        private bool hm;
        private bool hu;
        private bool hw;
        private bool hx;
        private decimal hq;
        private decimal hr;
        private decimal hs;
        private decimal hv;
        private int hy;
        private string ht;
        private CurrencyScripMaster currencyScripMaster;
        private long increDisQty;
        public bool expClicked;
        public OrderConfirmationWindow orderConfirmationWindow;
        private string hn;
        public SqaureMsg oSqaureMsg;
        private PreOrders preOrdersWindow;
        private static string im;
        private bool ld;
        internal OrderControl ip;
        internal RowDefinition iq;
        internal Grid ir;
        internal ComboBox it;
        internal TextBox iu;
        internal TextBox iv;
        internal TextBox iw;
        internal TextBox ix;
        internal TextBlock iy;
        internal ComboBox iz;
        public ComboBox cmbExchange;
        internal LookUpEdit ja;
        internal LookUpEdit jb;
        internal LookUpEdit jc;
        internal TextBox jd;
        internal DevExpress.Xpf.Editors.SpinEdit je;
        internal DevExpress.Xpf.Editors.SpinEdit jf;
        internal DevExpress.Xpf.Editors.SpinEdit jg;
        internal TextBlock jh;
        internal TextBlock ji;
        internal DevExpress.Xpf.Editors.SpinEdit jj;
        internal RadioButton jk;
        public TextBlock txtBID;
        public XComboBox cmbPBCustID;
        internal TextBlock jm;
        internal ComboBox jn;
        internal CheckBox jo;
        internal TextBlock jp;
        internal ComboBox jq;
        internal TextBlock jr;
        internal ComboBox jt;
        internal Button ju;
        internal Button jv;
        internal TextBlock jw;
        internal Hyperlink jx;
        internal TextBlock jy;
        internal Hyperlink jz;
        internal ComboBox ka;
        internal Grid kb;
        internal ComboBox kc;
        internal TextBox kd;
        internal TextBox ke;
        internal TextBox kf;
        internal Button kg;
        internal Button kh;
        internal Hyperlink ki;
        internal Hyperlink kj;
        internal Grid kk;
        internal TextBlock kl;
        internal TextBlock km;
        internal TextBox kn;
        internal TextBox ko;
        internal TextBox kp;
        internal Grid kq;
        internal ComboBox kr;
        internal TextBox ks;
        internal Button kt;
        internal Button ku;
        internal Hyperlink kv;
        internal TextBlock kw;
        internal StackPanel kx;
        internal Hyperlink ky;
        internal TextBlock kz;
        internal Hyperlink la;
        internal TextBlock lb;
        internal Hyperlink lc;

        public event OnActionHandler OnAction;

        public event OnLoadScripForOrderHandler OnLoadScripForOrder;

        public event OnLoggerHandler OnLogger;

        public event OnOpenLinkHander OnOpenLink;

        public event OnOrderTradeConfirmationHandler OnOrderTradeConfirmation;

        public event OnReqForOrderHandler OnReqForOrder;

        public event OnResearchSqrOffHandler OnResearchSqrOff;

        public event OnTickReqForOrderHandler OnTickReqForOrder;

        public event OnToolWindowSizeHandler OnToolWindowSize;

        public event OnUnLockHandler OnUnLock;

        public string FutOpt
        {
            get
            {
                return this.futOpt;
            }
            set
            {
                this.futOpt = value;
            }
        }

        public PreOrders PreOrdersWindow
        {
            get
            {
                return this.preOrdersWindow;
            }
            set
            {
                this.preOrdersWindow = value;
            }
        }

        public Pelralix.TradeTiger.Global.Exchange OrderSettingexchange
        {
            get
            {
                return this.orderSettingExchange;
            }
            set
            {
                this.orderSettingExchange = value;
            }
        }

        private void cmbPBCustID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Each segment name is shown only while its trade status is Active. The list is
                // rebuilt against the current statuses each time the customer changes.
                KeyValuePair<Constants.TradeStatus, string>[] segments = new KeyValuePair<Constants.TradeStatus, string>[]
                {
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus1, "EXCHANGE1"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus2, "EXCHANGE2"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus3, "EXCHANGE3"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus4, "EXCHANGE4"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus5, "MCXCOMDEX"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus6, "EXCHANGE6"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus7, "USDINR"),
                    new KeyValuePair<Constants.TradeStatus, string>(UserInfo.ExchangeStatus8, "EURINR")
                };
                foreach (KeyValuePair<Constants.TradeStatus, string> segment in segments)
                {
                    if (segment.Key == Constants.TradeStatus.Active)
                    {
                        // The Contains check stops a segment from being listed twice when the
                        // customer selection changes again.
                        if (!this.cmbExchange.Items.Contains(segment.Value))
                        {
                            // New segments are appended, so the list order follows when each
                            // segment became active, not the order of this array.
                            this.cmbExchange.Items.Add(segment.Value);
                        }
                    }
                    else if (this.cmbExchange.Items.Contains(segment.Value))
                    {
                        this.cmbExchange.Items.Remove(segment.Value);
                    }
                }
                this.hx = false;
                // The first segment is picked only when nothing is selected yet, so an existing
                // choice that is still listed is kept.
                if ((this.cmbExchange.Items.Count > 0) && (this.cmbExchange.SelectedIndex == -1))
                {
                    this.cmbExchange.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                this.RaiseOnLogger(this, "cmbPBCustID_SelectionChanged : " + exception.Message + " : " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Function for raising the logger event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg">message to log</param>
        private void RaiseOnLogger(object sender, string msg)
        {
            if (OnLogger != null)
                OnLogger(this, msg);
        }
    }
}
