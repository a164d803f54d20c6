// Stand-in for AmiBroker's automation object "Broker.Application" (the host program, reached through COM, does not run here):
// a database path, the window's visibility, the stocks with their quotations, and the files imported under an import format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Broker
{
    public class Application
    {
        public string DatabasePath { get; set; }
        public int visible { get; set; }
        public Stocks Stocks { get; } = new Stocks();
        public int RefreshCount { get; private set; }

        /// <summary>Lines of every file imported, by the import format named.</summary>
        public Dictionary<string, List<string>> Imported { get; } = new Dictionary<string, List<string>>();

        public int Import(int type, string fileName, string formatName)
        {
            if (!Imported.TryGetValue(formatName, out List<string> lines))
                Imported[formatName] = lines = new List<string>();
            lines.AddRange(File.ReadAllLines(fileName));
            return 0;
        }

        public void RefreshAll()
        {
            RefreshCount++;
        }
    }

    public class Stocks
    {
        private readonly Dictionary<string, Stock> stocks = new Dictionary<string, Stock>(StringComparer.OrdinalIgnoreCase);

        public int Count => stocks.Count;

        public Stock this[string ticker] => stocks[ticker];

        /// <summary>The stock of the ticker, added when it is new.</summary>
        public Stock Add(string ticker)
        {
            if (!stocks.TryGetValue(ticker, out Stock stock))
                stocks[ticker] = stock = new Stock(ticker);
            return stock;
        }
    }

    public class Stock
    {
        public Stock(string ticker) { Ticker = ticker; }

        public string Ticker { get; }
        public Quotations Quotations { get; } = new Quotations();
    }

    public class Quotations
    {
        private readonly SortedDictionary<DateTime, Quotation> quotations = new SortedDictionary<DateTime, Quotation>();

        public int Count => quotations.Count;

        public Quotation this[DateTime date] => quotations[date];

        /// <summary>The quotation of the date ("yyyy-MM-dd HH:mm:ss"), added when it is new.</summary>
        public Quotation Add(string date)
        {
            DateTime at = DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (!quotations.TryGetValue(at, out Quotation quotation))
                quotations[at] = quotation = new Quotation(at);
            return quotation;
        }
    }

    /// <summary>Prices and volume as numbers, converted from what is assigned (text included) as COM converts them.</summary>
    public class Quotation
    {
        private float open, high, low, close, volume;

        public Quotation(DateTime date) { Date = date; }

        public DateTime Date { get; }
        public object Open { get => open; set => open = ToSingle(value); }
        public object High { get => high; set => high = ToSingle(value); }
        public object Low { get => low; set => low = ToSingle(value); }
        public object Close { get => close; set => close = ToSingle(value); }
        public object Volume { get => volume; set => volume = ToSingle(value); }

        private static float ToSingle(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
