/*
 * Declares the full record of one Ignite call. It holds ids for asset, trade, statuses and
 * recommendation, and the scrip. It has prices for recommendation, targets, stop loss and exit,
 * and creation and update stamps. It also has times tied to entry, each target and the stop loss.
 * Two get-only collections hang off each call, one for zone details and one for trade log entries.
 */
using System;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public interface IIgniteCallBase
    {
        int IgniteCallID
        {
            get;
            set;
        }
        byte AssetID
        {
            get;
            set;
        }
        byte TradeID
        {
            get;
            set;
        }
        byte DetailStatusID
        {
            get;
            set;
        }
        byte CallStatusID
        {
            get;
            set;
        }
        string Exchange
        {
            get;
            set;
        }
        int ScripCode
        {
            get;
            set;
        }
        string ScripName
        {
            get;
            set;
        }
        byte RecoID
        {
            get;
            set;
        }
        float CMP
        {
            get;
            set;
        }
        /// <summary>
        /// RecoPrice is a string while the target, stop-loss and exit prices are floats, so
        /// comparing them needs parsing first.
        /// </summary>
        string RecoPrice
        {
            get;
            set;
        }
        float TargetOne
        {
            get;
            set;
        }
        float TargetTwo
        {
            get;
            set;
        } 
        float StopLoss
        {
            get;
            set;
        }
        string ChartType
        {
            get;
            set;
        }
        string TimeFrame
        {
            get;
            set;
        }
        /// <summary>
        /// Creation and update times are held twice, as DateTime and as int, and this contract does
        /// nothing to keep each pair in step.
        /// </summary>
        DateTime InitDateTime
        {
            get;
            set;
        }
        DateTime UpdDateTime
        {
            get;
            set;
        }

        int InitDate
        {
            get;
            set;
        }
        int UpdDate
        {
            get;
            set;
        }
        float ExitPrice
        {
            get;
            set;
        }
        string InitiatedBy
        {
            get;
            set;
        }
        string UpdatedBy
        {
            get;
            set;
        }
        string Msg
        {
            get;
            set;
        }
        string EntryType
        {
            get;
            set;
        }
        string UserName
        {
            get;
            set;
        }
        int ModuleID
        {
            get;
            set;
        }
        string FOScripName
        {
            get;
            set;
        }
        string OddEnhancer
        {
            get;
            set;
        }

        DateTime EntryDateTime
        {
            get;
            set;
        }

        DateTime TOneDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Only the second target time is nullable. TOneDateTime and SLDateTime cannot hold null,
        /// so an unset one has to be shown by a value such as default(DateTime).
        /// </summary>
        DateTime? TTwoDateTime
        {
            get;
            set;
        }

        DateTime SLDateTime
        {
            get;
            set;
        }
        byte ParentUpdatedFlag
        {
            get;
            set;
        }
        /// <summary>
        /// Both collections are get-only, so callers work with the instance the implementer
        /// supplies and cannot replace it through this interface.
        /// </summary>
        ObservableCollectionEx<IgniteDSZoneDetail> LstIgniteDSDetail { get; }
        ObservableCollectionEx<IgniteTradeLog> LstTradeLog { get; }

    }
}
