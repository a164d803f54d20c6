using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class CorporateActionController
    {
        /// <summary>
        /// Merges one update into the master list. The list is changed on the UI dispatcher because
        /// the grid reads it from that thread.
        /// </summary>
        public void AddCA(CorporateActionsModel ca = null)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, ((Action)delegate
                {
                    if (ca != null)
                    {
                        // An existing row counts as the same action when CACompanyName (the scrip), Name and EntityName
                        // all match. Every matching row gets the new dates, purpose and dividend.
                        IEnumerable<CorporateActionsModel> foundAlready = CAistBase.Where(s => s.CACompanyName == ca.CACompanyName && s.Name == ca.Name && s.EntityName == ca.EntityName);
                        if (foundAlready != null && foundAlready.Count() > 0)
                        {
                            foreach (CorporateActionsModel selectedca in foundAlready)
                            {
                                selectedca.CAExDt = ca.CAExDt;
                                selectedca.CAPurpose = ca.CAPurpose;
                                selectedca.CARecDt = ca.CARecDt;
                                selectedca.Dividend = ca.Dividend;                                 
                                selectedca.BookCloseStartDate = ca.BookCloseStartDate;
                                selectedca.BookCloseEndDate = ca.BookCloseEndDate;
                            }
                        }
                        else
                        {
                            // Only a new row adds its symbol and purpose to the filter choices. An
                            // update to an existing row never changes those lists.
                            CAistBase.Add(ca);
                            CorporateActions.refernce.AddSymbol(ca.CACompanyName);
                            CorporateActions.refernce.AddCATypes(ca.CAPurpose);
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Resets the filter to a single day, the current exchange date, and shows it with the
        /// default ex-date sort. The nf and filter arguments are not read.
        /// </summary>
        public void SetCANews(CANewsFilter nf, FilterCriteria filter = FilterCriteria.FilterByDateWithSymbol)
        {
            try
            {               
                CAFilterNews.CANewsDate = Constants.ExchangeTime;
                CAFilterNews.CAStartDate = CAFilterNews.CANewsDate;
                CAFilterNews.CAEndDate = CAFilterNews.CANewsDate;
                // The header is given caNewsdate, not the new CANewsDate set above.
                CorporateActions.refernce.CAHeaderupdate(caNewsdate);
                IEnumerable<CorporateActionsModel> displayData = ExecuteDynamicQuery(CAFilterNews, 0, "");
                if (OnAddPagedCollection != null)
                {
                     OnAddPagedCollection();
                 }
             }
             catch (Exception ex)
             {
                 GeneralEvents.Reference.LogMessage(this, ex.ToString());
             }
         }
    }
}
