/*
 * Holds one row of trade values (pair and scrip text, quantity, prices, lot size and a flag) and
 * raises PropertyChanged after every setter stores its value, so a bound view can refresh just
 * that column. Each setter assigns first and notifies second, so handlers already read the new
 * value. Setters never compare the old and new values, so assigning an unchanged value still
 * raises the event.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class UpdateCloseData : INotifyPropertyChanged
    {
        private string pair;
        private string scripName;
        private int qty;
        private string status;
        /// <summary>
        /// Prices are single-precision floats, so they keep only about seven significant digits.
        /// </summary>
        private float ltp;
        private float exitPrice;
        private float target1;
        private float target2;
        private float stopLoss;
        private float bppPrice;
        /// <summary>
        /// The lot size is a long while Qty is an int, so the two widths differ.
        /// </summary>
        private long lotSize;
        private bool tslStatus;


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise it passes this object as sender with
        /// the given property name.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }

        /// <summary>
        /// Leaves every field at its default (strings null, numbers 0, flag false) and raises no
        /// event, since the setters are bypassed.
        /// </summary>
        public UpdateCloseData()
        {
        }
        public String Pair
        {
            get
            {
                return this.pair;
            }

            set
            {
                this.pair = value;
                // The name passed must match the property name exactly, or a binding on that
                // property will not refresh; renaming a property means updating this string too.
                this.OnPropertyChanged("Pair");
            }
        }
        public String ScripName
        {
            get
            {
                return this.scripName;
            }

            set
            {
                this.scripName = value;
                this.OnPropertyChanged("ScripName");
            }
        }
        public int Qty
        {
            get
            {
                return this.qty;
            }

            set
            {
                this.qty = value;
                this.OnPropertyChanged("Qty");
            }
        }
        public String Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
                this.OnPropertyChanged("Status");
            }
        }
        public float LTP
        {
            get
            {
                return this.ltp;
            }

            set
            {
                this.ltp = value;
                // The notified name is "LTP", matching the property spelling rather than the field
                // name ltp.
                this.OnPropertyChanged("LTP");
            }
        }
        public float ExitPrice
        {
            get
            {
                return this.exitPrice;
            }

            set
            {
                this.exitPrice = value;
                this.OnPropertyChanged("ExitPrice");
            }
        }
        public float Target1
        {
            get
            {
                return this.target1;
            }

            set
            {
                this.target1 = value;
                this.OnPropertyChanged("Target1");
            }
        }
        public float Target2
        {
            get
            {
                return this.target2;
            }

            set
            {
                this.target2 = value;
                this.OnPropertyChanged("Target2");
            }
        }
        public float StopLoss
        {
            get
            {
                return this.stopLoss;
            }

            set
            {
                this.stopLoss = value;
                this.OnPropertyChanged("StopLoss");
            }
        }
        public float BPPPrice
        {
            get
            {
                return this.bppPrice;
            }

            set
            {
                this.bppPrice = value;
                this.OnPropertyChanged("BPPPrice");
            }
        }
        public long LotSize
        {
            get
            {
                return this.lotSize;
            }

            set
            {
                this.lotSize = value;
                this.OnPropertyChanged("LotSize");
            }
        }
        public bool TSLStatus
        {
            get
            {
                return this.tslStatus;
            }

            set
            {
                this.tslStatus = value;
                // The flag notifies on every assignment, including false to false.
                this.OnPropertyChanged("TSLStatus");
            }
        }
    }
}
