using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// A stock line moved from a margin pledge back to the depository. The pledged quantity also
    /// starts as the pay-out quantity.
    /// </summary>
    public partial class EMFToDPDetail : INotifyPropertyChanged
    {
        #region Private Fields
        bool isChecked;       
        Dictionary<string, string> data;

        long dPMarginQty;
        long transferQtyForMarginToDP; 
        
        #endregion
        #region Constructor
        public EMFToDPDetail()
        {
            this.data = new Dictionary<string, string>();
            this.data[DataValue.IS_CHECKED] = false.ToString();
            this.data[DataValue.EXCHANGE] = ExchangeSegments.ToString(ExchangeSegment.Cash);
            this.data[DataValue.SCRIP_NAME] = "";
            this.data[DataValue.SCRIP_CODE] = "";            
            this.data[DataValue.DP_PAY_OUT_QTY] = "";
            this.data[DataValue.DP_MARGIN_PLEDGE] = "";
            this.data[DataValue.DP_BALANCE] = "";
        }
        /// <summary>
        /// Any failure, such as a quantity string that is not a valid Int64, is only reported. The
        /// object stays partly filled and can be missing SCRIP_CODE.
        /// </summary>
        public EMFToDPDetail(String ScripName, String DPBalanceQty, String DPMarginQty)
        {
            try
            {
                data = new Dictionary<string, string>();
                
                // The field starts true while the stored flag says False, so the bound check state
                // and the serialised value differ until IsChecked is set.
                this.isChecked = true;

                this.data[DataValue.IS_CHECKED] = false.ToString();
                this.data[DataValue.EXCHANGE] = ExchangeSegments.ToString(ExchangeSegment.Cash);
                this.data[DataValue.SCRIP_NAME] = ScripName;

                // When the scrip name is empty or null, SCRIP_CODE is never added and reading
                // ScripCode throws.
                if (!String.IsNullOrEmpty(data[DataValue.EXCHANGE]))
                {
                    if (!String.IsNullOrEmpty(data[DataValue.SCRIP_NAME]))
                    {
                        this.data[DataValue.SCRIP_CODE] = (ExchangeSegment)Enum.Parse(typeof(ExchangeSegment), data[DataValue.EXCHANGE])+ "-" + data[DataValue.SCRIP_NAME];
                    }
                }

                this.data[DataValue.DP_BALANCE] = DPBalanceQty;
                this.data[DataValue.DP_PAY_OUT_QTY] = DPMarginQty;
                this.data[DataValue.DP_MARGIN_PLEDGE] = DPMarginQty;
                
                // Both quantities are set through their properties so the stored strings use
                // Number2String formatting and change events are raised.
                this.DPMarginQty = Convert.ToInt64(DPMarginQty);
                this.TransferQtyForMarginToDP = Convert.ToInt64(DPMarginQty);
                               
            }
            catch (Exception exc)
            {
                ReferenceLibrary.SendMessage(GeneralEvents.Reference, null, exc.ToString() + " EMFToDPDetail");
            }
        }
        #endregion


        #region Public Properties

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.data[DataValue.IS_CHECKED] = value.ToString();
                this.isChecked = value;
                this.NotifyPropertyChanged(DataValue.IS_CHECKED);
            }
        }

        public string Exchange
        {
            // Always the cash segment, whatever is stored under EXCHANGE.
            get { return ExchangeSegments.ToString(ExchangeSegment.Cash); }
           
        }

        public string ScripName
        {
            get { return this.data[DataValue.SCRIP_NAME]; }
            set { this.data[DataValue.SCRIP_NAME] = value; }
        }

        public string ScripCode
        {
            get { return this.data[DataValue.SCRIP_CODE]; }
            set { this.data[DataValue.SCRIP_CODE] = value; }
        }

        /// <summary>
        /// The source of the line; RequestUtilityNew keeps the lines of type EMFType.DPSR when it
        /// clears the other reports. Null for a line of the EMF-to-DP reply.
        /// </summary>
        public string EMFType { get; set; }

        public long DPBalanceAC
        {
            get { return BusinessBase.String2Long(this.data[DataValue.DP_BALANCE]); }
            set { this.data[DataValue.DP_BALANCE] = BusinessBase.Number2String(ref value); }
        }

        public long DPMarginQty
        {
            get { return dPMarginQty; }
            set
            {
                dPMarginQty = value;
                this.data[DataValue.DP_MARGIN_PLEDGE] = BusinessBase.Number2String(ref value);
                this.NotifyPropertyChanged(DataValue.DP_MARGIN_PLEDGE);
            }
        }

        public long TransferQtyForMarginToDP
        {
            get { return transferQtyForMarginToDP; }
            set
            {
                transferQtyForMarginToDP = value;
                this.data[DataValue.DP_PAY_OUT_QTY] = BusinessBase.Number2String(ref value);
                this.NotifyPropertyChanged(DataValue.DP_PAY_OUT_QTY);
            }
        }

        #endregion
        #region INotifyPropertyChanged Members
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler originalValue, comparand;
                do
                {
                    originalValue = this.propertyChanged;
                    PropertyChangedEventHandler toAdd = (PropertyChangedEventHandler)Delegate.Combine(originalValue, value);
                    comparand = System.Threading.Interlocked.CompareExchange(ref propertyChanged, toAdd, originalValue);

                }
                while (comparand != originalValue);
            }
            remove
            {
                PropertyChangedEventHandler originalValue, comparand;
                do
                {
                    originalValue = this.propertyChanged;
                    PropertyChangedEventHandler toRemove = (PropertyChangedEventHandler)Delegate.Remove(originalValue, value);
                    comparand = System.Threading.Interlocked.CompareExchange(ref propertyChanged, toRemove, originalValue);

                }
                while (comparand != originalValue);
            }
        }

        #endregion

        #region Private Methods

        void NotifyPropertyChanged(string info)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion


    }
}
