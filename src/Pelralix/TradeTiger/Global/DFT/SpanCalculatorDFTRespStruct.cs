/*
 * Carries the figures of a span calculator response: ScanRisk, Spread, AVNOV, SOM, GEMargin, Total
 * and Ttime, all as strings. Because the values are text, Total is whatever was received and is
 * never recomputed from the other parts. Callers that need numbers must parse each field.
 */
#region Using

using System.Xml.Serialization;

#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class SpanCalculatorDFTRespStruct
    {
        #region Accessors and Mutators
        private string _ScanRisk;
        private string _Spread;
        private string _AVNOV;
        private string _SOM;
        private string _GEMargin;
        private string _Total;
        /// <summary>
        /// Ttime is also text, so no date or time parsing happens here.
        /// </summary>
        private string _Ttime;

        public string ScanRisk
        {
            get { return _ScanRisk; }
            set { _ScanRisk = value; }
        }
        public string Spread
        {
            get { return _Spread; }
            set { _Spread = value; }
        }
        public string AVNOV
        {
            get { return _AVNOV; }
            set { _AVNOV = value; }
        }
        public string SOM
        {
            get { return _SOM; }
            set { _SOM = value; }
        }
        public string GEMargin
        {
            get { return _GEMargin; }
            set { _GEMargin = value; }
        }
        public string Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
        public string Ttime
        {
            get { return _Ttime; }
            set { _Ttime = value; }
        }
        #endregion
    }
}
