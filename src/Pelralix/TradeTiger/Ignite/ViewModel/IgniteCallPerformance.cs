/*
 * Parses one string array of call fields into a record with one property per field, and writes
 * most of them back out as one separator-joined string. The constructor reads fixed positions 0 to
 * 19, splits the recommended price into one or two decimals, and joins the two chart-type pieces.
 * It parses both timestamps in the same exact format that ToString writes, then reads the user
 * name and log count from positions chosen by the transaction code. A parse failure is published
 * through GeneralEvents.Reference and is not rethrown, so the object can come out partly filled.
 * DetailStatus is the only computed member.
 */
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Setters only store the value and raise no change notice.
    /// </summary>
    public class IgniteCallPerformance : IIgniteCallPerformance, ICMP
    {
        private int _IgniteCallID;
        private byte _AssetID;
        private byte _TradeID;
        private byte _DetailStatusID;
        private byte _CallStatusID;
        private string _Exchange;
        private int _ScripCode;
        private string _ScripName;
        private byte _RecoID;
        private float _CMP;
        private float _TargetOne;
        private float _TargetTwo;
        private float _StopLoss;
        private string _ChartType;
        private DateTime _InitDateTime;
        private DateTime _UpdDateTime;
        private decimal _ExitPrice;
        private string _EntryType;
        private float _PreviousCMP;
        private decimal _RecoPriceOne;
        private decimal _RecoPriceTwo;
        private string _InitBy;
        private string _UserName;
        private int _LogCount;

        /// <summary>
        /// actualData needs at least 20 items, 21 for the selected-record response and 23 for the
        /// change response; a shorter array throws IndexOutOfRangeException, which the catch below
        /// absorbs after the earlier properties are already set.
        /// </summary>
        public IgniteCallPerformance(string[] actualData, Constants.TradeRequestTranCode transCode)
        {
            // Steps run in array order, so a failure at one index leaves every later property at
            // its default: zero, null or DateTime.MinValue.
            try
            {
                IgniteCallID = Convert.ToInt32(actualData[0]);
                // Convert.ToByte throws OverflowException for values above 255, which ends the
                // parse at this point, and the same holds for the other byte IDs.
                AssetID = Convert.ToByte(actualData[1]);
                TradeID = Convert.ToByte(actualData[2]);
                DetailStatusID = Convert.ToByte(actualData[3]);
                CallStatusID = Convert.ToByte(actualData[4]);
                Exchange = actualData[5];
                ScripCode = Convert.ToInt32(actualData[6]);
                ScripName = actualData[7];
                RecoID = Convert.ToByte(actualData[8]);
                // Float and decimal fields parse with the invariant culture, so a dot is the
                // decimal separator whatever the machine's locale; the whole-number IDs and codes
                // above use the current culture.
                CMP = Convert.ToSingle(actualData[9], CultureInfo.InvariantCulture);
                var RecoPrice = actualData[10];
                // A range such as "100-110" gives RecoPriceOne 100 and RecoPriceTwo 110, and only
                // the first two pieces of the split are read. A single price leaves RecoPriceTwo
                // at its default zero, since the constructor runs once per object.
                if (RecoPrice.Contains('-'))
                {
                    RecoPriceOne = Convert.ToDecimal(RecoPrice.Split('-')[0], CultureInfo.InvariantCulture);
                    RecoPriceTwo = Convert.ToDecimal(RecoPrice.Split('-')[1], CultureInfo.InvariantCulture);
                }
                else
                    RecoPriceOne = Convert.ToDecimal(RecoPrice, CultureInfo.InvariantCulture);
                TargetOne = Convert.ToSingle(actualData[11], CultureInfo.InvariantCulture);
                TargetTwo = Convert.ToSingle(actualData[12], CultureInfo.InvariantCulture);
                StopLoss = Convert.ToSingle(actualData[13], CultureInfo.InvariantCulture);
                // Position 15 is optional: when it is null or empty, ChartType is position 14
                // alone, otherwise both are joined by GeneralEvents.Comma.
                ChartType = string.IsNullOrEmpty(actualData[15]) ? actualData[14] : actualData[14] + GeneralEvents.Comma + actualData[15];
                // Each timestamp must be exactly 14 digits in the form ParseDateTime expects;
                // anything else throws FormatException and stops the parse here.
                InitDateTime = ParseDateTime(actualData[16]);
                UpdDateTime = ParseDateTime(actualData[17]);
                ExitPrice = Convert.ToDecimal(actualData[18], CultureInfo.InvariantCulture);
                EntryType = actualData[19];
                // The tail depends on the transaction code: the selected-record response has the
                // user name at 20, while the change response skips 20 and has the user name at 21
                // and the log count at 22. Any other code leaves UserName null and LogCount zero.
                switch (transCode)
                {
                    case Constants.TradeRequestTranCode.TickerSelectedIgniteCallRecord_Response:
                        UserName = actualData[20];
                        break;
                    case Constants.TradeRequestTranCode.IgniteCallChangeResponse_TranCode:
                        UserName = actualData[21];
                        LogCount = Convert.ToInt32(actualData[22]);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception text is published with this half-built object as the first
                // argument and is not rethrown, so callers always get an instance and can't assume
                // every field was filled.
                GeneralEvents.Reference.Publish(this, ex.ToString());
            }
        }

        public int IgniteCallID
        {
            get { return _IgniteCallID; }
            set { _IgniteCallID = value; }
        }

        public byte AssetID
        {
            get { return _AssetID; }
            set
            {
                _AssetID = value;
            }
        }

        public byte TradeID
        {
            get { return _TradeID; }
            set { _TradeID = value; }
        }

        public byte DetailStatusID
        {
            get { return _DetailStatusID; }
            set
            {
                _DetailStatusID = value;
            }
        }

        /// <summary>
        /// Nothing is cached, so a change to DetailStatusID shows here on the next read.
        /// </summary>
        public string DetailStatus
        {
            get
            {
                return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteDetailStatusbyID(DetailStatusID);
            }
        }

        public byte CallStatusID
        {
            get { return _CallStatusID; }
            set { _CallStatusID = value; }
        }

        public string Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; }
        }

        public int ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        public byte RecoID
        {
            get { return _RecoID; }
            set { _RecoID = value; }
        }

        public float CMP
        {
            get { return _CMP; }
            set
            {
                _CMP = value;
            }
        }

        public float TargetOne
        {
            get { return _TargetOne; }
            set
            {
                _TargetOne = value;
            }
        }

        public float TargetTwo
        {
            get { return _TargetTwo; }
            set
            {
                _TargetTwo = value;
            }
        }

        public float StopLoss
        {
            get { return _StopLoss; }
            set
            {
                _StopLoss = value;
            }
        }

        public string ChartType
        {
            get { return _ChartType; }
            set
            {
                _ChartType = value;
            }
        }

        public DateTime InitDateTime
        {
            get { return _InitDateTime; }
            set
            {
                _InitDateTime = value;
            }
        }

        public DateTime UpdDateTime
        {
            get { return _UpdDateTime; }
            set
            {
                _UpdDateTime = value;
            }
        }

        public decimal ExitPrice
        {
            get { return _ExitPrice; }
            set
            {
                _ExitPrice = value;
            }
        }

        public string EntryType
        {
            get { return _EntryType; }
            set { _EntryType = value; }
        }

        /// <summary>
        /// The constructor doesn't set this; it stays zero until a caller assigns it.
        /// </summary>
        public float PreviousCMP
        {
            get { return _PreviousCMP; }
            set
            {
                _PreviousCMP = value;
            }
        }

        public decimal RecoPriceOne
        {
            get { return _RecoPriceOne; }
            set { _RecoPriceOne = value; }
        }

        public decimal RecoPriceTwo
        {
            get { return _RecoPriceTwo; }
            set
            {
                _RecoPriceTwo = value;
            }
        }

        /// <summary>
        /// Neither filled by the constructor nor written by ToString; only callers set it.
        /// </summary>
        public string InitBy
        {
            get { return _InitBy; }
            set { _InitBy = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public int LogCount
        {
            get { return _LogCount; }
            set { _LogCount = value; }
        }

        /// <summary>
        /// Uses the 24-hour HH pattern and the invariant culture, the same format ToString writes,
        /// so a parsed timestamp comes back out unchanged to the second.
        /// </summary>
        private DateTime ParseDateTime(string dateTimeString)
        {
            return DateTime.ParseExact(dateTimeString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes fields in input-array order up to EntryType, each followed by
        /// GeneralEvents.SpaceWithSlash, including after the last one. RecoPriceTwo, UserName,
        /// LogCount, PreviousCMP and InitBy are not written, and ChartType appears as its joined
        /// value.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            try
            {
                // The numeric fields are appended with the current culture, unlike the invariant
                // parsing in the constructor, while the two timestamps use the invariant 14-digit
                // format.
                sb.Append(IgniteCallID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(AssetID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(TradeID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(DetailStatusID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(CallStatusID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(Exchange).Append(GeneralEvents.SpaceWithSlash)
                  .Append(ScripCode).Append(GeneralEvents.SpaceWithSlash)
                  .Append(ScripName).Append(GeneralEvents.SpaceWithSlash)
                  .Append(RecoID).Append(GeneralEvents.SpaceWithSlash)
                  .Append(CMP).Append(GeneralEvents.SpaceWithSlash)
                  .Append(RecoPriceOne).Append(GeneralEvents.SpaceWithSlash)
                  .Append(TargetOne).Append(GeneralEvents.SpaceWithSlash)
                  .Append(TargetTwo).Append(GeneralEvents.SpaceWithSlash)
                  .Append(StopLoss).Append(GeneralEvents.SpaceWithSlash)
                  .Append(ChartType).Append(GeneralEvents.SpaceWithSlash)
                  .Append(InitDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)).Append(GeneralEvents.SpaceWithSlash)
                  .Append(UpdDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)).Append(GeneralEvents.SpaceWithSlash)
                  .Append(ExitPrice).Append(GeneralEvents.SpaceWithSlash)
                  .Append(EntryType).Append(GeneralEvents.SpaceWithSlash);
            }
            catch (Exception ex)
            {
                // On failure, the text built up to that point is still returned.
                GeneralEvents.Reference.Publish(this, ex.ToString());
            }
            return sb.ToString();
        }
    }
}
