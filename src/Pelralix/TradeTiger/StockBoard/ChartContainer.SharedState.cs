using System;
using System.Windows;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The container members its canvas (ChartCanvas) reads: the hovered
    /// technical view shared by the charts (IsCrossHair, MousePoint, TechView, CurrentIndRec), the page the chart
    /// draws for, the selected term, the scrip and the zoomed control.
    /// </summary>
    public partial class ChartContainer
    {
        /// <summary>Whether a technical view's target, entry and stop-loss zone is drawn (the pointer is on its marker).</summary>
        internal static bool IsCrossHair;

        /// <summary>Where the pointer stood on the marker.</summary>
        internal static Point MousePoint;

        /// <summary>The technical view under the pointer.</summary>
        internal static TechnicalViewGraph TechView;

        /// <summary>The index in the window shown of the value under the pointer.</summary>
        internal static int CurrentIndRec;

        /// <summary>
        /// The page the canvas draws for, from the chart's kind: an index chart draws the index view's levels, a
        /// company chart the fundamental markers, a technical chart the technical markers.
        /// </summary>
        internal enumChildPageType CurrentpPageViewType
        {
            get
            {
                switch (CurrentTranCode)
                {
                    case TradeRequestTranCode.IndexChart:
                        return enumChildPageType.CMEToday;
                    case TradeRequestTranCode.TechnicalView:
                        return enumChildPageType.TechnicalView;
                    default:
                        return enumChildPageType.SlowViewCharts;
                }
            }
        }

        /// <summary>The term chosen in the chart's term box.</summary>
        internal string CurrentSelectExpiryDate
        {
            get { return Convert.ToString(cbTermType.SelectedItem); }
        }

        /// <summary>The scrip the chart asked for (0 for none).</summary>
        internal int ScripCode
        {
            get
            {
                int scripCode;
                int.TryParse(gk.ScripCode, out scripCode);
                return scripCode;
            }
        }

        /// <summary>The control the mouse wheel zooms: the canvas.</summary>
        internal UIElement ZoomControl
        {
            get { return cq; }
        }
    }
}
