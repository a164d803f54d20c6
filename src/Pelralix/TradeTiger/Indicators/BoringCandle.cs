/*
 * Holds one integer setting for a boring-candle study, the candle body, which defaults to 50 and
 * must be at least 1. Every value written through CandleBody is copied into the shared Parameters
 * object under the CandleBody display name. ValidateParamter later reads that entry back, so
 * whatever Parameters holds at validation time wins over the field. The constructor creates empty
 * result collections for callers to read, and StudyName builds a label from the display name, the
 * study key and a fixed suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Because data and resultDataLookup are marked NonSerialized, binary serialization skips them
    /// and they come back null after deserialization, while the result dictionaries and parameters
    /// are kept.
    /// </summary>
    [Serializable]
    public class BoringCandle : IStudy
    {
        private string displayname;
        [NonSerialized]
        private List<GraphDataItem> data;                                        // Input data for Plotting
        private Dictionary<string, List<ResultData>> resultData;                 // Output data
        /// <summary>
        /// Per-key lookup from an integer index to a result entry, exposed through the
        /// dicResultData property rather than under its own name.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultDataLookup;
        private Dictionary<string, List<ResultData>> lastResultData;
        private Parameters param;
        /// <summary>
        /// Starting value, which the setter also falls back to when the first assignment is below
        /// 1.
        /// </summary>
        private int candleBody = 50;

        public BoringCandle()
        {
            this.Study = StudyType.BoringCandle;
            this.displayname = DisplayNames.BoringCandle;
            this.param = new Parameters();
            this.data = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.lastResultData = new Dictionary<string, List<ResultData>>();
            // Assigns through dicResultData, which stores into resultDataLookup, the same field.
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return resultDataLookup; }
            set { resultDataLookup = value; }
        }

        [DisplayName("Candle Body")]
        [Category("Parameters")]
        [Description("Value should be Min 1")]
        public int CandleBody
        {
            get
            {
                return this.candleBody;
            }
            set
            {
                // Out-of-range input keeps the current value instead of throwing; for example,
                // assigning 0 while the field is 50 leaves 50 and still writes 50 into Parameters.
                if (value < 1)
                    value = this.candleBody;

                this.candleBody = value;

                // The copy written here is what ValidateParamter reads back, so the setter and
                // validation stay in step.
                this.Parameter.SetValue(DisplayNames.CandleBody, value);

            }

        }

        #region IStudy Members
        [Browsable(false)]
        public string StudyKey {get;set;}
      
        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }



        [Browsable(false)]
        public Pelralix.TradeTiger.Global.Parameters Parameter
        {
            // Replacing the Parameters object does not refresh candleBody; the field changes only
            // once ValidateParamter reads the new object.
            set { this.param = value; }
            get { return this.param; }
        }
    
        [Browsable(false)]
        public DisplayType DisplayType
        {
            set;
            get;
        }

        public List<GraphDataItem> Data
        {
            get { return this.data; }
        }

        public float MinValue
        {
            get { throw new NotImplementedException(); }
        }

        public float MaxValue
        {
            get { throw new NotImplementedException(); }
        }


        public string Input
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ProcessKey
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return this.resultData; }
        }


        public Dictionary<string, List<ResultData>> LastResultData
        {
            get { return this.lastResultData; }
        }

        public StudyType Study
        {
            get;
            set;
        }

        public bool HasResultData
        {
            get { throw new NotImplementedException(); }
        }

        public void AddData(GraphDataItem data)
        {
        }

        public void UpdateData(GraphDataItem data)
        {


        }
        public void AddData(List<GraphDataItem> data = null)
        {
        }

        public float GetValueAt(string dateTime)
        {
            throw new NotImplementedException();
        }

        public bool ValidateParamter()
        {
            try
            {
                // Convert.ToInt32 turns a null entry into 0, which is then rejected below; a
                // non-numeric string throws and is handled by the catch.
                int body = Convert.ToInt32(this.Parameter.GetValue(DisplayNames.CandleBody));
                if (body < 1)
                    return false;
                // Unlike the setter, a rejected value leaves the field untouched and reports
                // false, so "75" is stored as 75 while "0" changes nothing.
                this.candleBody = body;

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with a ValidateParameter prefix instead of being rethrown,
                // and validation then reports failure.
                GeneralEvents.Reference.RaiseOnLogger(this, (DisplayNames.ValidateParameter + ex.ToString()));

                return false;
            }
        }

        public void Calculate()
        {
        }

        public void Calculate(bool lastData)
        {
        }

        public float LastValue(string key)
        {
            throw new NotImplementedException();
        }

        public void Plot()
        {
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                StringBuilder studyName = new StringBuilder();
                try
                {
                    // Builds display name, colon, key and suffix in that order; a null StudyKey
                    // appends nothing, so the label ends with the colon followed directly by the
                    // suffix.
                    studyName.Append(this.DisplayName + DisplayNames.Colon).Append(this.StudyKey).Append(DisplayNames.StudyNameSuffix);
                }
                catch (Exception ex)
                {
                    // On failure the getter logs the error and returns whatever text was built so
                    // far rather than throwing.
                    GeneralEvents.Reference.RaiseOnLogger(this, (DisplayNames.StudyName + ex.ToString()));
                }

                return studyName.ToString();
            }
        }
        public string ErrorLog
        {
            get { throw new NotImplementedException(); }
        }

        public void ClearResultData()
        {
        }
        #endregion

        public float NthPrevious(string key, int value)
        {
            throw new NotImplementedException();
        }

        public bool IsProcessKey(string key)
        {
            throw new NotImplementedException();
        }

        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            throw new NotImplementedException();
        }
    }
}
