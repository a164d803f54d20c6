/*
 * Holds a market-watch rename or delete request and its short-coded reply, as plain public fields.
 */
namespace Pelralix.TradeTiger.Global
{
    public class ResMW
    {
        public short Message;
    }
    public class RenameDelMW
    {
        public long CustomerID;
        public string LoginId;
        public string MktWatchName;
        public string MktWatchReName;
        public short ActionFlag;
    }
}
