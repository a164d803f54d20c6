/*
 * Declares a call as tracked for performance. It holds ids, the scrip, two decimal recommendation
 * prices, float targets and stop loss, a decimal exit price, timestamps and a log count. ICMP adds
 * the current and previous price, and DetailStatus is read-only text.
 */
using System;
using Pelralix.TradeTiger.Ignite.Model;
namespace Pelralix.TradeTiger.Ignite.Model
{
    public interface IIgniteCallPerformance : ICMP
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
        /// <summary>
        /// C# has no implicit conversion between decimal and float, so comparing RecoPriceOne or
        /// ExitPrice with TargetOne or StopLoss needs an explicit cast.
        /// </summary>
        decimal RecoPriceOne
        {
            get;
            set;
        }
        decimal RecoPriceTwo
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

        decimal ExitPrice
        {
            get;
            set;
        }
        string EntryType
        {
            get;
            set;       
        }
        /// <summary>
        /// DetailStatus has no setter, so its text comes from the implementer, apart from the
        /// settable DetailStatusID byte.
        /// </summary>
        string DetailStatus
        {
            get;
        }
        string InitBy
        {
            get;
            set;
        }
        string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// LogCount is a settable int, not a count taken from any collection on this object.
        /// </summary>
        int LogCount
        {
            get;
            set;
        }

    }

}
