using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    /// <summary>
    /// Squares off a call sent earlier: the call's exchange, scrip, price and order type (the
    /// Parameters, in that order) and the user's message go out as a square-off order message.
    /// </summary>
    public partial class SqrOffMsg : UserControl
    {
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void onSendHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;
        public event onSendHandler OnSendClick;

        string[] call = new string[4];

        public SqrOffMsg()
        {
            InitializeComponent();
        }

        public List<string> Parameters
        {
            set
            {
                call = (value ?? new List<string>()).Concat(Enumerable.Repeat(string.Empty, 4)).Take(4).ToArray();
                lblCall.Text = "Square off " + call[3] + " " + call[0] + " " + call[1] + "@" + call[2];
            }
        }

        void btnSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string tranCode = ((int)Constants.TradeRequestTranCode.ABOUT_TO_SQROFFORDERMSG_REQ).ToString();
                MessengerSqOffOrder order = new MessengerSqOffOrder();
                order.Header = MessengerRequest.CreateHeader(tranCode);
                order.FromLoginId = UserInfo.LoginID;
                order.Exchange = call[0];
                order.Scrip = call[1];
                order.Price = call[2];
                order.OrderType = call[3];
                order.Msg = txtMessage.Text.Trim();
                if (OnSendClick != null) OnSendClick(order.ToString());
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("SqrOffMsg: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
