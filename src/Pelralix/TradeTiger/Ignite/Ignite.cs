/*
 * Declares the enums of the Ignite area: CRUD actions, call duration and status, trade type,
 * trading style and hit-list update remark.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Ignite
{
    public enum CRUD
    {
        Creat,
        Select,
        Update,
        Delete
    }

    public enum CallDurations
    {
        Unknown,
        Long,
        Short
    }
    /// <summary>
    /// Unknown is 0, the default of any unset field of this type. This enum is separate from
    /// TradeHunter.CallStatuses, which has no 0 member.
    /// </summary>
    public enum CallStatuses
    {
        Unknown,
        Pending,
        Activated,
        Expired
    }

    
    public enum TradeTypes
    {
        Unknonwn,
        Buy,
        Sell,
        ShortSell
    }
    public enum TradingStyles
    {
        Unknown,
        Intraday,
        Position
    }
    public enum HitListUpdateRemark
    {
        [Description("Updated")]
        Updated,
        [Description("New")]
        New
    }
}
