/*
 * Maps an exchange code to a tick object obtained from that code's GetInstance call, then stamps
 * the object with the requested code before returning it.
 */
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    public class TickLookUp
    {
        public TickLookUp()
        {
        }

        public static Tick MarketTick(ExCode exCode)
        {
            Tick tick = null;

            switch (exCode)
            {
                case ExCode.NC: tick = NCTick.GetInstance(); break;
                case ExCode.AB: tick = ABTick.GetInstance(); break;
                case ExCode.AN: tick = ANTick.GetInstance(); break;
                case ExCode.NO: tick = NOTick.GetInstance(); break;
                case ExCode.PO: tick = POTick.GetInstance(); break;
                case ExCode.NF: tick = NFTick.GetInstance(); break;
                case ExCode.BC: tick = BCTick.GetInstance(); break;
                case ExCode.BF:
                // BO has no tick class of its own and falls through to BFTick; the ExCode stamped
                // below still records BO.
                case ExCode.BO: tick = BFTick.GetInstance(); break;
                // Any unlisted code yields null, which callers must check for.
                default: tick = null; break;
            }

            if (tick != null)
            {
                // Skipped when tick is null, so unknown codes return null instead of throwing.
                tick.ExCode = exCode;
            }

            return tick;
        }
    }
}
