/*
 * Holds one price bar copied from a GraphDataItem and adds classifications worked out from that
 * bar and from the bar before it. The three-argument constructor copies the date, times,
 * open/high/low/close prices and quantity. It then labels the bar Boring or Exciting by comparing
 * its body with a percentage of its range. When a previous item is supplied, it also sets the gap
 * flag and the direction from that item's prices. The leg, base, formation, zone, proximal/distal
 * and speed-bump values are not computed here and change only through their public setters.
 * ToString writes the values as one tab-separated line, and exceptions in construction, formatting
 * and calculation are logged through GeneralEvents.Reference.RaiseOnLogger instead of being
 * thrown.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Text;

    public class SupDemDataItem
    {
        private int _index;
        private string _time;
        private int _ITime;
        private int _iSecTime;
        private long _trdDate;
        private float _open;
        private float _high;
        private float _low;
        private float _close;
        private long _quantity;
        /// <summary>
        /// Percentage passed to the constructor; changing BoreFactor later does not redo the
        /// Boring/Exciting label, which is computed once during construction.
        /// </summary>
        private float _boreFactor;
        private BEPattern _boreExcit;
        private Direction _direct;
        private bool _gaps;
        private bool _isParsed;
        private bool _legIn;
        private bool _legOut;
        private bool _isBase;
        private FormationPattern _formation;
        private ZonePower _zoneStrength;
        private float _proximal;
        private float _distal;
        private int _pxlDate;
        private int _dslDate;
        private DSPattern _demand_supply;
        private bool _speedBumps;

        /// <summary>
        /// Leaves every field at its default: prices and quantity are zero, every flag including
        /// IsParsed is false, and each enum holds its zero value.
        /// </summary>
        public SupDemDataItem()
        {
        }

        /// <summary>
        /// If reading gdi throws (for example when it is null), the exception is logged and
        /// IsParsed stays false; lastsddi may be null, as for the first bar, and then Gaps stays
        /// false and Direct stays None.
        /// </summary>
        public SupDemDataItem(GraphDataItem gdi, SupDemDataItem lastsddi, float factor)
        {
            // Cleared first so that any exception part-way through leaves the item marked as not
            // parsed; it becomes true only after every step below has completed.
            this._isParsed = false;
            try
            {
                this._trdDate = gdi.Date;
                this._time = gdi.Time;
                this._open = gdi.OPrice;
                this._high = gdi.HPrice;
                this._low = gdi.LPrice;
                this._close = gdi.CPrice;
                this._quantity = gdi.Quantity;
                this._ITime = gdi.ITime;
                this._iSecTime = gdi.TimeInSec;
                // These defaults stay in place when lastsddi is null, because only the block below
                // changes Gaps and Direct.
                this._demand_supply = DSPattern.None;
                this._boreExcit = BEPattern.None;
                this._direct = Direction.None;
                this._gaps = false;
                this._zoneStrength = ZonePower.None;
                this._boreFactor = factor;
                // Must run after the prices are copied, because Body and Range read them; it
                // replaces the None value assigned to _boreExcit just above.
                this.SetExtraInfo(factor);
                if (lastsddi != null)
                {
                    // Gap up: this bar opens above the previous close and its low stays above the
                    // midpoint of the previous high and close, e.g. previous High 110 and Close
                    // 100 give a midpoint of 105, so open 103 with low 106 is a gap, while low 104
                    // is not.
                    if (this._open > lastsddi.Close && this._low > (lastsddi.High + lastsddi.Close) / 2f)
                    {
                        this._gaps = true;
                    }
                    else if (this._open < lastsddi.Close && this._high < (lastsddi.Low + lastsddi.Close) / 2f)
                    {
                        this._gaps = true;
                    }
                    else
                    {
                        this._gaps = false;
                    }
                    // Direction compares the previous bar's open with this bar's close, not this
                    // bar's own open; equal values count as Up, e.g. previous Open 100 and this
                    // Close 100 give Up.
                    if (lastsddi.Open <= this.Close)
                    {
                        this._direct = Direction.Up;
                    }
                    else if (lastsddi.Open > this.Close)
                    {
                        this._direct = Direction.Down;
                    }
                    else
                    {
                        this._direct = Direction.None;
                    }
                }
                this._isParsed = true;
            }
            catch (Exception exception)
            {
                // The message is the class constant, a backslash, and the full exception text.
                GeneralEvents.Reference.RaiseOnLogger(this, Constants.CLASS_SUPDEM + "\\" + exception.ToString());
                this._isParsed = false;
            }
        }

        /// <summary>
        /// Columns are date, open, high, low, close, quantity, direction, bore/excite label, gaps,
        /// leg in, leg out, base and formation, giving 13 values. The six zone values (speed bumps,
        /// zone strength, proximal date, distal date, proximal, distal) are added only when
        /// Proximal is above zero, giving 19. Floats are formatted by StringBuilder.Append with the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuff = new StringBuilder();
            try
            {
                StringBuilder builder = strBuff.Append(this.TrdDate).Append(Constants.TAB);
                StringBuilder builder2 = strBuff.Append(this.Open).Append(Constants.TAB);
                StringBuilder builder3 = strBuff.Append(this.High).Append(Constants.TAB);
                StringBuilder builder4 = strBuff.Append(this.Low).Append(Constants.TAB);
                StringBuilder builder5 = strBuff.Append(this.Close).Append(Constants.TAB);
                StringBuilder builder6 = strBuff.Append(this.Quantity).Append(Constants.TAB);
                StringBuilder builder7 = strBuff.Append(this.Direct).Append(Constants.TAB);
                StringBuilder builder8 = strBuff.Append(this.BoreExcit).Append(Constants.TAB);
                StringBuilder builder9 = strBuff.Append(this.Gaps).Append(Constants.TAB);
                StringBuilder builder10 = strBuff.Append(this.LegIn).Append(Constants.TAB);
                StringBuilder builder11 = strBuff.Append(this.LegOut).Append(Constants.TAB);
                StringBuilder builder12 = strBuff.Append(this.IsBase).Append(Constants.TAB);
                StringBuilder builder13 = strBuff.Append(this.Formation);
                // Zero or a negative Proximal is treated as no zone, so those rows end after the
                // formation column with no trailing tab.
                if (this.Proximal > 0f)
                {
                    StringBuilder builder14 = strBuff.Append(Constants.TAB).Append(this.IsSpeedBumps).Append(Constants.TAB);
                    StringBuilder builder15 = strBuff.Append(this.ZoneStrength).Append(Constants.TAB);
                    StringBuilder builder16 = strBuff.Append(this.PxlDate).Append(Constants.TAB);
                    StringBuilder builder17 = strBuff.Append(this.DslDate).Append(Constants.TAB);
                    StringBuilder builder18 = strBuff.Append(this.Proximal).Append(Constants.TAB);
                    StringBuilder builder19 = strBuff.Append(this.Distal);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Constants.CLASS_SUPDEM + "\\" + exception.ToString());
                // The partly built row is thrown away, so a failure returns an empty string rather
                // than a truncated line.
                strBuff = new StringBuilder();
            }
            return strBuff.ToString();
        }

        /// <summary>
        /// Mean of high, low and close, e.g. High 12, Low 9, Close 10.5 give 31.5 / 3 = 10.5;
        /// returns 0 if the calculation throws and is logged.
        /// </summary>
        public float Typical()
        {
            float num = 0f;
            try
            {
                num = ((this.High + this.Low) + this.Close) / 3f;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Constants.CLASS_SUPDEM + "\\" + exception.ToString());
            }
            return num;
        }

        /// <summary>
        /// Boring when the body is at most factor percent of the range, e.g. a range of 10 with
        /// factor 50 gives a threshold of 5, so a body of 4 is Boring and a body of 6 is Exciting.
        /// Because the test is inclusive, a bar with equal high and low and equal open and close is
        /// Boring.
        /// </summary>
        private void SetExtraInfo(float factor)
        {
            try
            {
                if (this.Body <= ((this.Range * factor) / 100f))
                {
                    this._boreExcit = BEPattern.Boring;
                }
                else
                {
                    this._boreExcit = BEPattern.Exciting;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Constants.CLASS_SUPDEM + "\\" + exception.ToString());
            }
        }

        /// <summary>
        /// Not set by either constructor, so it stays 0 until the caller assigns a position.
        /// </summary>
        public int Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        public string Time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }

        public int ITime
        {
            get
            {
                return this._ITime;
            }
            set
            {
                this._ITime = value;
            }
        }

        public int TimeInSec
        {
            get
            {
                return this._iSecTime;
            }
            set
            {
                this._iSecTime = value;
            }
        }

        /// <summary>
        /// TrdDate, Open, High, Low, Close, Quantity and BoreExcit have private setters, and only
        /// the constructor writes their fields, so they keep their construction values.
        /// </summary>
        public long TrdDate
        {
            get
            {
                return this._trdDate;
            }
            private set
            {
                this._trdDate = value;
            }
        }

        public float Open
        {
            get
            {
                return this._open;
            }
            private set
            {
                this._open = value;
            }
        }

        public float High
        {
            get
            {
                return this._high;
            }
            private set
            {
                this._high = value;
            }
        }

        public float Low
        {
            get
            {
                return this._low;
            }
            private set
            {
                this._low = value;
            }
        }

        public float Close
        {
            get
            {
                return this._close;
            }
            private set
            {
                this._close = value;
            }
        }

        public long Quantity
        {
            get
            {
                return this._quantity;
            }
            private set
            {
                this._quantity = value;
            }
        }

        public float BoreFactor
        {
            get
            {
                return this._boreFactor;
            }
            set
            {
                this._boreFactor = value;
            }
        }

        public BEPattern BoreExcit
        {
            get
            {
                return this._boreExcit;
            }
            private set
            {
                this._boreExcit = value;
            }
        }

        public Direction Direct
        {
            get
            {
                return this._direct;
            }
            // Public setter, so callers can replace the direction the constructor derived from the
            // previous bar.
            set
            {
                this._direct = value;
            }
        }

        public bool Gaps
        {
            get
            {
                return this._gaps;
            }
            set
            {
                this._gaps = value;
            }
        }

        /// <summary>
        /// Callers can check this to tell a completely built bar from one whose construction was
        /// interrupted by an exception.
        /// </summary>
        public bool IsParsed
        {
            get
            {
                return this._isParsed;
            }
            set
            {
                this._isParsed = value;
            }
        }

        /// <summary>
        /// Computed on every read from the current High and Low rather than stored, so it always
        /// matches them.
        /// </summary>
        public float Range
        {
            get
            {
                return (this.High - this.Low);
            }
        }

        /// <summary>
        /// The absolute value makes the body size the same for rising and falling bars, e.g. Open
        /// 10 and Close 12 or Open 12 and Close 10 both give 2.
        /// </summary>
        public float Body
        {
            get
            {
                return Math.Abs((float) (this.Open - this.Close));
            }
        }

        public bool LegIn
        {
            get
            {
                return this._legIn;
            }
            set
            {
                this._legIn = value;
            }
        }

        public bool LegOut
        {
            get
            {
                return this._legOut;
            }
            set
            {
                this._legOut = value;
            }
        }

        public bool IsBase
        {
            get
            {
                return this._isBase;
            }
            set
            {
                this._isBase = value;
            }
        }

        public FormationPattern Formation
        {
            get
            {
                return this._formation;
            }
            set
            {
                this._formation = value;
            }
        }

        public ZonePower ZoneStrength
        {
            get
            {
                return this._zoneStrength;
            }
            set
            {
                this._zoneStrength = value;
            }
        }

        /// <summary>
        /// ToString uses this being above zero to decide whether to write the zone columns.
        /// </summary>
        public float Proximal
        {
            get
            {
                return this._proximal;
            }
            set
            {
                this._proximal = value;
            }
        }

        public float Distal
        {
            get
            {
                return this._distal;
            }
            set
            {
                this._distal = value;
            }
        }

        public int PxlDate
        {
            get
            {
                return this._pxlDate;
            }
            set
            {
                this._pxlDate = value;
            }
        }

        public int DslDate
        {
            get
            {
                return this._dslDate;
            }
            set
            {
                this._dslDate = value;
            }
        }

        public DSPattern DemandSupply
        {
            get
            {
                return this._demand_supply;
            }
            set
            {
                this._demand_supply = value;
            }
        }

        public bool IsSpeedBumps
        {
            get
            {
                return this._speedBumps;
            }
            set
            {
                this._speedBumps = value;
            }
        }
    }
}
