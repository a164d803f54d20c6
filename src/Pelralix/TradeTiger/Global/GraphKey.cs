using System;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// GraphKey Class which contains graphdata key details like exchange , scripcode , data type
    /// </summary>
    [Serializable]
    public partial class GraphKey
    {
        #region Private variables
        string interval;
        int corpActionAdjusted = 0;        
        int noofDays = 0;
        int isContract = 0;
        #endregion Private variables

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphKey"/> class.
        /// </summary>
        public GraphKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphKey"/> class.
        /// </summary>
        /// <param name="param">The param.</param>
        public GraphKey(string param)
        {
            try
            {
                string[] arr = param.Split('$');                
                Exchange = arr[0];
                ScripCode = arr[1];
                DataType = (Constants.GraphDataType)Convert.ToInt32(arr[2]);
                interval = arr[3];
                corpActionAdjusted = Convert.ToInt32(arr[4]);
                if ((arr).Count() > 5)
                {
                    StartDate = Convert.ToInt64(arr[5]);
                    EndDate = Convert.ToInt64(arr[6]);
                    if ((arr).Count() > 7)
                        isContract = Convert.ToInt32(arr[7]);
                    if (DataType == Constants.GraphDataType.IntraDay)
                        noofDays = Utility.GetDaysDifference(StartDate, EndDate, Exchange) + 1;
                    else
                        noofDays = 0;
                }
                else
                {
                    StartDate = 0L;
                    EndDate = 0L;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogHandler.Log(GeneralEvents.Reference, null, "Exception caught in GraphKey Constructor : " + ex.StackTrace);
            }
        }
        #endregion constructor

        #region properties
        /// <summary>
        /// Gets or sets the exchange.
        /// </summary>
        /// <value>The exchange.</value>
        public string Exchange { get; set; }
        /// <summary>
        /// Gets or sets the scrip code.
        /// </summary>
        /// <value>The scrip code.</value>
        public string ScripCode { get; set; }
        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public Constants.GraphDataType DataType { get; set; }
        public Constants.GraphDataType SubTypeValue { get { return DataType; } set { DataType = value; } }
        public Constants.GraphDataType GraphDataType { get { return DataType; } set { DataType = value; } }
        public string ExchangeCode { get { return Exchange; } set { Exchange = value; } }
        public string Symbol { get; set; }
        public string Token { get; set; }
        public string ScripName { get; set; }
        public string Periodicity { get; set; }
        public string Frequency { get; set; }
        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>The interval.</value>
        public string Interval
        {
            get { return interval; }
            set { interval = value; }
        }
        /// <summary>
        /// Gets or sets the corp action adjusted.
        /// </summary>
        /// <value>The corp action adjusted.</value>
        public int CorpActionAdjusted
        {
            get { return corpActionAdjusted; }
            set { corpActionAdjusted = value; }
        }
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public long StartDate { get; set; }
        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        public long EndDate { get; set; }
        /// <summary>
        /// Gets or sets the noof days.
        /// </summary>
        /// <value>The noof days.</value>
        public int NoofDays
        {
            get { return noofDays; }
            set { noofDays = value; }
        }
        /// <summary>
        /// Gets or sets the is contract.
        /// </summary>
        /// <value>The is contract.</value>
        public int IsContract
        {
            get { return isContract; }
            set { isContract = value; }
        }
        #endregion properties

        #region overrideMethod
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Exchange + "$" + ScripCode + "$" + (int)DataType + "$" + Interval + "$" + CorpActionAdjusted + "$" + StartDate + "$" + EndDate + "$" + IsContract;
        }
        #endregion overrideMethod

        #region staticMethod
        /// <summary>
        /// Gets the time frame.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="interval">The interval.</param>
        /// <param name="NoOfDays">The no of days.</param>
        /// <returns></returns>
        public static string GetTimeFrame(string dataType, string interval, string NoOfDays = null)
        {
            string timeFrame = string.Empty;
            if (dataType != null)
            {
                if (dataType == "5" || dataType == "7")                
                {
                    if (NoOfDays == null || NoOfDays == "5")
                        timeFrame = "Mins";
                    else
                        timeFrame = NoOfDays + " Day";
                }
            }
            switch (interval)
            {
                case "60":
                    timeFrame += " 1 Hr";
                    break;
                case "120":
                    timeFrame += " 2 Hrs";
                    break;
                case "180":
                    timeFrame += " 3 Hrs";
                    break;
                case "INTERVAL_PLACEHOLDER":
                    timeFrame += " TIMEFRAME_PLACEHOLDER";
                    break;
                default:
                    timeFrame += interval + " Mins";
                    break;
            }
            return timeFrame;
        }
        #endregion staticMethod

        /// <summary>
        /// Same the key except corp action.
        /// </summary>
        /// <param name="gk">The gk.</param>
        /// <returns></returns>
        public bool IsSameKeyExceptCorpAction(GraphKey gk)
        {
            if (Exchange == gk.Exchange && ScripCode == gk.ScripCode &&
                DataType == gk.DataType && Interval == gk.Interval &&
                IsContract == gk.IsContract)
                if (StartDate == gk.StartDate && EndDate == gk.EndDate)
                    return true;
            return false;
        }
    }
}
