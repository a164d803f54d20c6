/*
 * Builds a market-depth object for an exchange code. The Depth is first tagged with the exchange,
 * then given one looked-up resource entry chosen by the code.
 */
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    public class DepthLookUp
    {
        /// <summary>
        /// Returns null for any exchange code without a case, so callers must check the result.
        /// Each listed code appends exactly one entry.
        /// </summary>
        public static Depth MarketDepth(ExCode exCode)
        {
            Depth depth = new Depth();
            depth.Exchange(exCode);
            switch (exCode)
            {
                case ExCode.NSE_CM:
                    depth.AppendTo(LookUp._2D.Resx(893));
                    break;
                case ExCode.NSE_FO:
                    depth.AppendTo(LookUp._2D.Resx(898));
                    break;
                case ExCode.NSE_CD:
                    depth.AppendTo(LookUp._2D.Resx(903));
                    break;
                case ExCode.MCX:
                    depth.AppendTo(LookUp._2D.Resx(908));
                    break;
                case ExCode.NCDEX:
                    depth.AppendTo(LookUp._2D.Resx(913));
                    break;
                case ExCode.MCX_SX_CUR:
                    depth.AppendTo(LookUp._2D.Resx(918));
                    break;
                case ExCode.NSE_CUR:
                    depth.AppendTo(LookUp._2D.Resx(923));
                    break;
                // BSE_CM and BSE_CUR fall through to the same resource index.
                case ExCode.BSE_CM:
                case ExCode.BSE_CUR:
                    depth.AppendTo(LookUp._2D.Resx(928));
                    break;
                default:
                    depth = null;
                    break;
            }
            return depth;
        }
    }
}
