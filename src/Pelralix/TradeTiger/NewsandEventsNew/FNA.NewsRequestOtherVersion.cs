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
	
	public partial class FNA
	{
        /// <summary>
        /// Requests FNA news from the server; the payload data is the controller's current FNA data
        /// value, or "16" when that value is "16".
        /// </summary>
        public void SendRequest()
		{
		var ishareDataByte = new NewEvents();
		ishareDataByte.Header = CConstants.ConstFNANewsByIsins.ToUpper();
		ishareDataByte.Action = "ACTION=";
		ishareDataByte.Length = Convert.ToString(15);
		ishareDataByte.Type = "16";
		if (FNAController.Reference.getFnaData.ToString() != "16")
		{
		ishareDataByte.Data = FNAController.Reference.getFnaData.ToString();
		}
		else
		{
		 ishareDataByte.Data = "16";
		 }
		ishareDataByte.Footer = "16";
      
        if (OnRequest != null)
        {
            OnRequest(Constants.RequestTranCode.FnaNews, ishareDataByte.ToString());
        
        }
    }

    /// <summary>
    /// Builds a type "3" request for one row's details, with the FNA type as data and the company
    /// code as footer, and raises initPrimary with it.
    /// </summary>
    bool SetFNAWindowForNewsById(FNAModel fna)
    {
      
        var ishareDataByte = new NewEvents();
        ishareDataByte.Header = CConstants.ConstFNANewsByIsins.ToUpper();
        ishareDataByte.Action = "ACTION=";
        ishareDataByte.Length = Convert.ToString(15);
        ishareDataByte.Type = "3";
        ishareDataByte.Data = fna.FNAType.ToString();
        ishareDataByte.Footer = fna.CompanyCode;
        

       if (fna != null) // call only when new Details loaded
       {
        if (initPrimary != null)
        {
            
                        initPrimary(ishareDataByte.ToString());
     
                }
        }
       
        return true;
    }

    public void UpdateData(string[] data)
    {
        try
        {
            // Fields 8 to 14 of the packet form a fixed header: total count, record count, page
            // number, last-packet flag, record type and an FNA data value; records start at field
            // 15.
            int totalCount = Convert.ToInt32(data[8]);
            int recordCount = Convert.ToInt32(data[9]);
            int pageNo = Convert.ToInt32(data[10]);
            int isLastPacket = Convert.ToInt32(data[11]);
            int recordType = Convert.ToInt32(data[13]);
            string fnaData = data[14];
            int length = data.Length;
            int index = 15;
            int lastIndex = 15;
            // Each record takes a fixed run of fields read in sequence through index, so
            // recordCount must match the fields actually sent.
            for (int i = 0; i < recordCount; i++)
            {
                try
                {
                    // Record type 0 carries a news row (id, company name, company code, dates and
                    // text); type 1 carries a detail update for an existing FNA type.
                    if (recordType == 0)
                    {
                        FNAModel news = new FNAModel();
                        news.NewsId = data[index++];
                        news.CompanyName = data[index++];
                        news.CompanyCode = data[index++];
                        // The scrip key is the exchange code followed by the company code, for
                        // example "NSE" plus "INFY" gives "NSEINFY".
                        news.ScripKey = string.Concat("NSE", news.CompanyCode);
                        news.ExchangeCode = "NSE";
                        if (string.IsNullOrEmpty(news.Exchange))
                        {
                            news.ScripKey = string.Concat("BSE", news.CompanyCode);
                            news.ExchangeCode = "BSE";
                        }
                        if (data[19].Trim() != "0")
                        {
                            news.PublishedDate = Convert.ToDateTime(data[index++]);
                            news.EventDate = news.PublishedDate;
                            news.EventDateText = news.EventDate.ToString("dd-MM-yyyy");
                            news.HeadLines = data[index++];
                            news.Details = data[index++];
                            FNAController.Reference.AddFNANews(news);
                        }
                        else
                        {
                            fnaData = FNAController.Reference.getFnaData.ToString();
                        }
                    }
                    else if (recordType == 1)
                    {
                        string companyCode = data[index++];
                        // One field between company code and FNA type is skipped on purpose, so
                        // the later reads stay aligned with the record layout.
                        index++;
                        string fnaType = data[index++];
                        DateTime eventDate = Convert.ToDateTime(data[index++]);
                        string firstDetail = data[index++];
                        string secondDetail = data[index++];
                        // The second detail wins when it is present; the first is used only when
                        // the second is empty.
                        string detail = string.IsNullOrEmpty(secondDetail) ? firstDetail : secondDetail;
                        FNAController.Reference.UpdateFNADetail(fnaType, companyCode, detail);
                    }
                    // lastIndex holds the start of the next record after each one that parsed
                    // fully, so the catch block can work from a known position.
                    lastIndex = index;
                }
                catch (Exception ex)
                {
                    if (length < lastIndex)
                    {
                        index = lastIndex + 4;
                    }
                    GeneralEvents.Reference.OnException(this, ex.ToString());
                }
            }
            // The list is filtered, settings are reapplied and the UI refreshed only once the last
            // news packet has arrived, not after every page.
            if (recordType == 0 && isLastPacket == 1)
            {
                FNANewsFilter filter = new FNANewsFilter();
                FNAController.Reference.UpdateFnaData(FNAController.Reference.NewsListFNA, fnaData);
                FNAController.Reference.ApplyFNAUserSettings();
                FNAController.Reference.ApplyFilter(filter);
                // Parsing may run off the UI thread, so OnNewsLoaded is queued on the dispatcher
                // before it touches grid and panel controls.
                this.Dispatcher.BeginInvoke(new Action(OnNewsLoaded));
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// Copies price, change and percent change onto every news row that matches the tick's exchange
    /// and code, since one company can have several rows.
    /// </summary>
    public void UpdateFeed(Tick tk)
    {
        IEnumerable<FNAModel> items = FNAController.Reference.NewsListFNA.Where(x => x.Exchange == tk.Exchange && x.CompanyCode == tk.ScripCode);
        if (items != null)
        {
            foreach (FNAModel item in items)
            {
                item.CMP = tk.LTP;
                item.Change = tk.Change;
                item.PerChange = tk.PerChange;
            }
        }
    }
	}
}
