namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using GCN = global::A.GCN;

    public partial class StockViewCoreData : Notifier, IDisposable
    {
        public string GetMarketViewVersion()
        {
            try
            {
                if (this._marketViews.Count > 0)
                {
                    if (this._marketViews.Any(new Func<MarketView, bool>(this.MatchesSelectedScrip)))
                    {
                        // The version is the largest stamp among the candidate items, joined to
                        // the selected scrip code. Any change that raises a stamp produces a new
                        // string. If candidates and matches differ and no candidate exists, Max
                        // throws and the catch returns the zero version.
                        long num = this._marketViews.Where(new Func<MarketView, bool>(this.IsVersionCandidate)).Select(new Func<MarketView, long>(MarketViewStamp)).Max();
                        return this.SelectedScripCode.ToString() + GCN.A(0x2425) + num.ToString();
                    }
                    // When there is data but none for the selected scrip, the version uses a stamp
                    // of 0. The caller then sees the same string as for an empty list.
                    return this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0;
                }
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x248C), exception.ToString());
                // A failure gives the same result as no data, so the caller cannot tell the two
                // apart from the return value.
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
        }

        public string GetFinancialViewVersion()
        {
            try
            {
                long num = 0L;
                // The row lock is held while copying the rows into an array, so the Max below
                // works on a snapshot.
                lock (this.ff)
                {
                    if (this.ff.Rows.Count > 0)
                    {
                        DataRow[] target = new DataRow[this.ff.Rows.Count];
                        this.ff.Rows.CopyTo(target, 0);
                        if (target.Length > 0)
                        {
                            // Max compares the stamp values as objects and then converts the
                            // largest to long. The stamp values must be mutually comparable and
                            // convertible, or the catch returns the fallback.
                            num = Convert.ToInt64(target.Max<DataRow, object>(new Func<DataRow, object>(FinancialRowStamp)));
                        }
                    }
                }
                return num.ToString();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x24B5), exception.ToString());
                // This fallback string is also what GetTodaysCueVersion returns when the list is
                // empty or fails.
                return GCN.A(0x6A2);
            }
        }

        public string GetFundamentalViewVersion()
        {
            try
            {
                if (this._fundamentalViews.Count > 0)
                {
                    if (this._fundamentalViews.Any<FundamentalView>(new Func<FundamentalView, bool>(this.MatchesSelectedScrip)))
                    {
                        // This follows the same scheme as the market version: the largest
                        // candidate stamp is joined to the scrip code.
                        long num = this._fundamentalViews.Where<FundamentalView>(new Func<FundamentalView, bool>(this.IsVersionCandidate)).Select<FundamentalView, long>(new Func<FundamentalView, long>(FundamentalViewStamp)).Max<long>();
                        return this.SelectedScripCode.ToString() + GCN.A(0x2425) + num.ToString();
                    }
                    return this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0;
                }
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x24E4), exception.ToString());
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
        }

        public string GetTodaysCueVersion()
        {
            try
            {
                if (this._todaysCue.Count<TodaysCue>() > 0)
                {
                    // Unlike the market and fundamental versions, this stamp is not tied to the
                    // selected scrip. It is the largest over every cue held.
                    long num = this._todaysCue.Max<TodaysCue>(new Func<TodaysCue, long>(TodaysCueStamp));
                    return num.ToString();
                }
                return GCN.A(0x6A2);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x2517), exception.ToString());
                return GCN.A(0x6A2);
            }
        }

        public void RaiseOnServerRequest(TradeRequestTranCode transCode, string reqData)
        {
            if (dp != null)
            {
                // Requests are dropped silently when no handler is attached.
                dp(transCode, reqData);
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
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x2540), exception.ToString());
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
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x25DB), exception.ToString());
            }
            return null;
        }

        public void CreateFinancialViewColumns(int scripCode)
        {
            try
            {
                IEnumerable<FinancialYears> enumerable = Reference.GetFinancialYears(scripCode);
                if (enumerable.Count<FinancialYears>() > 0)
                {
                    // One empty column structure is created per financial year returned for the
                    // scrip.
                    this.FinancialViewColumns = new ReportColumnStructure[enumerable.Count<FinancialYears>()];
                    for (int i = 0; i < this.FinancialViewColumns.Length; i++)
                    {
                        this.FinancialViewColumns[i] = new ReportColumnStructure();
                    }
                    int num = 0;
                    lock (this.ff)
                    {
                        // Clearing drops every existing column and row of ff, including the ones
                        // built by EnsureFinancialTable.
                        this.ff.Columns.Clear();
                        this.ff.Rows.Clear();
                        DataColumn column = new DataColumn(GCN.A(0x25A7), Type.GetType(GCN.A(0x261C)));
                        foreach (FinancialYears years in enumerable)
                        {
                            int num3 = years.year;
                            // The column name is the year plus a suffix that differs for quarterly
                            // and yearly periods, so a quarterly and a yearly period of the same
                            // year get distinct columns.
                            string str = num3.ToString() + (years.quarterly ? GCN.A(0x263A) : GCN.A(0x2637));
                            DataColumn column3 = new DataColumn(str, Type.GetType(GCN.A(0x261C)));
                            // The existence check is against Reference.ff, not this.ff. When the
                            // two differ, a name already present in this.ff makes Columns.Add
                            // throw.
                            if (!Reference.ff.Columns.Contains(str))
                            {
                                this.ff.Columns.Add(column3);
                            }
                        }
                        foreach (FinancialView view in this._financialViews.GetAllFinancialView(scripCode))
                        {
                            this.ff.NewRow()[0] = this.FinancialViewHeadersList[num];
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x263D), exception.ToString());
            }
        }

        private void EnsureFinancialTable()
        {
            if (this.ff == null)
            {
                this.ff = DataDealer.CreateDataTable(GCN.A(0x1FCC));
            }
            // The table is always rebuilt from scratch, so every Contains check below only guards
            // against repeats among names added in this same call.
            this.ff.Columns.Clear();
            this.ff.Rows.Clear();
            DataColumn column = null;
            if (!this.ff.Columns.Contains(GCN.A(0x2672)))
            {
                column = new DataColumn(GCN.A(0x2672), Type.GetType(GCN.A(0x2685)));
                this.ff.Columns.Add(column);
            }
            if (!this.ff.Columns.Contains(GCN.A(0x269E)))
            {
                column = new DataColumn(GCN.A(0x269E), Type.GetType(GCN.A(0x261C)));
                this.ff.Columns.Add(column);
            }
            if (!this.ff.Columns.Contains(GCN.A(0x26B1)))
            {
                column = new DataColumn(GCN.A(0x26B1), Type.GetType(GCN.A(0x2685)));
                this.ff.Columns.Add(column);
            }
            if (!this.ff.Columns.Contains(GCN.A(0x26CC)))
            {
                column = new DataColumn(GCN.A(0x26CC), Type.GetType(GCN.A(0x26DD)));
                this.ff.Columns.Add(column);
            }
            // One column is added per header, named by the header's text. BuildFinancialView later
            // reads values back using those same names.
            foreach (FinancialViewHeaders headers in this.FinancialViewHeadersList)
            {
                column = new DataColumn(headers.ToString(), Type.GetType(GCN.A(0x261C)));
                if (!this.ff.Columns.Contains(headers.ToString()))
                {
                    this.ff.Columns.Add(column);
                }
            }
            if (!this.ff.Columns.Contains(GCN.A(0x26FA)))
            {
                column = new DataColumn(GCN.A(0x26FA), Type.GetType(GCN.A(0x271B)));
                this.ff.Columns.Add(column);
            }
            if (!this.ff.Columns.Contains(GCN.A(0x2734)))
            {
                column = new DataColumn(GCN.A(0x2734), Type.GetType(GCN.A(0x2745)));
                this.ff.Columns.Add(column);
            }
            if (!this.ff.Columns.Contains(GCN.A(0xEBF)))
            {
                column = new DataColumn(GCN.A(0xEBF), Type.GetType(GCN.A(0x26DD)));
                this.ff.Columns.Add(column);
            }
        }

        public DataTable GetFinancialView(int scripCode)
        {
            return this.BuildFinancialView(scripCode);
        }

        private void EnsureSecondaryTable()
        {
            try
            {
                if (this.fg == null)
                {
                    // Unlike the financial table, this one is not cleared, so columns that already
                    // exist are kept.
                    this.fg = DataDealer.CreateDataTable(GCN.A(0x275C));
                }
                DataColumn column = null;
                if (!this.fg.Columns.Contains(GCN.A(0x2672)))
                {
                    column = new DataColumn(GCN.A(0x2672), Type.GetType(GCN.A(0x2685)));
                    this.fg.Columns.Add(column);
                }
                if (!this.fg.Columns.Contains(GCN.A(0x269E)))
                {
                    column = new DataColumn(GCN.A(0x269E), Type.GetType(GCN.A(0x261C)));
                    this.fg.Columns.Add(column);
                }
                if (!this.fg.Columns.Contains(GCN.A(0x1EEA)))
                {
                    column = new DataColumn(GCN.A(0x1EEA), Type.GetType(GCN.A(0x2773)));
                    this.fg.Columns.Add(column);
                }
                if (!this.fg.Columns.Contains(GCN.A(0xEBF)))
                {
                    column = new DataColumn(GCN.A(0xEBF), Type.GetType(GCN.A(0x26DD)));
                    this.fg.Columns.Add(column);
                }
            }
            catch (Exception exception)
            {
                // This method reports its errors with the instance itself as the source, rather
                // than an identifying string.
                GeneralEvents.Reference.RaiseOnException(this, exception.ToString());
            }
        }

        public ReportColumnStructure[] FinancialViewColumns
        {
            get
            {
                return this.fo;
            }
            set
            {
                this.fo = value;
            }
        }
    }
}
