/*
 * Carries the exchange and scheme code of a mutual-fund row to event handlers. It also carries
 * flags telling the handler whether to open a new window, whether the request came from a WPF
 * chart and whether it came from a double click. Handlers can test IsSchemeSelected to tell a real
 * row from an empty hit.
 */
using System;

namespace Pelralix.TradeTiger.MFMarketWatch
{
    public class MFMarketDepthEventArgs : EventArgs
    {
        private string schemeCode;
        private string exchange;
        private bool isNew;
        private bool isWpfChart;
        private bool isMouseDoubleClicked;

        /// <summary>
        /// The exchange comes first and the scheme code second in the argument list, and the
        /// scripCode argument is stored as SchemeCode.
        /// </summary>
        public MFMarketDepthEventArgs(string exchName, string scripCode, bool isNew, bool isWpfChart, bool isMouseDoubleClicked)
        {
            this.SchemeCode = scripCode;
            this.Exchange = exchName;
            this.OpenInNewWindow = isNew;
            this.IsWpfChart = isWpfChart;
            this.IsMouseDoubleClicked = isMouseDoubleClicked;
        }

        /// <summary>
        /// IsMouseDoubleClicked is not set here, so it keeps the default false, the same as the
        /// explicit IsWpfChart.
        /// </summary>
        public MFMarketDepthEventArgs(string exchName, string scripCode, bool isNew)
        {
            this.SchemeCode = scripCode;
            this.Exchange = exchName;
            this.OpenInNewWindow = isNew;
            this.IsWpfChart = false;
        }

        public string SchemeCode
        {
            get
            {
                return schemeCode;
            }

            set
            {
                schemeCode = value;
            }
        }

        /// <summary>
        /// True when the event carries a scheme, false when no row was hit.
        /// </summary>
        public bool IsSchemeSelected
        {
            get
            {
                // Both null and an empty code count as no selection, while a code made only of
                // spaces still counts as selected.
                return !string.IsNullOrEmpty(schemeCode);
            }
        }

        public string Exchange
        {
            get
            {
                return exchange;
            }

            set
            {
                exchange = value;
            }
        }

        public bool OpenInNewWindow
        {
            get
            {
                return isNew;
            }

            set
            {
                isNew = value;
            }
        }

        public bool IsWpfChart
        {
            get
            {
                return isWpfChart;
            }

            set
            {
                isWpfChart = value;
            }
        }

        public bool IsMouseDoubleClicked
        {
            get
            {
                return isMouseDoubleClicked;
            }

            set
            {
                isMouseDoubleClicked = value;
            }
        }

    }
}
