namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using static Pelralix.TradeTiger.Global.Constants;
    using GCN = global::A.GCN;

    // What the company details screen, its tabs and charts read of the data holder: GetViewIdFromViewName,
    // GetViewFromViewId and GetViews; CheckScripName, GetScripName, GetScripNameFromScripCode, SetCmbScripName and
    // GetIndexView; RaiseOnServerRequest, GetHeaders, BuildFinancialView and GetFinancialView; RaiseDetailScrip,
    // GetScripDetailsFromScipName, PlaceOrder and LoadFromLayout (whose RaiseSendPropertyChanged is SelectedFeedToView);
    // GetFundamentalViewData, GetTechnicalViewData and GetFundamentalView; the position export (ConvertToDataTable,
    // GetColumnsToExport, ExportToExcel).
    public partial class StockViewCoreData
    {
        public int GetViewIdFromViewName(string name)
        {
            try
            {
                // Returns the id of the first view whose name matches exactly, case-sensitive, or
                // 0 when none does. Callers cannot tell "not found" from a real id of 0.
                var templst = _viewList.Where(item => item.ViewName != null && item.ViewName.Equals(name));
                if (templst.Count() == 0)
                {
                    return 0;
                }
                return templst.ElementAt(0).ViewId;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return 0;
            }
        }

        internal string GetViewFromViewId(int viewId)
        {
            try
            {
                // The first match wins when ids repeat. A missing id yields null.
                var templst = _viewList.Where(item => item.ViewId == viewId);
                if (templst.Count() == 0)
                {
                    return null;
                }
                return templst.ElementAt(0).ViewName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }

        internal ReadOnlyCollection<ViewMaster> GetViews()
        {
            try
            {
                return new ReadOnlyCollection<ViewMaster>(_viewList);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }

        internal bool CheckScripName(string scripName)
        {
            try
            {
                lock (this._scripmaster)
                {
                    return this._scripmaster.ContainsScripName(scripName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_CheckScripName, ex.ToString());
                return false;
            }
        }

        public List<string> GetScripName()
        {
            lock (this._scripmaster)
            {
                return this._scripmaster.Select(x => x.ScripName).ToList();
            }
        }

        public string GetScripNameFromScripCode(int scripCode)
        {
            try
            {
                lock (this._scripmaster)
                {
                    return this._scripmaster.GetStockName(scripCode);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetScripNameFromScripCode, ex.ToString());
                return String.Empty;
            }
        }

        public List<string> SetCmbScripName()
        {
                List<string> scrips = new List<string>();
            try
            {
                scrips.Clear();
                // The title is always at index 0, and the scrip names follow in ModelScripsData
                // order.
                scrips.Insert(0, GlobalConstants.StockViewScripsTitle);
                scrips.AddRange(this.ModelScripsData);
                return scrips;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, ex.ToString());
                return null;
            }
        }

        public IndexView GetIndexView(int scripCode, string viewName)
        {
            try
            {
                lock (this._indexViews)
                {
                    return this._indexViews.GetIndexViewByScripCode(scripCode, viewName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetIndexView, ex.ToString());
                return null;
            }
        }

        public void RaiseOnServerRequest(TradeRequestTranCode transCode, string reqData)
        {
            if (OnServerRequest != null)
            {
                // Requests are dropped silently when no handler is attached.
                OnServerRequest(transCode, reqData);
            }
        }

        /// <summary>
        /// This returns a copy of the headers filtered by flag, taken under the header list's lock.
        /// It returns null only when filtering throws.
        /// </summary>
        private List<FinancialViewHeaders> GetHeaders(bool flag)
        {
            try
            {
                lock (this.FinancialViewHeadersList)
                {
                    if (flag)
                    {
                        return this.FinancialViewHeadersList.Where(new Func<FinancialViewHeaders, bool>(IsFlaggedHeader)).ToList<FinancialViewHeaders>();
                    }
                    return this.FinancialViewHeadersList.Where(new Func<FinancialViewHeaders, bool>(IsUnflaggedHeader)).ToList<FinancialViewHeaders>();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x2540), exception);
            }
            return null;
        }

        private DataTable BuildFinancialView(int scripCode)
        {
            DataTable table;
            string str;
            try
            {
                table = DataDealer.CreateFinView();
                str = GCN.A(0x1D09) + Convert.ToString(scripCode) + GCN.A(0x255D);
                if (this.ff != null)
                {
                    DataTable table2 = this.ff;
                    lock (table2)
                    {
                        DataView defaultView = this.ff.DefaultView;
                        defaultView.Sort = GCN.A(0x2582);
                        // Sorting the default view before ToTable means the selected rows, and so
                        // the report-period columns added below, come out in that sort order.
                        // Column j+1 holds the values of the j-th selected row.
                        DataRow[] source = defaultView.ToTable().Select(str);
                        List<string> list = source.Cast<DataRow>().Select<DataRow, string>(new Func<DataRow, string>(FinancialRowColumnName)).ToList<string>();
                        bool flag = false;
                        if (source.Length != 0)
                        {
                            // The flag column on the first matching row decides, for the whole
                            // table, which header set is used and how the first cell of each row
                            // is written. With no matching rows the flag stays false.
                            flag = Convert.ToBoolean(Convert.ToString(source[0][GCN.A(0xEBF)]));
                        }
                        table.Columns.Add(GCN.A(0x25A7));
                        foreach (string str2 in list)
                        {
                            DataColumn column = table.Columns.Add(str2, Type.GetType(GCN.A(0x25BE)));
                        }
                        List<FinancialViewHeaders> list2 = this.GetHeaders(flag);
                        if (list2 != null)
                        {
                            if (list2.Count > 0)
                            {
                                for (int i = 0; i <= list2.Count - 1; i++)
                                {
                                    DataRow dataRow = table.NewRow();
                                    if (flag)
                                    {
                                        // In flagged mode the first cell holds the header
                                        // converted to an integer. In unflagged mode it holds the
                                        // header's text.
                                        dataRow[0] = Convert.ToInt32(list2[i]);
                                    }
                                    else
                                    {
                                        dataRow[0] = list2[i].ToString();
                                    }
                                    // The loop runs once per source row, so the row count of the
                                    // source must match the period columns added above. If it
                                    // didn't, dataRow[j + 1] would fall outside the table.
                                    for (int j = 0; j <= (source.Length - 1); j++)
                                    {
                                        // Each header's ToString() is used as a column name in the
                                        // source table. EnsureFinancialTable adds one column per
                                        // header under that same name, so a header without a
                                        // matching column throws here and the whole view comes
                                        // back null.
                                        string str3 = Convert.ToString(source[j][list2[i].ToString()]);
                                        dataRow[j + 1] = str3;
                                    }
                                    table.Rows.Add(dataRow);
                                }
                            }
                        }
                    }
                    // A table is returned with only its first column whenever there are no
                    // matching rows or no headers, including when GetHeaders failed and returned
                    // null. Null is returned only when ff is missing or an exception occurs.
                    return table;
                }
                return null;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x25DB), exception);
            }
            return null;
        }

        public DataTable GetFinancialView(int scripCode)
        {
            return this.BuildFinancialView(scripCode);
        }

        public void RaiseDetailScrip(int scripCode, string scripName , eCompanyTab eTab)
        {
            try
            {
            // SelectedScripCode changes only when a handler is attached, so without one the call
            // has no effect.
            if (OnInitiateDetailView != null)
            {
                SelectedScripCode = scripCode;
                OnInitiateDetailView(scripCode, scripName, eTab);
            }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, ex.ToString());
            }
        }

        public StockViewScripDetail GetScripDetailsFromScipName(string scripName)
        {
            try
            {
                lock (this._scripdetails)
                {
                    return this._scripdetails.FirstOrDefault(s => s.ScripName == scripName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, ex.ToString());
            }

            return null;
        }

        public void PlaceOrder(PriceDetails pDetails, BuySellType buySellType, Constants.IgOrderType ordTradeTyp, bool isSam)
        {
            try
            {
                // Every order from this screen is tagged with the same source code before it is
                // sent.
                pDetails.OrderSource = "2696";
                pDetails.PlaceOrder(buySellType, ordTradeTyp, isSam);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, "PlaceOrder Failed; Detailed Error: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fundamentals - Get fundamental view graph data
        /// </summary>
        /// <returns></returns>
        public List<FundamentalViewGraph> GetFundamentalViewData()
        {
            var nameID = Utility.ToInteger(this.SelectedScripCode);
            // Reads _fundamentalViewsGraph without taking its lock, unlike GetTechnicalViewData.
            return _fundamentalViewsGraph.Where(item => item.NameID == nameID).ToList<FundamentalViewGraph>();
        }

        /// <summary>
        /// /Techinicals - Get tech view graph data
        /// </summary>
        /// <param name="_View"></param>
        /// <returns></returns>
        public List<TechnicalViewGraph> GetTechnicalViewData(int _View)
        {
            var _nameID = Utility.ToInteger(this.SelectedScripCode);
            lock (_technicalViewsGraph)
            {
                // A copy is returned, so callers can enumerate it outside the lock.
                return _technicalViewsGraph.Where(item => item.NameID == _nameID).ToList<TechnicalViewGraph>();
            }
        }

        /// <summary>
        /// Gets the fundamental view for the scrip passed.
        /// </summary>
        /// <param name="scripCode">The scrip code.</param>
        /// <returns></returns>
        public FundamentalView GetFundamentalView(int scripCode)
        {
            try
            {
                FundamentalView view = this._fundamentalViews.BasicDetails(scripCode);
                if (view != null)
                {
                    // A "Subscribe" marker in the previous close means no price is available for
                    // this tier, so the percentage shows the same marker instead of attempting a
                    // numeric conversion that would throw.
                    if (view.CloseprevDay.Contains("Subscribe"))
                    {
                        view.PercentagechangeOne = "Subscribe";
                    }
                    else
                    {
                        float percentageChnage = GetClosePrevDayValue(view.Subsector);
                        // The change is taken against the value returned for the subsector, as
                        // (close - base) * 100 / base formatted with two decimals; a close of 110
                        // against a base of 100 gives "10.00%". A base of zero yields Infinity or
                        // NaN text rather than an exception, because the division is in float.
                        view.PercentagechangeOne = string.Format("{0:F}", ((Convert.ToSingle(view.CloseprevDay) - percentageChnage) * 100) / percentageChnage) + "%";
                    }
                }
                return view;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ConstantsInfo.FUNDAMENTAL_VIEW_DATA_ERROR, ex);
                return null;
            }
        }

        /// <summary>
        /// Builds one column per public property of T and one row per item. The column order
        /// follows TypeDescriptor order.
        /// </summary>
        public DataTable ConvertToDataTable<T>(IList<T> data)
        {
            var properties = TypeDescriptor.GetProperties(typeof(T));
            var table = new DataTable();
            foreach (PropertyDescriptor prop in properties)
            {
                var columnName = prop.Name;
                var propType = prop.PropertyType;
                // Nullable<T> property types are unwrapped because a DataColumn cannot be typed as
                // Nullable<T>. Null values are stored as DBNull instead.
                var nullablePropType = Nullable.GetUnderlyingType(prop.PropertyType);
                var columnType = nullablePropType ?? propType;
                table.Columns.Add(columnName, columnType);
            }

            foreach (var item in data)
            {
                var row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                {
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// These column names must match property names of the holding type exactly, because the
        /// export copies values by name. A name with no matching column throws and stops the copy.
        /// </summary>
        public DataTable GetColumnsToExport()
        {
            var table = new DataTable();
            var lCode = table.Columns.Add("CLIENTCODE", typeof(string));
            var GrpNo = table.Columns.Add("GRPNO", typeof(int));
            var spnNo = table.Columns.Add("SPN", typeof(string));
            var securityNo = table.Columns.Add("SECURITY", typeof(string));
            var ordDate = table.Columns.Add("ODATE", typeof(string));
            var cNo = table.Columns.Add("CNO", typeof(string));
            var plCode = table.Columns.Add("PLCODE", typeof(string));
            var expiryDate = table.Columns.Add("EXPIRYDATE", typeof(string));
            var segCode = table.Columns.Add("SEGCODE", typeof(string));
            var series = table.Columns.Add("SERIES", typeof(string));
            var securityName = table.Columns.Add("SECURITYNAME", typeof(string));
            var extraColumn = table.Columns.Add(EXPORT_EXTRA_COLUMN, typeof(string));
            return table;
        }

        public void ExportToExcel(Microsoft.Win32.SaveFileDialog sfd)
        {
           
            DataTable dataTable = new DataTable();
            // The holdings are converted to a table first so that columns can be looked up by
            // name.
            dataTable = ConvertToDataTable(GetCustomerHoldingInfo());
            var dt = GetColumnsToExport();
            DataRow drr;
            try
            {
                //filter columns only which are necessary
                DataRow[] oRow = dataTable.Select();
                if (dataTable.Columns.Count > 0)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        // Copies every holding row in order, keeping only the export columns.
                        // Values are taken from the converted table by column name.
                        for (var jj = 0; jj < dataTable.Rows.Count; jj++)
                        {
                            drr = dt.NewRow();
                            for (var ii = 0; ii < dt.Columns.Count; ii++)
                            {
                                drr[ii] = oRow[jj][dt.Columns[ii].ColumnName];
                            }
                            dt.Rows.Add(drr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, "ExportToEXcel : " + ex.ToString());
            }

            // Existing files are overwritten because append is false. The file is opened even when
            // the copy above failed, so the output may hold only the header or the rows copied
            // before the failure.
            var writer = new StreamWriter(sfd.FileName, false);
            try
            {


                // Write the Header row for excel file

                int intColCount = dt.Columns.Count;
                for (int intCol = 0; intCol < intColCount; intCol++)
                {
                    string columnHeaderText = dt.Columns[intCol].ColumnName;
                    // Commas in a header are turned into semicolons to keep the column count of
                    // the comma-separated line. Data values are written as they are, without
                    // quoting.
                    if (columnHeaderText.Contains(","))
                    {
                        columnHeaderText = columnHeaderText.Replace(',', ';');
                    }
                    writer.Write(columnHeaderText.Trim());
                    if (intCol < intColCount - 1)
                    {
                        writer.Write(",");
                    }
                }
                writer.Write(writer.NewLine);

                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < intColCount; i++)
                    {
                        // A DBNull value is written as an empty field between commas.
                        if (!Convert.IsDBNull(row[i]))
                        {
                            writer.Write(row[i].ToString());
                        }
                        if (i < intColCount - 1) writer.Write(",");
                    }

                    writer.Write(writer.NewLine);
                }
                writer.Close();
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(ResourceConstants.RESOURCE_STOCKVIEWERR_TRANCODE, ex);
            }
            finally
            {
                writer?.Dispose();
            }

        }

        public void LoadFromLayout(int scripCode, string scripName , eCompanyTab eTab)
        {
            SelectedScripCode = scripCode;
            // Details are fetched only for a positive code. Zero means no scrip was selected.
            if (SelectedScripCode > 0)
            {
                FetchDetailsThread(false);
            }         
            if(eTab == eCompanyTab.Peers)
            { SelectedFeedToView(eStockViewFeed.PeerComparison, true); }
        }
    }
}
