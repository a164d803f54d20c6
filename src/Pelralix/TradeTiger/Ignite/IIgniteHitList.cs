/*
 * Declares one hit-list record: byte trade, asset and status ids, the scrip, chart type, message
 * and remarks, and who created or last changed it, with each time kept both as DateTime and as
 * int. ICMP adds the current and previous price.
 */
using System;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// ICMP resolves to the Ignite.Model interface imported above, which gives float CMP and
    /// PreviousCMP. The TradeHunter ICMP, which has LTPrice, is not in scope here.
    /// </summary>
    public interface IIgniteHitList : ICMP
    {
        int HitListID
        {
            get;
            set;
        }
        byte TradeID
        {
            get;
            set;
        }
        byte AssetID
        {
            get;
            set;
        }
        byte StatusID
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
        string ChartType
        {
            get;
            set;
        }
        string UserName
        {
            get;
            set;
        }
        string Msg
        {
            get;
            set;
        }
        string Remarks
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
        string InitBy
        {
            get;
            set;
        }
        string UpdBy
        {
            get;
            set;
        }

        byte UpdateFlag
        {
            get;
            set;
        }
        
    }
}
