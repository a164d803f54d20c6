using System;
using System.IO;
using System.Xml.Serialization;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// One signal kind the stock scanner can be filtered by.
    /// </summary>
    public class Signal
    {
        public int Id { get; set; }
        public string SType { get; set; }
    }

    /// <summary>
    /// One indicator kind the stock scanner can be filtered by.
    /// </summary>
    public class Indicator
    {
        public int Id { get; set; }
        public string IndicatorName { get; set; }
    }

    /// <summary>
    /// One scrip row of the stock scanner, with the signal text of each of its four scans.
    /// </summary>
    public class RohitScanDataModel
    {
        public string UniqID { get; set; }
        public string InstrumentType { get; set; }
        public int ScripCode { get; set; }
        public int InstrumentCode { get; set; }
        public string ScripName { get; set; }
        public string ExchName { get; set; }
        public string Series { get; set; }
        public string RSStrength { get; set; }
        public string MediumTermReversal { get; set; }
        public string ShortTermReversal { get; set; }
        public string HRStrengthWatch { get; set; }
        public double LastTradedPrice { get; set; }
        public Tick TickData { get; set; }
    }

    /// <summary>
    /// A saved stock scanner window: its key, the signal, indicator and index chosen, kept as an
    /// XML file of the layout.
    /// </summary>
    [Serializable]
    public class RohitScannerTemplate
    {
        public string windowKey { get; set; }
        public Signal signal { get; set; }
        public Indicator indicator { get; set; }
        public string index { get; set; }

        public RohitScannerTemplate Load(string path)
        {
            using (StreamReader reader = new StreamReader(path))
                return (RohitScannerTemplate)new XmlSerializer(typeof(RohitScannerTemplate)).Deserialize(reader);
        }

        public string GenerateLayout()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(RohitScannerTemplate)).Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
