/*
 * SupDemGraphDataItem wraps one price bar taken from a GraphDataItem. The constructor copies its
 * date, time, prices and quantity, turns the time text into a colon-free integer and into seconds
 * since midnight, and then labels the bar Boring or Exciting by comparing its body with a
 * percentage of its range. The leg, base, formation, zone and end-date fields are only stored here
 * and are set by callers. ToString and GetSupDem write the bar and its zone as comma-separated
 * text, and the zone part is written only when Proximal is above zero.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Data;

namespace Pelralix.TradeTiger.Chart
{
    public class SupDemGraphDataItem
    {
        private int index;
        private int time;
        private string rawTime;

        private int iTime;
        private int tiMeinsEc;

        private float open;
        private float high;
        private float low;
        private float close;

        private long quantity;

        /// <summary>
        /// Percentage of Range that the body may reach while the bar still counts as Boring;
        /// Consume reads it.
        /// </summary>
        private float boreFactor;
        private BEPattern boreExcit;

        private TrendDirection direct;

        private Boolean gaps;

        private Boolean isParsed;

        private bool legIn;
        private bool legOut;
        private bool isBase;

        private FormationPattern formation;

        private float proximal;
        private float distal;

        private int pxLdate;
        private int dslDate;
        private string pxLtime;
        private string dslTime;
        private int endDate;
        private string endTime;
        private DSPattern demandSupply;
        private bool isSpeedBumps;

        /// <summary>
        /// Zero for a bar whose high equals its low, which makes Consume call that bar Boring.
        /// </summary>
        public float Range
        {
            get { return this.High - this.Low; }
        }

        public float Body
        {
            get { return Math.Abs(Close - Open); }
        }

        public SupDemGraphDataItem() { }

        /// <summary>
        /// The steps run in a fixed order: TrdTime is set before the two parsed times that read it,
        /// and Consume runs after the four prices because it uses Body and Range. If anything
        /// throws, IsParsed becomes false and the fields assigned before the failure keep their
        /// values.
        /// </summary>
        public SupDemGraphDataItem(GraphDataItem gdi, float factor)
        {
            try
            {
                this.IsSpeedBumps = false;
                this.DemandSupply = DSPattern.None;
                this.BoreExcit = BEPattern.None;
                this.BoreFactor = factor;
                this.TrdDate = gdi.Date;
                // A null Time becomes an empty string, so the time parsers below, which read
                // Length, get a non-null value.
                this.TrdTime = gdi.Time != null ? gdi.Time : String.Empty;
                // Example: "09:15:30" becomes "091530" and parses to 91530. Because the colons are
                // already gone, ParseITime's colon branch is never taken here, and text that is
                // not a plain integer gives 0.
                this.TrdITime = ParseITime(this.TrdTime.Replace(":", String.Empty));
                // Example: "09:15:30" gives 30 + 15*60 + 9*3600 = 33330 seconds; a time with only
                // two parts, such as "09:15", gives 0.
                this.TimeinSec = GetTime(this.TrdTime);
                this.Open = gdi.OPrice;
                this.High = gdi.HPrice;
                this.Low = gdi.LPrice;
                this.Close = gdi.CPrice;
                this.Quantity = gdi.Quantity;
                this.IsParsed = true;

                this.Consume(factor);

            }
            catch (Exception ex)
            {
                this.IsParsed = false;
                GeneralEvents.Reference.WriteLog(this, ex.ToString());
            }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int TrdDate
        {
            get { return time; }
            private set { time = value; }

        }

        public string TrdTime
        {
            get { return rawTime; }
            private set { rawTime = value; }

        }

        public int TrdITime
        {
            get { return iTime; }
            private set { iTime = value; }

        }

        public int TimeinSec
        {
            get { return tiMeinsEc; }
            private set { tiMeinsEc = value; }
        }

        public float Open
        {
            get { return open; }
            private set { open = value; }
        }

        public float High
        {
            get { return high; }
            private set { high = value; }
        }

        public float Low
        {
            get { return low; }
            private set { low = value; }
        }

        public float Close
        {
            get { return close; }
            private set { close = value; }
        }

        public long Quantity
        {
            get { return quantity; }
            private set { quantity = value; }
        }

        public float BoreFactor
        {
            get { return boreFactor; }
            set { boreFactor = value; }
        }

        public BEPattern BoreExcit
        {
            get { return boreExcit; }
            set { boreExcit = value; }
        }

        public TrendDirection Direct
        {
            get { return direct; }
            set { direct = value; }
        }

        public Boolean Gaps
        {
            get { return gaps; }
            set { gaps = value; }
        }

        public Boolean IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }

        public bool LegIn
        {
            get { return legIn; }
            set { legIn = value; }
        }

        public bool LegOut
        {
            get { return legOut; }
            set { legOut = value; }
        }

        public bool IsBase
        {
            get { return isBase; }
            set { isBase = value; }
        }

        public FormationPattern Formation
        {
            get { return formation; }
            set { formation = value; }
        }

        public float Proximal
        {
            get { return proximal; }
            set { proximal = value; }
        }

        public float Distal
        {
            get { return distal; }
            set { distal = value; }
        }
        
        public int PxlDate
        {
            get { return pxLdate; }
            set { pxLdate = value; }
        }

        public int DslDate
        {
            get { return dslDate; }
            set { dslDate = value; }
        }

        public string PxlTime
        {
            get { return pxLtime; }
            set { pxLtime = value; }
        }

        public string DslTime
        {
            get { return dslTime; }
            set { dslTime = value; }
        }

        public int EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public DSPattern DemandSupply
        {
            get { return demandSupply; }
            set { demandSupply = value; }
        }

        public bool IsSpeedBumps
        {
            get { return isSpeedBumps; }
            set { isSpeedBumps = value; }
        }

        /// <summary>
        /// Worked out again on every read. Unlike TrdITime, it goes through GetITime, which throws
        /// when the text is not an integer once its colons are removed.
        /// </summary>
        public int PxlITime
        {
            get
            {
                return GetITime(this.PxlTime);
            }
        }

        public int DslITime
        {
            get
            {
                return GetITime(this.DslTime);
            }
        }

        public bool IsBreached { get; set; }

        /// <summary>
        /// Null or empty text gives 0, and "10:30:00" gives 103000. Convert.ToInt32 throws a
        /// FormatException on non-numeric text, whereas ParseITime returns 0 for it.
        /// </summary>
        public static int GetITime(string time)
        {
            return !string.IsNullOrEmpty(time) ? Convert.ToInt32(time.Replace(":", string.Empty)) : 0;
        }

        /// <summary>
        /// Returns an empty string when Proximal is zero or negative. Otherwise the fields come in
        /// this order: pattern, distal date and time, proximal date and time, distal, proximal, end
        /// date and time. If an exception occurs, the partial text is discarded and an empty string
        /// is returned.
        /// </summary>
        public string GetSupDem()
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                if (Proximal > 0)
                {
                    sb.Append(this.DemandSupply).Append(",");
                    sb.Append(this.DslDate).Append(",").Append(this.DslTime).Append(",");
                    sb.Append(this.PxlDate).Append(",").Append(this.PxlTime).Append(",");
                    sb.Append(this.Distal).Append(",").Append(this.Proximal).Append(",");
                    sb.Append(this.EndDate).Append(",").Append(this.EndTime);
                }
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                GeneralEvents.Reference.WriteLog(this, ex.Message + "." + ex.StackTrace);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Always writes 14 bar fields. When Proximal is above zero it adds 6 to 8 zone fields,
        /// because DslTime and PxlTime, along with their commas, are left out when they are empty.
        /// A row can therefore have 20, 21 or 22 columns, so readers cannot rely on fixed column
        /// positions after DslDate.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                sb.Append(this.TrdDate).Append(",");
                sb.Append(this.TrdTime).Append(",");
                sb.Append(this.Open).Append(",");
                sb.Append(this.High).Append(",");
                sb.Append(this.Low).Append(",");
                sb.Append(this.Close).Append(",");
                sb.Append(this.Quantity).Append(",");
                sb.Append(this.BoreExcit).Append(",");
                sb.Append(this.Direct).Append(",");
                sb.Append(this.Gaps).Append(",");
                sb.Append(this.LegIn).Append(",");
                sb.Append(this.LegOut).Append(",");
                sb.Append(this.IsBase).Append(",");
                sb.Append(this.Formation);
                if (Proximal > 0)
                {
                        sb.Append(",");
                        sb.Append(this.IsSpeedBumps).Append(",");
                        sb.Append(this.DemandSupply).Append(",");
                        sb.Append(this.DslDate).Append(",");
                        if (!string.IsNullOrEmpty(this.DslTime))
                        {
                            sb.Append(this.DslTime).Append(",");
                        }
                        sb.Append(this.PxlDate).Append(",");
                        if (!string.IsNullOrEmpty(this.PxlTime))
                        {
                            sb.Append(this.PxlTime).Append(",");
                        }
                        sb.Append(this.Distal).Append(",");
                        sb.Append(this.Proximal);
                    }
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                GeneralEvents.Reference.WriteLog(this, ex.Message + "." + ex.StackTrace);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Mean of high, low and close; for example, 110, 90 and 100 give 100.
        /// </summary>
        public float Typical() 
        {
            float value = 0;

            try
            {
                value = (High + Low + Close) / 3;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, ex.ToString());
            }
            return value;
        }

        /// <summary>
        /// A body equal to the threshold counts as Boring. Example: open 100, close 101, high 104,
        /// low 96 and factor 50 give a range of 8, a threshold of 4 and a body of 1, so the bar is
        /// Boring. With a factor of 0, only a bar whose open equals its close is Boring.
        /// </summary>
        private void Consume(float factor)
        {
            try
            {
                if (Body <= (Range * factor / 100))
                {
                    this.BoreExcit = BEPattern.Boring;
                }
                else
                {
                    this.BoreExcit = BEPattern.Exciting;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Empty text gives 0; a null value throws when its Length is read. A failed TryParse
        /// leaves time at 0. Text that contains a colon is then parsed as a decimal, and
        /// Convert.ToInt32 rounds that decimal to the nearest integer, with halves going to the
        /// even neighbour.
        /// </summary>
        private static int ParseITime(string value)
        {
            int time = 0;
            if (value.Length > 0)
            {
                if (!Int32.TryParse(value, out time))
                {
                    if (value.Contains(":"))
                    {
                        time = Convert.ToInt32(GetDecimalTime(value));
                    }
                }
            }

            return time;
        }

        private int GetTime(string value)
        {
            int time = 0;
            if (value.Length > 0)
            {
                // Needs at least three colon-separated parts; any parts after the third are
                // ignored. A part that does not parse adds 0 instead of failing the whole time.
                string[] tValue = value.Split(new char[] { ':' });

                if (tValue.Length > 2)
                {
                    try
                    {
                        time = ParseITime(tValue[2].Trim());
                        time += (ParseITime(tValue[1].Trim()) * 60);
                        time += (ParseITime(tValue[0].Trim()) * 60 * 60);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteLog(this, ex.ToString());
                    }
                }
            }

            return time;
        }

        /// <summary>
        /// A failed Decimal.TryParse sets time to zero, so unparsable text returns 0.
        /// </summary>
        private static decimal GetDecimalTime(string value)
        {
            decimal time = 0.0m;
            if (value.Length > 0)
            {
                Boolean isParsed = Decimal.TryParse(value, out time);
            }
            return time;
        }
    }
}
