/*
 * Holds the colours, fonts, report item list and on/off flags for dynamic reports on one shared
 * instance from Reference. The two brush fields are excluded from binary serialization, so after
 * loading they stay null until assigned. The System.Drawing colours and fonts are serialized with
 * the rest of the object.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class DynamicReportSettings
    {
        [System.NonSerialized]
        public System.Windows.Media.Brush DynamicUpColorBrush;
        [System.NonSerialized]
        public System.Windows.Media.Brush DynamicDownColorBrush;

        /// <summary>
        /// BindingList raises list-change events, so a bound view can follow items as they are
        /// added or removed.
        /// </summary>
        public System.ComponentModel.BindingList<DynamicReport> dynamicItems = new System.ComponentModel.BindingList<DynamicReport>();

        public Color DynamicDownColor;
        public Color DynamicUpColor;
        public Font DynamicTextFont;

        public Color TrackBall;
        public Color UPDynaColor;
        public Color DownDynaColor;
        public Font TextDynFont;

        public Color ReportMainColor1;
        public Color ReportMainColor2;
        public Color ReportSubColor1;
        public Color ReportSubColor2;
        /// <summary>
        /// A plain string with no initializer, so it is null on a new instance.
        /// </summary>
        public string HotlistAutoRefresh;

        /// <summary>
        /// Every flag from here on starts false, so a new instance has all of them off.
        /// </summary>
        public bool DynamicRep = false;
        public bool CashLmt = false;
        public bool CommLmt = false;
        public bool CurrLmt = false;

        public bool CashOps = false;
        public bool FnoOps = false;
        public bool CommOps = false;
        public bool CurrOps = false;

        public bool CashMtm = false;
        public bool FnoMtm = false;
        public bool CommMtm = false;
        public bool CurrMtm = false;

        public bool CashBPl = false;
        public bool FnoBpl = false;
        public bool CommBpl = false;
        public bool CurrBpl = false;

       
        public DynamicReportSettings()
        {

        }

        private static DynamicReportSettings dynamicRef = new DynamicReportSettings();
        public static DynamicReportSettings Reference
        {
            get
            {
                return dynamicRef;
            }
        }

        
    }
}
