/*
 * Holds EMF detail rows in a BindingList, which raises list-change notifications that data-bound
 * views can follow as items change.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class EMFDetailResponse
    {
        public BindingList<EMFDetail> LstEMFDetail = new BindingList<EMFDetail>();

        public EMFDetailResponse()
        {
        }


    }
}
