/*
 * Holds one Trade Hunter strategy call and fills it from a positional string array, either through
 * the constructor (which hands the array to CallDetailsParser) or through UpdateData, which reads
 * fields 0 to 19 in a fixed order. Name properties such as Exchange, AssetName and
 * DetailCallStatus store only numeric ids and look their text up in TradeHunterBusinessObjects on
 * every read. IndexName and the expiry text come from the MarketData scrip masters, matched by
 * ScripCode. Parse failures are logged and swallowed, so a call can be left with only some fields
 * set.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Linq;
using A;

namespace Pelralix.TradeTiger.TradeHunter
{

    [Serializable]
    public partial class THStrategyCallDetails : Notifier, ICMP
    {
        float ltPrice;
        string indexName;
        public THStrategyCallDetails(string[] actualData)
        {
            try
            {
                // Any exception from the parser is logged and not rethrown, so the object is still
                // created even when the array could not be read.
                CallDetailsParser.InitWithData(this, actualData);
            }
            catch (Exception exception)
            {
                PelraLixLogger.L(GeneralEvents.Reference, this, "Failed To Initialize Call!" + exception.Message + Program.Decrypt(1563) + exception.StackTrace);
            }
        }

        public long ScannerId { get; set; }

        public int StrategyId { get; set; }

        public int ExchangeId { get; set; }

        public string Exchange
        {
            get
            {
                return TradeHunterBusinessObjects.Reference.GetTradeHunterCoreNamebyTypeId(this.ExchangeId, TradeHunterCoreType.Exchange);
            }
        }

        public short AssetId { get; set; }

        public string AssetName
        {
            get
            {
                return TradeHunterBusinessObjects.Reference.GetTHAssetNamebyID(this.AssetId);
            }
            set
            {
                AssetId = (byte)TradeHunterBusinessObjects.Reference.GetTHAssetIDbyName(value);
            }
        }

        public int TradeId { get; set; }

        public string TradeName { get; private set; }

        public string Graphkey { get; set; }

        public int ScripCode { get; set; }

        public string ScripName { get; set; }

        public short TrendId { get; set; }

        public string TrendName { get; private set; }

        public string StartDate { get; set; }

        public DateTime StartDateTime { get; private set; }

        public string EndDate { get; set; }

        public DateTime InitDateTime { get; set; }

        public DateTime UpdateDateTime { get; set; }

        public bool IsActive { get; set; }

        public float LTPrice
        {
            get
            {
                return ltPrice;
            }
            set
            {
                // The ref to the backing field lets NotifyPropertyChanged both store the value and
                // raise change notification for bound views.
                NotifyPropertyChanged(A.Program.Decrypt(750), ref ltPrice, value);
            }
        }

        public float PreviousCMP { get; set; }

        public int RecoType { get; set; }

        public string RecoTypeName
        {
            get
            {
                // The name is chosen from RecType, not from RecoType: RecType 1 gives the
                // ReverseCaveat name and any other value gives Caveat.
                return RecType == 1 ? ((CeveatType.ReverseCaveat.ToString())) : ((CeveatType.Caveat.ToString()));
            }
        }

        public float RecoPrice { get; set; }

        public float Target { get; set; }

        public float StopLoss { get; set; }

        public byte DetailStatusId { get; set; }

        public float ExitPrice { get; set; }

        /// <summary>The trend the call was read with: 1 is the long (reverse caveat) trend.</summary>
        public int RecType { get; set; }

        /// <summary>The expiry text of the scrip's derivative name, where it has one.</summary>
        public string ExpiryDate { get; set; }

        /// <summary>The divisor of the scrip's prices, the order's pip unit.</summary>
        public float PriceDivisor { get; set; }

        public string IndexName
        {
            get
            {
                // The result is cached only once a scrip is found; while no match exists, every
                // read repeats the linear scan of the scrip master.
                if (string.IsNullOrEmpty(indexName))
                {
                    CashScripMaster cashSM = null;
                    var assetType = this.Exchange;
                    // Only two exchange names select a cash scrip master; for any other exchange
                    // nothing is looked up and the getter returns null.
                    if (assetType == Program.Decrypt(4352))
                    {
                        // ScripCode is stored as text in the scrip master, so it is parsed to an
                        // int before comparing.
                        cashSM = MarketData.NCScripmaster.Values.FirstOrDefault(s => ParserHelper.GetInt(s.ScripCode) == ScripCode);
                    }
                    else if (assetType == Program.Decrypt(4357))
                    {
                        cashSM = MarketData.BCScripmaster.Values.FirstOrDefault(s => ParserHelper.GetInt(s.ScripCode) == ScripCode);
                    }

                    if (cashSM!=null)
                    {
                        indexName = cashSM.InstType;
                    }
                }

                return indexName;
            }
        }

        public string DetailCallStatus
        {
            get
            {
                return TradeHunterBusinessObjects.Reference.GetTradeHunterCoreNamebyTypeId(this.DetailStatusId, TradeHunterCoreType.Status);
            }
            set
            {
                DetailStatusId = (byte)TradeHunterBusinessObjects.Reference.GetTradeHunterCoreTypeIDbyName(value, TradeHunterCoreType.Status);
            }
        }

        public void UpdateData(string[] actualData)
        {
            try
            {
                // Fields are positional: indexes 0 to 19 must arrive in exactly this order. If the
                // array is shorter, the index error goes to the catch, and every field from that
                // point on keeps its old value.
                ScannerId = ParserHelper.GetLong(actualData[0]);
                StrategyId = ParserHelper.GetInt(actualData[1]);
                ExchangeId = ParserHelper.GetInt(actualData[2]);
                AssetId = ParserHelper.GetShort(actualData[3]);
                TradeId = ParserHelper.GetInt(actualData[4]);
                TradeName = actualData[5];
                ScripCode = ParserHelper.GetInt(actualData[6]);
                ScripName = actualData[7];
                TrendId = ParserHelper.GetShort(actualData[8]);
                TrendName = actualData[9];
                Graphkey = actualData[10];
                StartDate = ParserHelper.CheckDate(actualData[11], Program.Decrypt(1282));
                EndDate = ParserHelper.CheckDate(actualData[12], Program.Decrypt(1282));
                IsActive = Convert.ToBoolean(ParserHelper.GetInt(actualData[13]));
                // If StartDate matches neither accepted format, ParseExact throws, and the expiry
                // and the fields from index 14 onward (RecoType to ExitPrice) are not updated.
                StartDateTime = DateTime.ParseExact(ParserHelper.GetString(StartDate), new string[]
                {
                    Program.Decrypt(22180),
                    Program.Decrypt(9698)
                }, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                RecType = this.TrendId;
                // The expiry is read from the futures scrip master's name for the same scrip code;
                // when no entry matches, ExpiryDate keeps its previous value.
                var exp = MarketData.NFScripmaster.Values.FirstOrDefault(s => s.ScripCode == this.ScripCode.ToString())?.ScripName;
                if (!string.IsNullOrEmpty(exp))
                {
                    if (exp.Contains('-'))
                    {
                        // The second dash-separated piece is taken as the expiry, so a name such
                        // as "AAA-BBB-CCC" gives "BBB".
                        var expiray = exp.Split('-');
                        if (expiray.Length > 1)
                        {
                            ExpiryDate = ParserHelper.GetString(expiray[1]);
                        }
                    }
                }

                RecoType = ParserHelper.GetInt(actualData[14]);
                RecoPrice = ParserHelper.GetFloat(actualData[15]);
                Target = ParserHelper.GetFloat(actualData[16]);
                StopLoss = ParserHelper.GetFloat(actualData[17]);
                DetailStatusId = ParserHelper.GetByte(actualData[18]);
                ExitPrice = ParserHelper.GetFloat(actualData[19]);
            }
            catch (Exception exception)
            {
                PelraLixLogger.L(GeneralEvents.Reference, this, "Failed To Read Properties For Trade Hunter!" + exception.Message + Program.Decrypt(1563) + exception.StackTrace);
            }
        }
    }
}
