/*
 * Holds the settings and running figures of one two-scrip strategy as public fields, and can
 * flatten them into one delimited text record. The object is serializable, and ToString writes
 * every field in a fixed order between copies of the shared separator.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.StrategySetting
{
    [Serializable]
    public class CStrategyDetails
    {
        public long StgyId;
        public int Token1;
        public int Token2;
        public string ScripName1;
        public string ScripName2;
        public string StgyName;

        public string OrderType;
        public int Scrip1Depth;
        public int Scrip2Depth;

        public bool isNewOrderAllowed;
        public bool isSqOffAllowed;
        public int OrderFlag;

        public double NewOrderDiff;
        public double SqOffDiff;

        public int MaxQty;
        public int ExistingQty;
        public int BlockedQty;
        public int BlockedSqOffQty;

        public double AvgExistingDiff;

        public double CurrDiff;
        public int TotSqOffQty;
        public double PL;

        public double OrderTolScrip1;
        public double OrderTolScrip2;

        public bool isActive;
        public int LotSize;
        public double M2M;
        public CStrategyDetails()
        {
        }
        /// <summary>
        /// Static, so every instance's ToString uses the same separator, and changing it changes
        /// every record produced afterwards.
        /// </summary>
        public static string sep = "<separator>";

        public override string ToString()
        {
            // Output order differs from declaration order, since StgyName comes before ScripName1.
            // The 27 fields are wrapped in 28 separators, so splitting on sep gives an empty first
            // and last element. Doubles use current-culture formatting, and null strings come out
            // empty.
            return new StringBuilder()
            .Append(sep + StgyId + sep + Token1.ToString() + sep + Token2.ToString() + sep + StgyName + sep +
                ScripName1 + sep + ScripName2 + sep + OrderType + sep + Scrip1Depth.ToString() + sep + Scrip2Depth.ToString() +
                sep + isNewOrderAllowed.ToString() + sep + isSqOffAllowed.ToString() + sep + OrderFlag.ToString() + sep + NewOrderDiff.ToString() + sep +
                SqOffDiff.ToString() + sep + MaxQty.ToString() + sep + ExistingQty.ToString() + sep + BlockedQty.ToString() + sep + BlockedSqOffQty.ToString() + sep +
                AvgExistingDiff.ToString() + sep + CurrDiff.ToString() + sep + TotSqOffQty.ToString() + sep +
                PL.ToString() + sep + OrderTolScrip1.ToString() + sep + OrderTolScrip2.ToString() + sep + isActive.ToString() + sep +LotSize.ToString() + sep + M2M.ToString() + sep)
            .ToString();
        }
    }
}
