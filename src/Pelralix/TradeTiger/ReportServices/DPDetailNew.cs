/*
 * Holds DP detail rows in a BindingList, which raises list-change notifications that data-bound
 * views can follow.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class DPDetailNew
    {
        public BindingList<DPDetail> LstDPDetail = new BindingList<DPDetail>();

        public DPDetailNew()
        {
        }

    }
}
