using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;


namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class EMFDetail : INotifyPropertyChanged
    {
        #region Private Fields

        bool isChecked;

        bool isParsed = false;
        Dictionary<string, string> data;

        long transferQty;
        float prevClose;

        float dpToMarginForTransfer;
        string dpToMarginForTransferStr;

        float emfMarginValueForTransfer;
        string emfMarginValueForTransferStr;

        string dpMarginValue;
        #endregion
        #region Constructor
        /// <summary>
        /// Starts every known key with a value so that property getters that index the dictionary
        /// never throw KeyNotFoundException; numeric keys start empty and are read back through the
        /// String2Long and String2Float helpers.
        /// </summary>
        public EMFDetail()
        {
            this.data = new Dictionary<string, string>();
            this.data[DataValue.IS_CHECKED] = false.ToString();
            this.data[DataValue.EXCHANGE] = ExchangeSegments.ToString(ExchangeSegment.Cash);
            this.data[DataValue.SCRIP_NAME] = "";
            this.data[DataValue.SCRIP_CODE] = "";
            this.data[DataValue.DP_BALANCE] = "";
            this.data[DataValue.TRANSFER_QTY] = "";
            this.data[DataValue.OFF_MARKET_BALANCE] = "";
            this.data[DataValue.PLEDGED_BALANCE] = "";
            this.data[DataValue.SK_LOCKED] = "";
            this.data[DataValue.TRADEABLE] = "";
            this.data[DataValue.LTP] = "";
            this.data[DataValue.DP_HAIR_CUT] = "";
            this.data[DataValue.VALUE_BEFORE_HR_CUT] = "";
            this.data[DataValue.VALUE_AFTER_HR_CUT] = "";
            this.data[DataValue.ERROR_STATUS] = "";
            this.data[DataValue.ERROR_MSG] = "";

            this.data[DataValue.PREV_CLOSE] = "";
            this.data[DataValue.EMF_MARGIN_VALUE] = "";
            this.data[DataValue.DP_TO_MR_EMF_HAIR_CUT] = "";
            this.data[DataValue.VALUE_AFTER_HR_CUT_MR] = "";
            this.data[DataValue.VALUE_AFTER_HR_CUT_EMF] = "";
        }

        /// <summary>
        /// Parses a '|' separated list of key=value pairs. Any exception in one pair clears
        /// IsParsed and the loop moves on, so a later pair can set it back to true.
        /// </summary>
        public EMFDetail(string param)
        {
            string[] paramArray = param.Split('|');
            this.data = new Dictionary<string, string>();
            isParsed = false;

            // These derived keys are never sent in the message but are read by the margin
            // properties, so they are seeded before parsing to keep those getters from throwing.
            this.data[DataValue.PREV_CLOSE] = "";
            this.data[DataValue.EMF_MARGIN_VALUE] = "";
            this.data[DataValue.DP_TO_MR_EMF_HAIR_CUT] = "";
            this.data[DataValue.VALUE_AFTER_HR_CUT_MR] = "";
            this.data[DataValue.VALUE_AFTER_HR_CUT_EMF] = "";

            int count = 0;
            foreach (String keyValuePair in paramArray)
            {
                try
                {
                    // Exchange and checked state are reset on every pass, so a value for either
                    // key in the message is overwritten by the next pair.
                    this.data[DataValue.EXCHANGE] = ExchangeSegments.ToString(ExchangeSegment.Cash);
                    this.data[DataValue.IS_CHECKED] = false.ToString();
                    if (keyValuePair.Contains(EQUAL))
                    {
                        string[] keyValue = keyValuePair.Split('=');
                        // Only the text between the first and second '=' is kept as the value;
                        // "A=B=C" stores "B" under key "A".
                        this.data[keyValue[0].Trim()] = keyValue[1].Trim();
                        // The last '='-separated piece of every pair is written here, so ErrorMsg
                        // ends up holding the value of the final pair that contains '='.
                        this.data[DataValue.ERROR_MSG] = keyValue[keyValue.Length - 1];
                        isParsed = true;
                        // The value of the first pair becomes the scrip name, whatever its key.
                        if (count == 0)
                        {
                            this.data[DataValue.SCRIP_NAME] = keyValue[keyValue.Length - 1];
                        }

                        if (!String.IsNullOrEmpty(data[DataValue.EXCHANGE]))
                        {
                            if (!String.IsNullOrEmpty(data[DataValue.SCRIP_NAME]))
                            {
                                // The code has the form "<segment>-<scrip name>". Enum.Parse
                                // throws if the stored exchange text is not an ExchangeSegment
                                // name, and the catch then clears IsParsed.
                                this.data[DataValue.SCRIP_CODE] = (ExchangeSegment)Enum.Parse(typeof(ExchangeSegment), data[DataValue.EXCHANGE]) + "-" + data[DataValue.SCRIP_NAME];
                            }
                        }
                        // Indexing SCRIP_CODE throws when it has not been set yet, for example
                        // when the scrip name is empty, so this fallback is reached only if an
                        // earlier pair stored an empty code.
                        if (String.IsNullOrEmpty(data[DataValue.SCRIP_CODE]))
                        {
                            this.data[DataValue.EXCHANGE] = ExchangeSegment.NSECAPITAL.ToString();
                            this.data[DataValue.SCRIP_CODE] = (ExchangeSegment.NSECAPITAL + "-" + data[DataValue.SCRIP_NAME]);
                        }
                    }
                    if (data.ContainsKey(DataValue.DP_BALANCE))
                    {
                        // The transfer quantity defaults to the full DP balance.
                        this.data[DataValue.TRANSFER_QTY] = data[DataValue.DP_BALANCE];
                    }
                    count++;
                    // On the last pair the balance must be a valid Int64 string. An empty or
                    // missing balance throws here, so TransferQty and the haircut values are left
                    // uncomputed.
                    if (count == paramArray.Length)
                    {
                        this.data[DataValue.TRANSFER_QTY] = data[DataValue.DP_BALANCE];
                        this.TransferQty = Convert.ToInt64(data[DataValue.DP_BALANCE]);
                    }
                }
                catch (Exception)
                {
                    isParsed = false;
                }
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

        public bool IsParsed
        {
            get { return this.isParsed; }
            set { this.isParsed = value; }
        }

        public string Exchange
        {
            get { return this.data[DataValue.EXCHANGE]; }
            set { this.data[DataValue.EXCHANGE] = value; }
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

        public long DPBalanceAC
        {
            get { return BusinessBase.String2Long(this.data[DataValue.DP_BALANCE]); }
            set { this.data[DataValue.DP_BALANCE] = BusinessBase.Number2String(ref value); }
        }

        public long TransferQty
        {
            get { return this.transferQty; }
            set
            {
                this.transferQty = value;
                this.data[DataValue.TRANSFER_QTY] = BusinessBase.Number2String(ref value);

                // Haircut value = LTP * qty * (100 - haircut%) / 100, for example 250 * 40 * (100
                // - 20) / 100 = 8000. LTP and the haircut must be set before the quantity, or they
                // read as zero.
                float tempValueAfterHairCut = this.LTP * this.TransferQty * (100 - this.DPHairCut) / 100;
                // The float is rounded through its string form to two decimals, which avoids
                // carrying binary float noise into the rounding.
                this.ValueAfterHairCut = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                //calculate value after hair cut for DP EMF Hair cut
                tempValueAfterHairCut = this.LTP * this.TransferQty * (100 - this.DPEMFHairCutPercentage) / 100;
                this.ValueAfterHairCutForEMFHaircut = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                // The display text shows the transfer value followed by the haircut percentage,
                // for example "8000(20%)".
                this.DPToMarginForTransferStr = this.DPToMarginForTransfer + "(" + this.DPHairCut.ToString() + "%)";
                this.EMFMarginValueForTransferStr = this.EMFMarginValueForTransfer + "(" + this.DPEMFHairCutPercentage.ToString() + "%)";
            }
        }

        public long OffMarketBlockedBalance
        {
            get { return BusinessBase.String2Long(this.data[DataValue.OFF_MARKET_BALANCE]); }
            set { this.data[DataValue.OFF_MARKET_BALANCE] = BusinessBase.Number2String(ref value); }
        }

        public long PledgedBalance
        {
            get { return BusinessBase.String2Long(this.data[DataValue.PLEDGED_BALANCE]); }
            set { this.data[DataValue.PLEDGED_BALANCE] = BusinessBase.Number2String(ref value); }
        }

        public long SKLockedBalance
        {
            get { return BusinessBase.String2Long(this.data[DataValue.SK_LOCKED]); }
            set { this.data[DataValue.SK_LOCKED] = BusinessBase.Number2String(ref value); }
        }

        public string Tradeable
        {
            get { return this.data[DataValue.TRADEABLE]; }
            set { this.data[DataValue.TRADEABLE] = value; }
        }

        public float LTP
        {
            get { return BusinessBase.String2Float(this.data[DataValue.LTP]); }
            set { this.data[DataValue.LTP] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION); }
        }

        public float DPHairCut
        {
            get { return BusinessBase.String2Float(this.data[DataValue.DP_HAIR_CUT]); }
            set { this.data[DataValue.DP_HAIR_CUT] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION); }
        }

        public float ValueBeforeHairCut
        {
            get { return BusinessBase.String2Float(this.data[DataValue.VALUE_BEFORE_HR_CUT]); }
            set { this.data[DataValue.VALUE_BEFORE_HR_CUT] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION); }
        }

        public float ValueAfterHairCut
        {
            get { return BusinessBase.String2Float(this.data[DataValue.VALUE_AFTER_HR_CUT]); }
            set { this.data[DataValue.VALUE_AFTER_HR_CUT] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION); }
        }

        public float PrevClose
        {
            get { return prevClose; }
            set
            {
                // The equality guard means setting the same close again does not recompute
                // anything. A first value of 0 is ignored, because the field already starts at 0.
                if (prevClose != value)
                {
                    prevClose = value;
                    this.data[DataValue.PREV_CLOSE] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION);
                    this.NotifyPropertyChanged(DataValue.PREV_CLOSE);
                    // The first pair of results uses LTP; the margin values below use the previous
                    // close. Both sets must be refreshed when the close changes.
                    float tempValueAfterHairCut = this.LTP * this.TransferQty * (100 - this.DPHairCut) / 100;
                    this.ValueAfterHairCut = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                    tempValueAfterHairCut = this.LTP * this.TransferQty * (100 - this.DPEMFHairCutPercentage) / 100;
                    this.ValueAfterHairCutForEMFHaircut = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                    float dpToMarginForTransferValue = this.DPToMarginForTransfer;
                    this.DPToMarginForTransferStr = BusinessBase.Float2String(ref dpToMarginForTransferValue, StringFormatter.STR_TWO_PRECISSION) + "(" + this.DPHairCut.ToString() + "%)";
                    float emfMarginValueForTransferValue = this.EMFMarginValueForTransfer;
                    this.EMFMarginValueForTransferStr = BusinessBase.Float2String(ref emfMarginValueForTransferValue, StringFormatter.STR_TWO_PRECISSION) + "(" + this.DPEMFHairCutPercentage.ToString() + "%)";

                    // EMF margin value = close * qty * (100 - EMF haircut%) / 100, for example 100
                    // * 10 * (100 - 25) / 100 = 750.
                    tempValueAfterHairCut = this.PrevClose * this.TransferQty * (100 - this.DPEMFHairCutPercentage) / 100;
                    this.EMFMarginValue = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                    tempValueAfterHairCut = this.PrevClose * this.TransferQty * (100 - this.DPHairCut) / 100;
                    this.ValueAfterHairCutForMarginHaircut = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);

                    // The unhaircut transfer value is close * qty, for example 100 * 10 = 1000. It
                    // is set after the strings above, so those strings still show the value from
                    // before this change.
                    tempValueAfterHairCut = this.PrevClose * this.TransferQty;
                    this.EMFMarginValueForTransfer = (float)Math.Round(Convert.ToDouble(tempValueAfterHairCut.ToString()), 2);
                }
            }
        }

        public float EMFMarginValue
        {
            get { return BusinessBase.String2Float(this.data[DataValue.EMF_MARGIN_VALUE]); }
            set
            {

                this.data[DataValue.EMF_MARGIN_VALUE] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION);
                this.NotifyPropertyChanged(DataValue.EMF_MARGIN_VALUE);
            }
        }

        public float DPToMarginForTransfer
        {
            get { return dpToMarginForTransfer; }
            set
            {
                dpToMarginForTransfer = value;
                // The change is raised under a different key than the backing field, so bindings
                // must listen for VALUE_AFTER_HR_CUT_MARGIN_HAIR_CUT.
                this.NotifyPropertyChanged(DataValue.VALUE_AFTER_HR_CUT_MARGIN_HAIR_CUT);
            }
        }

        public float ValueAfterHairCutForMarginHaircut
        {
            get { return BusinessBase.String2Float(this.data[DataValue.VALUE_AFTER_HR_CUT_MR]); }
            set
            {
                this.data[DataValue.VALUE_AFTER_HR_CUT_MR] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION);
                this.NotifyPropertyChanged(DataValue.VALUE_AFTER_HR_CUT_MR);
            }
        }

        public float ValueAfterHairCutForEMFHaircut
        {
            get { return BusinessBase.String2Float(this.data[DataValue.VALUE_AFTER_HR_CUT_EMF]); }
            set
            {
                this.data[DataValue.VALUE_AFTER_HR_CUT_EMF] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION);
                this.NotifyPropertyChanged(DataValue.VALUE_AFTER_HR_CUT_EMF);
            }
        }

        public float EMFMarginValueForTransfer
        {
            get { return emfMarginValueForTransfer; }
            set
            {
                emfMarginValueForTransfer = value;
                this.NotifyPropertyChanged(DataValue.EMF_MARGIN_TRANSFER);
            }
        }

        public float DPEMFHairCutPercentage
        {
            get { return BusinessBase.String2Float(this.data[DataValue.DP_TO_MR_EMF_HAIR_CUT]); }
            set
            {
                this.data[DataValue.DP_TO_MR_EMF_HAIR_CUT] = BusinessBase.Float2String(ref value, StringFormatter.STR_TWO_PRECISSION);
                // The event uses DP_EMF_HAIR_CUT while storage uses DP_TO_MR_EMF_HAIR_CUT, so
                // bound views must use the event key.
                this.NotifyPropertyChanged(DataValue.DP_EMF_HAIR_CUT);
            }
        }

        public string DPToMarginForTransferStr
        {
            get { return dpToMarginForTransferStr; }
            set
            {
                dpToMarginForTransferStr = value;
                this.NotifyPropertyChanged("DPToMarginForTransferStr");
            }
        }

        public string EMFMarginValueForTransferStr
        {
            get { return emfMarginValueForTransferStr; }
            set
            {
                emfMarginValueForTransferStr = value;
                this.NotifyPropertyChanged("EMFMarginValueForTransferStr");
            }

        }

        public string DPMarginValue
        {
            get { return dpMarginValue; }
            set 
            { 
                dpMarginValue = value;
                this.NotifyPropertyChanged("DPMarginValue");
            }
        }


        [Browsable(false)]
        public string ErrorStatus
        {
            get { return this.data[DataValue.ERROR_STATUS]; }
            set { this.data[DataValue.ERROR_STATUS] = value; }
        }

        [Browsable(false)]
        public string ErrorMsg
        {
            get { return this.data[DataValue.ERROR_MSG]; }
            set { this.data[DataValue.ERROR_MSG] = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes every dictionary entry as key, EQUAL, value, SEPARATOR, in the dictionary's
        /// enumeration order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            String strResult = String.Empty;
            try
            {
                foreach (KeyValuePair<String, String> key in this.data)
                {
                    strBuilder.Append(key.Key + EQUAL + key.Value + SEPARATOR);
                }
                strResult = strBuilder.ToString();
                strBuilder.Remove(0, strBuilder.Length);
                return strResult;
            }

            catch (Exception ex)
            {
                ReferenceLibrary.SendMessage(GeneralEvents.Reference, this, ex.ToString());
                return "";
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Adds and removes handlers without locks. The compare-exchange loop retries until no
        /// other thread has replaced the delegate in the meantime, so concurrent subscribers are
        /// not lost.
        /// </summary>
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
            // With no subscribers the delegate is null, and raising the event is skipped.
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
