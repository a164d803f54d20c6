/*
 * A data item pairing a scrip name, DP quantity and DP margin quantity with a direction between
 * two exchanges. Setting the write-only direction flag fills Exchange and AltExchange with
 * opposite exchange names and raises PropertyChanged for both, so a bound view picks up the pair.
 * The constructor sets the flag first, so both exchange fields are filled before the object is
 * returned.
 */
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public class DpTransferExchange:System.ComponentModel.INotifyPropertyChanged
    {
        string _Exchange;
        public string Exchange { get { return _Exchange; } }

        string _altExch;
        public string AltExchange { get { return _altExch; } }

        /// <summary>
        /// Write-only: true gives Exchange NSE and AltExchange BSE, false the reverse, so the two
        /// never hold the same name.
        /// </summary>
        public bool IsTransferNSEtoBSE
        {
            set
            {
                if (value)
                {
                    _Exchange = ExchangeNames.NSE;
                    _altExch = ExchangeNames.BSE;
                }
                else
                {
                    _Exchange = ExchangeNames.BSE;
                    _altExch = ExchangeNames.NSE;
                }

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Exchange"));

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("AltExchange"));
            }
        }
        string _scripName;
        /// <summary>
        /// ScripName, DPQty and DPMarginQty store text as given and raise no PropertyChanged, so
        /// later assignments do not refresh a bound view.
        /// </summary>
        public string ScripName { get { return _scripName; } set { _scripName = value; } }
        string _dpQty;
        public string DPQty { get { return _dpQty; } set { _dpQty = value; } }
        string _dpMaginQty;
        public string DPMarginQty { get { return _dpMaginQty; } set { _dpMaginQty = value; } }

        int _myPropery;
        public int MyProperty { get { return _myPropery; } set { _myPropery = value; } }

        public event PropertyChangedEventHandler PropertyChanged;
        public DpTransferExchange(bool IsTransferNSEtoBSE, string scripName, string dpQty, string dpMarginQty)
        {
            this.IsTransferNSEtoBSE = IsTransferNSEtoBSE;
            this.ScripName = scripName;
            this.DPQty = dpQty;
            this.DPMarginQty = dpMarginQty;
        }
    }
}
