/*
 * Exposes the EMF to DP detail rows as a BindingList, so data-bound views receive change
 * notifications as items are added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// For EMF->DP (ToHoldDP) requests
    /// </summary>
    public partial class EMFToDPDetailResponse
    {
        public BindingList<EMFToDPDetail> LstEMFToDPDetail = new BindingList<EMFToDPDetail>();

    }
}
