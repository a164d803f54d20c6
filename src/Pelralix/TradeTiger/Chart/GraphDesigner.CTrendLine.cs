namespace Pelralix.TradeTiger.Chart
{
    #region class CTrendLine
     /// <summary>
     /// Holds default settings for a new trend line: a start bar index, a length in ticks and the
     /// price values at both ends.
     /// </summary>
     public class CTrendLine
    {
        public int TLStratindex = 50;
        public int NoofTicks = 40;
        /// <summary>
        /// The end index is derived and cannot be set. With the defaults it is 50 + 40 = 90.
        /// </summary>
        public int TLEndindex { get { return TLStratindex + NoofTicks; } }
        public float TLStartValue = 900.6f;
        public float TLEndValue = 950.6f;
        public AnalyserToolType objAnalyserToolType;
        public bool Snap2Price = false;
    }

    #endregion
}
