using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The call generation dialog of Ignite and XLT picks: shows the call it is loaded with.
    /// </summary>
    public partial class IgniteCallGenerate : UserControl
    {
        /// <summary>Asks the client to subscribe to the Ignite events.</summary>
        public event Action ApiRequestHandler;
        public event Action OnClose;

        public Constants.eAccessModule ProductType { get; private set; }
        public Constants.TradeRequestTranCode TranCode { get; private set; }

        public IgniteCallGenerate(Constants.eAccessModule productType)
        {
            ProductType = productType;
            InitializeComponent();
        }

        /// <summary>Subscribes the dialog's module to the Ignite events through the client.</summary>
        public void InitEvents(Constants.eAccessModule productType)
        {
            ProductType = productType;
            if (ApiRequestHandler != null)
                ApiRequestHandler();
        }

        /// <summary>Shows the call of inParams; Item2 says whether it is a buy or a sell.</summary>
        public void LoadData(Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams)
        {
            TranCode = inParams.Item2;
            DataContext = inParams.Item1;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this)?.Close();
            if (OnClose != null)
                OnClose();
        }
    }
}
