/*
 * Represents a horizontal price line on a named chart: a price level in Val, its color, dash style
 * and thickness, plus trade alerts through ITradeAlert. The constructors store the level, graph
 * name and color and mark toolType as HorizontalLine, while the parameterless one assigns nothing.
 * HighestHVal and LowestHVal are only stored here, never derived. Alerts sit in a non-serialized
 * collection that each alert member null-checks and recreates on demand, because deserialization
 * leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable]
    public class HorizontalLine : Indicator, ITradeAlert
    {
        /// <summary>
        /// The initializer runs on normal construction, but a [NonSerialized] field comes back null
        /// after deserialization. That is why AddAlert and Alerts recreate it.
        /// </summary>
        [NonSerialized] private ObservableCollectionEx<AlertList> _ListAlert = new ObservableCollectionEx<AlertList>();

        /// <summary>
        /// The default color is pure green (R 0, G 255, B 0). It is kept only when the
        /// parameterless constructor is used.
        /// </summary>
        private Color horizontalLineColor = Color.FromArgb(0, 255, 0);
        private DashStyle horizontalLineStyle;
        private float horizontalLineThickness = 1;
        private float _highestVal, _lowestVal;
        private float val;
        private string graphName;

        public HorizontalLine() { }
        /// <summary>
        /// Style keeps the enum default, DashStyle.Solid, and thickness keeps the field initializer
        /// of 1. A three-argument call binds to this overload rather than the one below, because C#
        /// prefers the candidate that needs no default arguments; both give the same result.
        /// </summary>
        public HorizontalLine(float val, string GraphName, Color horizontalLineColor)
        {
            this.horizontalLineColor = horizontalLineColor;
            this.val = val;
            toolType = Constants.ToolType.HorizontalLine;
            graphName = GraphName;
        }
        public HorizontalLine(float val, string GraphName, Color horizontalLineColor, DashStyle horizontalLineStyle = DashStyle.Solid, float horizontalLineThickness = 1)
        {
            this.horizontalLineColor = horizontalLineColor;
            this.horizontalLineStyle = horizontalLineStyle;
            this.horizontalLineThickness = horizontalLineThickness;
            this.val = val;
            toolType = Constants.ToolType.HorizontalLine;
            graphName = GraphName;
        }

        public float HighestHVal
        {
            get { return this._highestVal; }
            set { this._highestVal = value; }
        }
        public float LowestHVal
        {
            get { return this._lowestVal; }
            set { this._lowestVal = value; }
        }

        [Description("Choose Color"), Category("[Properties]")]
        public Color HorizontalLineColor
        {
            get { return horizontalLineColor; }
            set { horizontalLineColor = value; }
        }
        public float HorizontalLineThickness
        {
            get { return horizontalLineThickness; }
            set { horizontalLineThickness = value; }
        }
        public DashStyle HorizontalLineStyle
        {
            get { return horizontalLineStyle; }
            set { horizontalLineStyle = value; }
        }
        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }


        [Browsable(false)]
        public string GraphName
        {
            get { return graphName; }
            set { graphName = value; }
        }



        [Browsable(false)]
        public Boolean IsAlertSet
        {
            get
            {
                // False when the list is null or holds no alert whose symbol is non-empty and
                // differs from the placeholder string. One such alert is enough to make it true.
                if (_ListAlert == null || _ListAlert.Count(x => x.Symbol != "SYMBOL_PLACEHOLDER" && !string.IsNullOrEmpty(x.Symbol)) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// An alert whose symbol is already present is ignored, while alerts with a blank symbol
        /// are always added. A null alert throws NullReferenceException on the Symbol read.
        /// </summary>
        public void AddAlert(AlertList alert)
        {
            if (_ListAlert == null)
                _ListAlert = new ObservableCollectionEx<AlertList>();
            if (!string.IsNullOrEmpty(alert.Symbol))
            {
                IEnumerable<AlertList> oldAlert = _ListAlert.Where(x => x.Symbol == alert.Symbol);
                if (oldAlert.Count() == 0)
                    _ListAlert.Add(alert);
            }
            else
                _ListAlert.Add(alert);
        }

        /// <summary>
        /// Never returns null, because the list is rebuilt on the first read after deserialization.
        /// Callers can therefore add to the result directly.
        /// </summary>
        public ObservableCollectionEx<AlertList> Alerts
        {
            get
            {
                if (_ListAlert == null)
                    _ListAlert = new ObservableCollectionEx<AlertList>();
                return _ListAlert;
            }
        }

        public Constants.ToolType ToolType
        {
            get
            {
                return toolType;
            }
        }
    }
}
