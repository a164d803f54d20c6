/*
 * Holds one scrip (tradable instrument) master record and fills it in one of three ways: from
 * explicit code, name and segment, from a split text record, or field by field through the
 * properties. The array constructor tells records apart by field count: more than eight fields is
 * a full record, more than twelve adds the index and price fields, exactly two is a short
 * name-only record, and any other count sets only the exchange and code. Parse errors are logged,
 * not thrown, so a caller can get a partly filled object.
 */
using System;
using Pelralix.TradeTiger.Global.Common;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class CommScripMaster : ScripMaster
    {
        public CommScripMaster(string exchangeName, string scripCode, string scripName, string segment)
        {
            this.ScripCode = scripCode;
            this.ScripName = scripName;
            this.Segment = segment;
        }

        /// <summary>
        /// Fields are read by fixed position in sdata, and each value is trimmed before it is
        /// converted. A failed conversion throws inside the try, so every field assigned before
        /// that point keeps its value and every later one stays at its default.
        /// </summary>
        public CommScripMaster(string exchangeName, string scripCode, string[] sdata)
        {
            try
            {
                this.ExchangeName = exchangeName;
                this.ScripCode = scripCode;

                // More than eight fields means indexes 0 to 8 exist. This branch reads 1 to 7 here
                // and reads index 0 last for the active flag.
                if (sdata.Length > 8)
                {
                    this.CompanyName = sdata[1].Trim();
                    // The text is parsed as a whole number and then stored in a float property.
                    // Text like "2.5" throws a FormatException, which ends parsing at this field.
                    this.Multipler = Convert.ToInt64(sdata[2].Trim());
                    this.InstrumentType = sdata[3].Trim();
                    this.SegmentId = Convert.ToInt64(sdata[4].Trim());
                    this.UnderLyingSymbol = sdata[5].Trim();

                    this.ISIN = sdata[6].Trim();
                    this.CompanyIndexGroup = Convert.ToSingle(sdata[7].Trim());

                    // The optional index and price fields are read only when there are more than
                    // twelve fields, so index 12 always exists here.
                    if (sdata.Length > 12)
                    {
                        this.Indices = sdata[8].Trim();
                        this.WeightageIndices = Convert.ToSingle(sdata[9].Trim());
                        this.PriceBandHigh = Convert.ToInt64(sdata[10].Trim());
                        this.PriceQuotation = sdata[11].Trim();
                        this.PriceUnit = sdata[12].Trim();
                    }

                    // Only the first character of field 0 is kept. An empty field 0 throws
                    // IndexOutOfRangeException after all the other fields are already set, and
                    // ScripName is then left unbuilt.
                    this.Activeflag = sdata[0][0];

                    // WeightageIndices stays 0 unless the over-twelve-field branch read a nonzero
                    // value. In that case the name also gets the underlying symbol and the weight
                    // formatted to two digits on each side of the point, so 5.5 becomes "05.50".
                    if (this.WeightageIndices == 0)
                    {
                        this.ScripName = scripCode + ApplicationConstants.NSECM + this.ScripName;
                    }
                    else
                    {
                        this.ScripName = scripCode + ApplicationConstants.NSECM + this.ScripName + ApplicationConstants.NSECM + this.UnderLyingSymbol + ApplicationConstants.NSECM + this.WeightageIndices.ToString("00.00");
                    }
                }
                else if (sdata.Length == 2)
                {
                    // A blank or whitespace first field leaves ScripName unset and keeps the
                    // scripCode argument as the code.
                    if (!string.IsNullOrWhiteSpace(sdata[0]))
                    {
                        this.ScripName = GlobalMethods.GetCleanName(sdata[0], ApplicationConstants.NSECM);
                        this.ScripCode = sdata[0].Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                // The whole exception text is logged, and construction finishes normally with
                // whatever fields were set.
                GlobalLogger.LogFiles(GeneralEvents.Reference, null, ex.ToString());
            }
        }

        public CommScripMaster() { }

        public string InstrumentType { get; set; }
        public string Symbol { get; set; }
        public long SegmentId { get; set; }
        public string UnderLyingSymbol { get; set; }
        public string ISIN { get; set; }
        public float CompanyIndexGroup { get; set; }
        public string Indices { get; set; }
        public float WeightageIndices { get; set; }
        public long PriceBandHigh { get; set; }
        public string PriceQuotation { get; set; }
        public string PriceUnit { get; set; }

        public long LotSize { get; set; }

        public string LotType { get; set; }

        public long DisplayLotSize { get; set; }

        public string DisplayLotType { get; set; }

        public string PriceTick { get; set; }

        public float Multipler { get; set; }
        /// <summary>
        /// Multiplier and Multipler read and write the same value, so setting either one changes
        /// both.
        /// </summary>
        public float Multiplier { get { return Multipler; } set { Multipler = value; } }

        public string ExpiryDate { get; set; }

        public string OPTType { get; set; }
        /// <summary>
        /// OptionType is another name for OPTType and shares its storage.
        /// </summary>
        public string OptionType { get { return OPTType; } set { OPTType = value; } }

        private string futOpt;
        public string FutOption
        {
            get
            {
                return futOpt;
            }
            set
            {
                futOpt = value;
            }
        }

        public float StrikePrice { get; set; }

        public long MinLotQty { get; set; }

        public string ScripBaseUnit { get; set; }

        public int ScripCommUnitFactor { get; set; }

        public string ScripCommUnit { get; set; }

        public string ScripFullName { get; set; }

        public string DelDeActFlag { get; set; }

        /// <summary>
        /// The field is excluded from runtime serialization, so after a binary round trip Name
        /// comes back null while the other properties are restored.
        /// </summary>
        [NonSerialized]
        private string name;
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public char Activeflag { get; set; }
    }
}
