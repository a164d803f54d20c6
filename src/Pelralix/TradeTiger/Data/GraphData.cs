namespace Pelralix.TradeTiger.Data
{
    using GlobalGraph = Global;

    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// This class stores the corporateAction data , Dictionary of timestamps and instruments data and peRatios
    /// </summary>
    [Serializable]
    public class GraphData
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphData"/> class.
        /// </summary>
        public GraphData()
        {
            this.Data = new List<GlobalGraph.GraphDataItem>();

            this.varCorporateAction = new List<CorporateAction>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphData"/> class.
        /// </summary>
        /// <param name="gd">The gd.</param>
        public GraphData(GraphData gd)
        {
            this.Data = new List<GlobalGraph.GraphDataItem>((gd).Data);

            this.varCorporateAction = new List<CorporateAction>(gd.varCorporateAction);
        }         

        /// <summary>
        /// data of each and every minute
        /// </summary>
        public List<GlobalGraph.GraphDataItem> Data { get; private set; }

        /// <summary>
        /// Corporate action
        /// </summary>
        private List<CorporateAction> varCorporateAction;
        public List<GlobalGraph.GraphDataItem> LstDailyForPE = new List<GlobalGraph.GraphDataItem>();

        /// <summary>
        /// Gets the corporate actions.
        /// </summary>
        /// <value>The corporate actions.</value>
        public List<CorporateAction> CorporateAction
        {
            get
            {
                return this.varCorporateAction;
            }
        }

        /// <summary>
        /// Adds the Corporate Action Data
        /// </summary>
        /// <param name="corporateActionData"></param>
        public void AddCorporateAction(List<CorporateAction> corporateActionData)
        {
            try
            {
                if (this.CorporateAction != null)
                {
                    this.CorporateAction.Sort();
                    if (corporateActionData.Count > 0)
                    {
                        this.CorporateAction.AddRange(corporateActionData);
                    }
                }
            }
            catch (ArgumentNullException exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, exception.ToString());
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, exception.ToString());
            }
        }

        /// <summary>
        /// Fills the Data
        /// </summary>
        /// <param name="paramData"></param>
        public void FillData(List<GlobalGraph.GraphDataItem> paramData, List<CorporateAction> paramCA)
        {
            try
            {
					lock (this.Data)
					{
						if (this.Data.Count == 0)
						{
							this.Data = new List<GlobalGraph.GraphDataItem>();
						}

						// Checking sorting out the TimeStamp
						if (this.Data.Count > 0 && this.Data.Min(e => e.Date) > paramData.Max(e => e.Date))
						{
							this.Data.InsertRange(0, paramData);
						}
						else
						{
							this.Data.AddRange(paramData);
						}

						if (this.CorporateAction.Count == 0)
						{
							this.varCorporateAction = new List<CorporateAction>();
							if (paramCA != null)
							{
								this.CorporateAction.AddRange(paramCA);
							}
						}
						else if (paramCA != null)
						{
							List<CorporateAction> ca = paramCA.Except(this.CorporateAction).ToList();
							if (ca != null)
							{
								this.CorporateAction.AddRange(ca);
							}
						}
					}
            }
            catch (ArgumentNullException exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Data is null on fill data" + exception.ToString());
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "FillData : Reason :" + exception.ToString());
            }
        }

        /// <summary>
        /// Adds the data item to this instance
        /// </summary>
        public void AddData(GlobalGraph.GraphDataItem paramData)
        {
            if (paramData.IsParsed)
            {
                if (this.Data == null)
                {
                    this.Data = new List<GlobalGraph.GraphDataItem>();
                }
                lock (this.Data)
                {
                    // Avoiding duplicates, Server sends duplicate minute data, so when it happens need to ignore duplicates
                    if (!this.Data.Contains(paramData))
                    {
                        this.Data.Add(paramData);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the position of the first item at or after the given time stamp
        /// </summary>
        public void RemoveData(int paramData)
        {
            if (this.Data != null)
            {
                if (paramData > 0)
                {
                    if (this.Data == null)
                    {
                        this.Data = new List<GlobalGraph.GraphDataItem>();
                    }
                    lock (this.Data)
                    {
                        int indexValue = this.Data.FindIndex(minGd => minGd.ITime >= paramData);
                    }
                }
            }
        }

        /// <summary>
        /// sets historical data
        /// </summary>
        /// <param name="lstGdi">List of GraphDataItem items to set to </param>
        public void SetData(List<GlobalGraph.GraphDataItem> lstGdi)
        {
            this.Data = lstGdi;
        }

		/// <summary>
        /// Converts the data items to a pipe separated string.
        /// </summary>
        /// <returns></returns>
        public string ConverttoString()
        {
            StringBuilder sb = new StringBuilder();
            for (int item = 0; item < this.Data.Count; item++)
            {
                sb.Append(this.Data[item].Date).Append("|");
                sb.Append(this.Data[item].OPrice).Append("|");
                sb.Append(this.Data[item].HPrice).Append("|");
                sb.Append(this.Data[item].LPrice).Append("|");
                sb.Append(this.Data[item].CPrice).Append("|");
                sb.Append(this.Data[item].Quantity).Append("|");
                sb.Append(this.Data[item].TrdValue).Append("|");
                sb.Append(this.Data[item].HPrice).Append("|");
                sb.Append(this.Data[item].LPrice).Append("|");
                sb.Append("|");
            }

            return sb.ToString().TrimEnd('|');
        }
    }
}
