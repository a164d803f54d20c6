using DevExpress.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using System.Collections;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class IPO : UserControl
    {
        public void SendRequest()
        {
            NewEvents eventModal = new NewEvents();
            eventModal.TS_Index = "0";
            eventModal.TranCode = ModuleRequestCode.Value;
            eventModal.Module = ((int)ModuleType.UPCOMINGIPO).ToString();
            eventModal.ExchangeTime = "0";
            // The stored upcoming version is sent trimmed as the start version so only newer data
            // comes back; null, empty or "0" requests from "0".
            eventModal.StartVersion = (IPOController.Reference.Maxversionupcoming != "0" && !string.IsNullOrEmpty(IPOController.Reference.Maxversionupcoming)) ? IPOController.Reference.Maxversionupcoming.Trim() : "0";
            eventModal.EndVersion = "0";

            if (OnRequest != null)
            {
                OnRequest(Constants.RequestTranCode.Subscribe, eventModal.ToString());
            }
        }

        public void UpdateData(string[] data)
        {
            try
            {
                // Header fields 8 to 13 carry data length, record count, more count, the validated
                // flag, the module type and the version; records start at 14.
                int Datalength = Convert.ToInt32(data[8]);
                int totalRecords = Convert.ToInt32(data[9]);
                int moreCount = Convert.ToInt32(data[10]);
                string sType = "0";
                int validatedRecords = Convert.ToInt32(data[11]);
                int moduleType = Convert.ToInt32(data[12]);
                // Only the first response sets IPOResponseDt; later responses keep that time until
                // the default date is restored.
                if (IPOResponseDt == CConstants.DefaultDate)
                {
                    IPOResponseDt = DateTime.ParseExact(data[6], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }

                // An empty version field means no new records; the stored version for the module
                // is kept so SetMaxVersion writes the same value back.
                if ((data[13].Length) != (0))
                {
                    int lastindex = data.Length;
                    sType = data[13];
                    int index = 14;
                    int nextIndex = 14;

                    // totalRecords controls the loop even when fewer fields remain; an
                    // out-of-range read lands in the per-record catch.
                    for (int i = 0; i < totalRecords; i++)
                    {
                        try
                        {
                            switch (moduleType)
                            {
                                case (int)ModuleType.NEWLISTINGIPO:
                                    NewListings nlist = new NewListings();
                                    // Fields are read by position; each case must consume exactly
                                    // its record's field count, or every later record in the
                                    // message shifts.
                                    nlist.CompanyId = data[index++]; nlist.ExchangeSegment = data[index++]; nlist.IssueType = data[index++];
                                    // IssueTypeName is built as "10000" followed by the integer
                                    // parse of IssueType; e.g. IssueType "25" gives "1000025".
                                    // SGBold and the smart-search focus use this value as the feed
                                    // token.
                                    nlist.IssueTypeName = "10000" + Convert.ToString(Utilities.ParseInt(nlist.IssueType));
                                    // The ExchangeSegment read from the record is overwritten
                                    // here, so every new listing carries "10000" and passes the
                                    // non-empty filter in SGBold.
                                    nlist.ExchangeSegment = "10000";
                                    nlist.OnlyForInst = data[index++]; nlist.Duration = data[index++];
                                    nlist.Arpu = Global.Utility.ParseFloat(data[index++]);
                                    nlist.IPOPriceTo = data[index++];
                                    nlist.IPOPriceFrom = Global.Utility.ParseFloat(data[index++]);
                                    string dt = data[index++];
                                    nlist.ListingDt = dt.ParseDate("dd-MM-yyyy");
                                    nlist.UpdTime = nlist.ListingDt.ToShortDateString();
                                    nlist.Eps = Global.Utility.ParseFloat(data[index++]);
                                    float currentPrice = nlist.Arpu;
                                    float openingPrice = nlist.Eps;
                                    // Percent change of current price over opening price; e.g.
                                    // opening 100, current 112.5 gives 12.5. A zero opening price
                                    // leaves LTP at 0 rather than dividing by zero.
                                    nlist.LTP = openingPrice != 0f ? (currentPrice - openingPrice) / openingPrice * 100f : openingPrice;
                                    IPOController.Reference.IPOList.Add(nlist);
                                    break;
                                case (int)ModuleType.TOBELISTEDIPO:
                                    TObeListed tbl = new TObeListed();
                                    tbl.CompanyId = data[index++]; tbl.CompanyName = data[index++]; tbl.IssueType = data[index++]; tbl.OnlyForInst = data[index++]; tbl.IPOPriceFrom = (data[index++]); tbl.IPOPriceTo = data[index++];
                                    string odt = data[index++];
                                    tbl._DateOpen = (odt.ParseDate("dd-MM-yyyy"));
                                    tbl.OpnDtText = tbl._DateOpen.ToShortDateString();
                                    string cdt = data[index++];
                                    tbl._DateClose = (cdt.ParseDate("dd-MM-yyyy"));
                                    tbl.CloseDtText = tbl._DateClose.ToShortDateString();
                                    tbl.MinAmt = data[index++]; tbl.Instrument = data[index++];
                                    IPOController.Reference.IPOListtobelisted.Add(tbl);
                                    break;
                                case (int)ModuleType.OPENNOWIPO:
                                    OpenNow opn = new OpenNow();
                                    opn.CompanyId = data[index++]; opn.CompanyName = data[index++];
                                    opn.IPOPriceFrom = (data[index++]); opn.IPOPriceTo = data[index++];
                                    string odt1 = data[index++];
                                    opn._DateOpen = (odt1.ParseDate("dd-MM-yyyy"));
                                    opn.OpnDtText = opn._DateOpen.ToShortDateString();
                                    string cdt1 = data[index++];
                                    opn._DateClose = (cdt1.ParseDate("dd-MM-yyyy"));
                                    opn.CloseDtText = opn._DateClose.ToShortDateString();
                                    opn.MinOrdQty = data[index++]; opn.MinAmt = data[index++];
                                    IPOController.Reference.IPOListOpennow.Add(opn);
                                    break;
                                case (int)ModuleType.UPCOMINGIPO:
                                    UPIPO ipo = new UPIPO();
                                    ipo.CompanyId = data[index++]; ipo.CompanyName = data[index++]; ipo.IssueType = data[index++]; ipo.OnlyForInst = data[index++];
                                    ipo.IPOPriceFrom = (data[index++]); ipo.IPOPriceTo = data[index++];
                                    string odt2 = data[index++];
                                    ipo._DateOpen = (odt2.ParseDate("dd-MM-yyyy"));
                                    ipo.OpnDtText = ipo._DateOpen.ToShortDateString();
                                    string cdt2 = data[index++];
                                    ipo._DateClose = (cdt2.ParseDate("dd-MM-yyyy"));
                                    ipo.CloseDtText = ipo._DateClose.ToShortDateString();
                                    ipo.MinOrdQty = data[index++]; ipo.MinAmt = data[index++];
                                    IPOController.Reference.IPOListupcoming.Add(ipo);
                                    break;

                            }
                            // nextIndex marks where the last fully parsed record ended.
                            nextIndex = index;
                        }
                        catch (Exception ex)
                        {
                            // A failed record is logged and skipped; index only jumps ahead by
                            // four when lastindex is below nextIndex, otherwise parsing resumes
                            // from wherever the failing record stopped.
                            if (lastindex < nextIndex)
                            {
                                index = nextIndex + 4;
                            }
                            GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
                        }
                    }
                }
                else
                {

                    switch (moduleType)
                    {
                        case (int)Constants.ModuleType.NEWLISTINGIPO:
                            sType = IPOController.Reference.MaxversionNewlisting;
                            break;
                        case (int)Constants.ModuleType.UPCOMINGIPO:
                            sType = IPOController.Reference.Maxversionupcoming;
                            break;
                        case (int)Constants.ModuleType.OPENNOWIPO:
                            sType = IPOController.Reference.MaxversionOpennow;
                            break;
                        case (int)Constants.ModuleType.TOBELISTEDIPO:
                            sType = IPOController.Reference.MaxversionTobelisted;
                            break;

                    }
                }

                // Notifications are raised only when the server marks the batch validated, except
                // new listings, which always notify; new listings are also subscribed to the feed
                // here.
                switch (moduleType)
                {
                    case (int)Constants.ModuleType.NEWLISTINGIPO:
                        if (validatedRecords == 1)
                        {
                            SGBold(IPOController.Reference.IPOList.OfType<NewListings>().ToList());
                        }
                        IPOController.Reference.NotifyPropertyChanged();
                        break;
                    case (int)Constants.ModuleType.TOBELISTEDIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged1();
                        }
                        break;
                    case (int)Constants.ModuleType.UPCOMINGIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged2();
                        }
                        break;
                    case (int)Constants.ModuleType.OPENNOWIPO:
                        if (validatedRecords == 1)
                        {
                            IPOController.Reference.NotifyPropertyChanged3();
                        }
                        break;
                }
                // The comparison runs before SetMaxVersion, so it sees the previous version
                // against the incoming one.
                bool iscomapreVersion = IPOController.Reference.CompareversionNo(moduleType, sType);
                SetMaxVersion(moduleType, sType);
                LoginEvents.Reference.DetailRequest();
                // Refresh touches UI elements, so it is queued on the dispatcher; UpdateData may
                // run off the UI thread.
                Dispatcher.BeginInvoke(new Action(Refresh));
                #region Subscribe
                // Smart search is told only when the record count equals the data length field.
                if (totalRecords == Datalength)
                {
                    switch (moduleType)
                    {
                        case (int)Constants.ModuleType.NEWLISTINGIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.NEWLISTINGIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.TOBELISTEDIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.TOBELISTEDIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.UPCOMINGIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.UPCOMINGIPO.ToString());
                            }
                            break;
                        case (int)Constants.ModuleType.OPENNOWIPO:
                            if (UpdateInSmartSearch != null)
                            {
                                UpdateInSmartSearch(IPOType.OPENNOWIPO.ToString());
                            }
                            break;
                    }
                }


                #endregion

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        private void SGBold(List<NewListings> lstToken)
        {
            // Subscription happens only while IsSubscribeIPO is set.
            if (IsSubscribeIPO)
            {
                // Only new listings with a non-empty segment are subscribed; IssueTypeName serves
                // as both scrip code and token.
                List<MarketWatchItem> mwItems = lstToken.Select(c => new MarketWatchItem { MarketPicExchange = c.ExchangeSegment, ScripCode = c.IssueTypeName, Token = c.IssueTypeName })
                                                       .Where(m => !string.IsNullOrEmpty(m.MarketPicExchange)).ToList();
                if (mwItems.Count() > 0)
                {
                    if (OnFeedRequest != null)
                    {
                        OnFeedRequest(mwItems, true);
                    }
                }
            }
        }

        public void UpdateFeed(Tick tk)
        {
            try
            {
                if (Convert.ToSingle(tk.ScripCode) > 0)
                {
                    // Rows match on ExchangeSegment and IssueType, while subscription keys use
                    // IssueTypeName; changing either side changes which rows receive ticks.
                    var tickData = IPOController.Reference.IPOList.OfType<NewListings>().Where(m => m.ExchangeSegment == tk.Exchange && m.IssueType == tk.ScripName);
                    if (tickData != null)
                    {
                        lock (IPOController.Reference.IPOList)
                        {
                            foreach (var c in tickData)
                            {
                                // The tick's ScripCode is read as the current price and stored in
                                // Arpu; only values above zero reach here.
                                c.Arpu = Convert.ToSingle(tk.ScripCode);
                                // Same formula as in UpdateData, so a live tick and a fresh record
                                // give the same LTP; e.g. Eps 80 and a tick of 72 give -10. Zero
                                // Eps yields 0.
                                c.LTP = c.Eps != 0f ? ((c.Arpu - c.Eps) / c.Eps) * 100f : c.Eps;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }

        }

        private void SetMaxVersion(int moduleType, string sType)
        {
            try
            {
                switch (moduleType)
                {
                    case (int)Constants.ModuleType.NEWLISTINGIPO:
                        IPOController.Reference.MaxversionNewlisting = sType;
                        break;
                    case (int)Constants.ModuleType.UPCOMINGIPO:
                        IPOController.Reference.Maxversionupcoming = sType;
                        break;
                    case (int)Constants.ModuleType.OPENNOWIPO:
                        IPOController.Reference.MaxversionOpennow = sType;
                        break;
                    case (int)Constants.ModuleType.TOBELISTEDIPO:
                        IPOController.Reference.MaxversionTobelisted = sType;
                        break;
                }
                // The cache version is set from the last response's version whatever the module.
                IPOController.Reference.getIPOData.SetCacheVersion(sType);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Unsubscribes the same items SGBold subscribed, built the same way, so the keys match.
        /// </summary>
        public void RemoveSubscribedFeed()
        {
            if (IPOController.Reference.IPOList.Count > 0)
            {
                List<MarketWatchItem> mwItems = IPOController.Reference.IPOList.OfType<NewListings>().Select(c => new MarketWatchItem { MarketPicExchange = c.ExchangeSegment, ScripCode = c.IssueTypeName, Token = c.IssueTypeName })
                                                            .Where(m => !string.IsNullOrEmpty(m.MarketPicExchange)).ToList();
                if (OnFeedRequest != null)
                {
                    OnFeedRequest(mwItems, false);
                }

            }
        }

        public void DisplayDPSRStockInIPONewListing(MarketWatchItem mktitem)
        {
            // Switching to the new listing tab rebuilds _grdIPO, so the search below uses the new
            // grid.
            tabcontainer.SelectedIndex = 2;

            if (_grdIPO.GetTopLevelGroupCount() > 0)
            {

                // Rows are matched by segment and IssueTypeName, the same key used for feed
                // subscription.
                NewListings newListings = IPOController.Reference.IPOList.OfType<NewListings>().FirstOrDefault(m => m.ExchangeSegment == mktitem.MarketPicExchange && m.IssueTypeName == mktitem.Token);
                if (newListings != null)
                {
                    // The index in IPOList is used as the grid row handle, which holds only while
                    // the grid is unsorted.
                    var rowIndex = IPOController.Reference.IPOList.IndexOf(newListings);
                    if (rowIndex >= 0)
                        _grdIPO.View.FocusedRow = _grdIPO.GetRow(rowIndex);
                }
            }

        }

        public void SendSmartSearchIPOReq(string ipoType)
        {
            try
            {
                var type = IPOType.NONE;
                // A failed parse leaves type as NONE, so no request is sent.
                bool result = Enum.TryParse(ipoType, out type);
                switch (type)
                {
                    case IPOType.UPCOMINGIPO:
                        SendRequest(); // UpcomingIPO
                        break;
                    case IPOType.OPENNOWIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(1).ToString());
                        }
                        break;
                    case IPOType.NEWLISTINGIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(2).ToString());
                        }
                        break;
                    case IPOType.TOBELISTEDIPO:
                        if (initPrimary != null)
                        {
                            initPrimary(getRequest(3).ToString());
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("SendSmartSearchIPOReq", ex.Message + " - " + ex.StackTrace);
            }
        }
    }
}
