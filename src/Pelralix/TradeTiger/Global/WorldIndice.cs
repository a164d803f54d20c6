namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One world index of the feed's world index response, its fields in the order the response
    /// lists them (FeedExchange reads the nine fields of the record into it).
    /// </summary>
    public class WorldIndice
    {
        public WorldIndice(string country, string code, string name, string time, double value, double change, double percentChange, double previousClose, string status)
        {
            Country = country; Code = code; Name = name; Time = time;
            Value = value; Change = change; PercentChange = percentChange; PreviousClose = previousClose; Status = status;
        }

        public string Country { get; private set; }
        public string Code { get; private set; }
        public string Name { get; private set; }
        public string Time { get; private set; }
        public double Value { get; private set; }
        public double Change { get; private set; }
        public double PercentChange { get; private set; }
        public double PreviousClose { get; private set; }
        public string Status { get; private set; }
    }
}
