using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.Tools;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class IPOController
    {
        public void Add(IPOModle ipo)
        {
            try
            {
                // The check and the add run on the dispatcher thread, so a caller on another
                // thread waits until the list has been updated.
                object value = Global.SingleTonObj.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (ipo != null)
                    {
                        // An entry counts as a duplicate only when series, script name, listing
                        // market and top line all match. The cast assumes the incoming item is a
                        // NewListings; any other type throws here and is only traced.
                        var itemFound = IPOList.OfType<NewListings>().ToList().Where(
                      c => c.Series == ((NewListings)ipo).Series &&
                           c.ScriptName == ((NewListings)ipo).ScriptName && c.CompanyListmarket == ((NewListings)ipo).CompanyListmarket && c.Topline == ((NewListings)ipo).Topline);
                        if (itemFound == null || itemFound.Count() <= 0)
                        {
                            lock (IPOList)
                            {
                                IPOList.Add(ipo);
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceException(this, ex.Message);
            }
        }
        public void AddOpennow(IPOModle ipo)
        {
            try
            {
                object value = Global.SingleTonObj.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (ipo != null)
                    {
                        // An open-now entry counts as a duplicate when series, start date and end
                        // date match; the incoming item must be an OpenNow.
                        var itemFound = IPOListOpennow.OfType<OpenNow>().ToList().Where(
                      c => c.Series == ((OpenNow)ipo).Series &&
                           c.Startdate == ((OpenNow)ipo).Startdate && c.Enddate == ((OpenNow)ipo).Enddate);
                        if (itemFound == null || itemFound.Count() <= 0)
                            IPOListOpennow.Add(ipo);
                    }
                }));
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceException(this, ex.Message);
            }
        }
        public void AddUpcomingIPO(IPOModle ipo)
        {
            try
            {
                object value = Global.SingleTonObj.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (ipo != null)
                    {
                        // An upcoming entry counts as a duplicate when series, issue open and
                        // issue close dates match; the incoming item must be a UPIPO.
                        var itemFound = IPOListupcoming.OfType<UPIPO>().ToList().Where(
                      c => c.Series == ((UPIPO)ipo).Series &&
                           c.IssueOpen == ((UPIPO)ipo).IssueOpen && c.Issueclose == ((UPIPO)ipo).Issueclose);
                        if (itemFound == null || itemFound.Count() <= 0)
                            IPOListupcoming.Add(ipo);
                    }
                }));
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceException(this, ex.Message);
            }
        }
        public void AddTobeListedIPO(IPOModle ipo)
        {
            try
            {
                object value = Global.SingleTonObj.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (ipo != null)
                    {
                        // A to-be-listed entry counts as a duplicate when allotment date, script
                        // name and listing date match; the incoming item must be a TObeListed.
                        var itemFound = IPOListtobelisted.OfType<TObeListed>().ToList().Where(
                      c => c.shareAllocDate == ((TObeListed)ipo).shareAllocDate &&
                           c.ScriptName == ((TObeListed)ipo).ScriptName && c.ListingDate == ((TObeListed)ipo).ListingDate);
                        if (itemFound == null || itemFound.Count() <= 0)
                            IPOListtobelisted.Add(ipo);
                    }
                }));
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceException(this, ex.Message);
            }
        }
    }
}
