namespace Pelralix.TradeTiger.NewsandEventsNew
{
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Documents;
	using System.Windows.Input;
	
	public partial class FNA : UserControl
	{

    public void PlaceOrder(BuySellType buySell, Constants.IgOrderType igOrderType, bool isSam)
    {
        try
        {
            FNAModel fna = this.grdFNA.GetRow(this.grdFNA.View.FocusedRowHandle) as FNAModel;
            if (fna != null)
            {
                PriceDetails priceDetails = new PriceDetails();
                priceDetails.ScripCode = fna.ScripCode;
                priceDetails.Exchange = fna.Exchange;
                priceDetails.MarketPrice = Convert.ToDecimal(fna.CMP);
                priceDetails.BuySell = buySell;
                OrderServices.OrderTypeRights.PlaceOrder(priceDetails, buySell, igOrderType, isSam);
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }
	}
}
