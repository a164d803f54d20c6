/*
 * Declares one detail row of a hit list: a zone name and chart type, a decimal price pair, a byte
 * color and tooltip, a start and end date, and its own update time and flag.
 */
using System;
namespace Pelralix.TradeTiger.Ignite.Model
{
    public interface IIgniteHitListDetail
    {
        int DetailID
        {
            get;
            set;
        }
        /// <summary>
        /// IhlHitListID is an int, like IIgniteHitList.HitListID, while DetailID is this row's own
        /// id.
        /// </summary>
        int IhlHitListID
        {
            get;
            set;
        }
        string ZoneName
        {
            get;
            set;
        }
        string ChartType
        {
            get;
            set;
        }
        decimal PriceOne
        {
            get;
            set;
        }
        decimal PriceTwo
        {
            get;
            set;
        }
        byte Color
        {
            get;
            set;
        }
        string ToolTip
        {
            get;
            set;
        }
        DateTime StartDate
        {
            get;
            set;
        }
        DateTime EndDate
        {
            get;
            set;
        }
        DateTime IghdUpdateDateTime
        {
            get;
            set;
        }
        byte IghdUpdateFlag
        {
            get;
            set;
        }
    }
}
