/*
 * Holds one hit list detail row: a zone drawn on a chart between two prices over a date span, plus
 * level, zone and scrip fields that other screens fill in. The string-array constructor and
 * ToString are a pair. ToString writes the first twelve properties, joined by the tab delimiter,
 * in the same order the constructor reads them back by index. The update time uses one fixed
 * invariant pattern on both sides. Equals and GetHashCode treat two rows as the same zone by its
 * drawing fields and ignore the IDs and the update stamp.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.Model
{
    [Serializable]
    public partial class IgniteHitListDetail : IIgniteHitListDetail
    {
        public IgniteHitListDetail()
        {}

        /// <summary>
        /// Reads fields by position, so finalData needs at least twelve entries in ToString order
        /// or an IndexOutOfRangeException is thrown. Numbers and the start and end dates go through
        /// Convert under the current culture, while entry 10 must match the fixed update-time
        /// pattern exactly. Nothing is caught here, so one bad field stops construction.
        /// </summary>
        public IgniteHitListDetail(string[] finalData)
        {
            DetailID = Convert.ToInt32(finalData[0]);
            IhlHitListID = Convert.ToInt32(finalData[1]);
            ZoneName = finalData[2];
            ChartType = finalData[3];
            PriceOne = Convert.ToDecimal(finalData[4]);
            PriceTwo = Convert.ToDecimal(finalData[5]);
            // Convert.ToByte throws OverflowException for a number outside 0 to 255 and
            // FormatException for non-numeric text.
            Color = Convert.ToByte(finalData[6]);
            ToolTip = finalData[7];
            StartDate = Convert.ToDateTime(finalData[8]);
            EndDate = Convert.ToDateTime(finalData[9]);
            IghdUpdateDateTime = ConvertToDateTime(finalData[10]);
            IghdUpdateFlag = Convert.ToByte(finalData[11]);
        }

        #region GetterSetters

        public int DetailID { get; set; }
        public int IhlHitListID { get; set; }
        public string ZoneName { get; set; }
        public string ChartType { get; set; }
        public decimal PriceOne { get; set; }
        public decimal PriceTwo { get; set; }
        public byte Color { get; set; }
        public string ToolTip { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime IghdUpdateDateTime { get; set; }
        public byte IghdUpdateFlag { get; set; }

        // The level a detail row stands for and its disclosed quantity and price, which the hit
        // list update screen shows as "quantity price" for each of its four levels.
        public string HyperLinkId { get; set; }
        public int DisClosedQty { get; set; }
        public decimal DisClosedPrice { get; set; }

        // The zone a detail row stands for in the hit list popup: its flag (SS1, SS2, DD1, DD2),
        // zone type and entry and target prices, shown as "type-entry-target".
        public string SS_DD_Flag { get; set; }
        public string ZoneType { get; set; }
        public decimal ZProEntryPrice { get; set; }
        public decimal ZProTargetPrice { get; set; }

        // The scrip, trade type, status, remark and user depth levels that a detail copy carries
        // over, each with the setter the business objects call.
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public string Exchange { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeSegmentCode { get; set; }
        public int TradeTypeId { get; set; }
        public byte Status { get; set; }
        public string LatestRemark { get; set; }
        public float UserDepthInitial { get; set; }
        public float UserDepthTarget { get; set; }
        public float UserDepthPost { get; set; }
        public float UserDepthStopLoss { get; set; }
        public float UserDepthExit { get; set; }
        /// <summary>
        /// Each Update method only assigns its property, so calling it is the same as using the
        /// setter.
        /// </summary>
        public void UpdateScripCode(int value) { ScripCode = value; }
        public void UpdateScripName(string value) { ScripName = value; }
        public void UpdateExchange(string value) { Exchange = value; }
        public void UpdateExchangeCode(string value) { ExchangeCode = value; }
        public void UpdateExchangeSegmentCode(string value) { ExchangeSegmentCode = value; }
        public void UpdateTradeTypeId(int value) { TradeTypeId = value; }
        public void UpdateStatus(byte value) { Status = value; }
        public void UpdateLatestRemark(string value) { LatestRemark = value; }
        public void UpdateUserDepthInitial(float value) { UserDepthInitial = value; }
        public void UpdateUserDepthTarget(float value) { UserDepthTarget = value; }
        public void UpdateUserDepthPost(float value) { UserDepthPost = value; }
        public void UpdateUserDepthStopLoss(float value) { UserDepthStopLoss = value; }
        public void UpdateUserDepthExit(float value) { UserDepthExit = value; }

        #endregion GetterSetters

        /// <summary>
        /// Writes the same twelve fields the string-array constructor reads, with the tab delimiter
        /// after each one except the last. A null string field appends nothing and leaves an empty
        /// slot. A string field that itself holds the delimiter would shift every later field when
        /// the line is split again.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DetailID).Append(Constants.TabDelimiter);
            sb.Append(IhlHitListID).Append(Constants.TabDelimiter);
            sb.Append(ZoneName).Append(Constants.TabDelimiter);
            sb.Append(ChartType).Append(Constants.TabDelimiter);
            sb.Append(PriceOne).Append(Constants.TabDelimiter);
            sb.Append(PriceTwo).Append(Constants.TabDelimiter);
            sb.Append(Color).Append(Constants.TabDelimiter);
            sb.Append(ToolTip).Append(Constants.TabDelimiter);
            // Start and end dates use the current culture's default DateTime format, which the
            // constructor's Convert.ToDateTime reads back under that same culture.
            sb.Append(StartDate).Append(Constants.TabDelimiter);
            sb.Append(EndDate).Append(Constants.TabDelimiter);
            // HH is the 24-hour clock, so 21:15 and 09:15 stay distinct.
            sb.Append(IghdUpdateDateTime.ToString(@"yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).Append(Constants.TabDelimiter);
            sb.Append(IghdUpdateFlag);
            return sb.ToString();
        }

        /// <summary>
        /// Used only by the string-array constructor for the update time. ParseExact throws
        /// FormatException when a part is missing or not two digits wide, for example a
        /// single-digit hour, and throws ArgumentNullException on null.
        /// </summary>
        DateTime ConvertToDateTime(string value)
        {
            // Same pattern as ToString, so a value written there parses back here.
            return DateTime.ParseExact(value, @"yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Overrides

        /// <summary>
        /// Two rows are equal when ZoneName, ChartType, both prices, Color, StartDate and EndDate
        /// all match. DetailID, IhlHitListID, the update stamp and the level, zone and scrip fields
        /// are never compared, and null or any other type is unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            var fieldInfoItem = other as IgniteHitListDetail;

            if (fieldInfoItem == null)
            {
                return false;
            }

            if (ZoneName == fieldInfoItem.ZoneName)
            {
                if (ChartType == fieldInfoItem.ChartType)
                {
                    if (PriceOne == fieldInfoItem.PriceOne)
                    {
                        if (PriceTwo == fieldInfoItem.PriceTwo)
                        {
                            if (Color == fieldInfoItem.Color)
                            {
                                if (StartDate == fieldInfoItem.StartDate)
                                {
                                    if (EndDate == fieldInfoItem.EndDate)
                                    {
                                        // ToolTip counts only when both rows have one. A row with
                                        // ToolTip "Entry" equals an otherwise matching row whose
                                        // ToolTip is null, but not one whose ToolTip is "Exit".
                                        if (fieldInfoItem.ToolTip != null)
                                        {
                                            if (ToolTip != null)
                                            {
                                                return ToolTip == fieldInfoItem.ToolTip;
                                            }
                                        }

                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// XORs the hashes of six of the fields that Equals compares, leaving out ChartType and
        /// ToolTip, so rows that Equals calls equal always get the same hash; a null ZoneName adds
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = ZoneName == null ? 0 : ZoneName.GetHashCode();
            hash = hash ^ PriceOne.GetHashCode();
            hash = hash ^ PriceTwo.GetHashCode();
            hash = hash ^ StartDate.GetHashCode();
            hash = hash ^ EndDate.GetHashCode();
            hash = hash ^ Color.GetHashCode();
            return hash;
        }

        #endregion Overrides
    }
}
