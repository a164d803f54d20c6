/*
 * Holds one trade-log entry built from a five-item string array, raises a change notification when
 * LogDetail is set, and writes itself back as a pipe-separated line. The array constructor reads
 * the items in order: id, call id, numeric date, date text, detail. ToString emits the same five
 * fields in that order.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.Model
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;

    [Serializable]
    public class IgniteTradeLog :   INotifyPropertyChanged
    {          
        #region Properties

        public int LogDetailId { get; set; }
        public int IgniteCallID { get; set; }

        public int LogDate { get; set; }


        public DateTime LogDateTime { get; set; }

        private string logDetail;
        public string LogDetail
        {
            get { return logDetail; }
            set
            {
                logDetail = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("LogDetail"));
            }
        }
        #endregion

        #region Constructors

        public IgniteTradeLog()
        {

        }

        /// <summary>
        /// Fields are assigned in array order, so if an item fails to parse or the array is shorter
        /// than five, the fields before it keep their values and the rest stay at defaults; the
        /// error is logged rather than thrown.
        /// </summary>
        public IgniteTradeLog(string[] actualData)
        {
            try
            {
                LogDetailId = Convert.ToInt32(actualData[0]);
                IgniteCallID = Convert.ToInt32(actualData[1]);
                LogDate = Convert.ToInt32(actualData[2]);
                LogDateTime = GetDateFromNumber(actualData[3]);
                LogDetail = actualData[4];
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog(this,
                    string.Concat("Error inside IgniteTradeLog .ctor() while parsing: ", ex.Message, " StackTrace: ", ex.StackTrace));
            }
        }

        #endregion


        #region Helpers

        /// <summary>
        /// Expects an eight-digit year-month-day string; any other text, including null, returns
        /// DateTime.MinValue instead of throwing.
        /// </summary>
        private DateTime GetDateFromNumber(string d)
        {
            try
            {
                return DateTime.ParseExact(d, "yyyyMMdd", CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        #endregion

        #region PropertyChanged

        /// <summary>
        /// The empty-delegate initializer gives the event a default handler; deserialization leaves
        /// it null, so the LogDetail setter checks before raising. Handlers are kept out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        /// <summary>
        /// A LogDateTime left at DateTime.MinValue by a failed parse is written as "00010101".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(LogDetailId).Append("|")
            .Append(IgniteCallID).Append("|")
            .Append(LogDate).Append("|")
            .Append(LogDateTime.ToString("yyyyMMdd"))
            .Append("|")
            .Append(LogDetail);


            return sb.ToString();
        }
    }
}
