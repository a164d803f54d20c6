namespace Pelralix.TradeTiger.NewsandEventsNew
{
    #region NameSpaceReferences
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using MenuContainer;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderServices;

    #endregion
    /// <summary>
    /// Interaction logic for CorporateActions.xaml
    /// </summary>
    public partial class CorporateActions : UserControl
    {

        /// <summary>
        /// PlaceOrder
        /// </summary>
        public void PlaceOrder(BuySellType buySell, Constants.IgOrderType igOrderType, bool isSam)
        {
            try
            {
                CorporateActionsModel caModel = this.gridControlCA.GetRow(this.gridControlCA.View.FocusedRowHandle) as CorporateActionsModel;
                if (caModel != null)
                {
                    PriceDetails priceDetails = new PriceDetails();
                    priceDetails.Exchange = caModel.EntityName;
                    priceDetails.ScripCode = caModel.ScripCode;
                    // The order dialog gets the action type as the scrip short name; the feed
                    // scrip id is derived from exchange and scrip code.
                    priceDetails.ScripName = caModel.CAActtype;
                    priceDetails.BuySell = buySell;
                    OrderServices.OrderTypeRights.PlaceOrder(priceDetails, buySell, igOrderType, isSam);
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }
    }
}
