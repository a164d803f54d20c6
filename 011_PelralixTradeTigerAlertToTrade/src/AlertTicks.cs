using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// The empty tick of each exchange that AlertWindow.GetTickObj hands out (no file holds these types;
    /// the data model's per-segment ticks are not in the build). They are made empty and read no feed.
    /// </summary>
    public abstract class ExchangeTick : Tick
    {
        public override void ParseFeed(string[] data) { }

        public override void ParseFeedByte(byte[] bdata) { }
    }

    public class MCXFOTick : ExchangeTick { }
    public class BSECMTick : ExchangeTick { }
    public class MCXCMTick : ExchangeTick { }
    public class NCDEXTick : ExchangeTick { }
    public class NSECDTick : ExchangeTick { }
    public class NSEFOTick : ExchangeTick { }
    public class BSEFOTick : ExchangeTick { }
    public class NSECMTick : ExchangeTick { }
}
