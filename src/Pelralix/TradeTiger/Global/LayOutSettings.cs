/*
 * Holds display colours and a font, fund-category colours, pivot level colours and a list of
 * per-control colours on one shared instance from Reference. The two brush fields are excluded
 * from binary serialization, so after loading they stay null until assigned. The colour structs
 * beside them are serialized with the object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class LayOutSettings
    {
        [System.NonSerialized]
        public System.Windows.Media.Brush UpColorBrush;
        [System.NonSerialized]
        public System.Windows.Media.Brush DownColorBrush;
        /// <summary>
        /// System.Drawing.Color is a struct, so an unassigned field holds Color.Empty, not null.
        /// </summary>
        public Color UPColor;
        public Color DownColor;
        public Color BackgroundColor;
        public Color TextColor;
        public Font TextFont;
        public Color OpenEnded;
        public Color CloseEnded;
        public Color Growth;
        public Color IncomeDividend;
        public Color Debt;
        public Color Equity;
        public Color EquityDebt;
        public Color Gilt;
        public Color FMP;
        public Color Taxplanning;
        public Color ShortTerm;
        public Color Sector;
        public Color Diversified;
        public Color Index;
        public Color MIP;
        public Color MoneyMarket;
        public Color FundofFunds;
        public Color PivotColor;
        public Color PivotResistance1Color;
        public Color PivotResistance2Color;
        public Color PivotResistance3Color;
        public Color PivotSupport1Color;
        public Color PivotSupport2Color;
        public Color PivotSupport3Color;
        /// <summary>
        /// A new instance starts with an empty list rather than null.
        /// </summary>
        public List<ControlColor> ControlColorCollection = new List<ControlColor>();

       
        public LayOutSettings()
        {

        }


        private static LayOutSettings mktRef = new LayOutSettings();
        public static LayOutSettings Reference
        {
            get
            {
                return mktRef;
            }
        }
       
    }
}
