/*
 * Computes version strings that change when the market, fundamental, financial or daily cue data
 * changes, and lays out the columns of the ff and fg DataTables. Each version is the largest
 * per-item stamp in its source. The market and fundamental versions are prefixed with
 * SelectedScripCode and the GCN.A(0x2425) text. GetFinancialViewVersion and
 * CreateFinancialViewColumns both lock ff, so a version read never overlaps a column rebuild.
 * Every Get method catches its own exceptions, reports them through
 * GeneralEvents.Reference.RaiseOnException, and still returns a fallback string.
 */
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
        /// <summary>
        /// Returns SelectedScripCode, the GCN.A(0x2425) text, then the highest MarketViewStamp
        /// among views passing IsVersionCandidate. For example, scrip 500 with candidate stamps 7
        /// and 12 gives "500", the separator, then "12". With no views, or none matching the
        /// selected scrip, the number part is 0.
        /// </summary>
        public string GetMarketViewVersion()
        {
            try
            {
                if (this._marketViews.Count > 0)
                {
                    // Any uses MatchesSelectedScrip but the Where below uses IsVersionCandidate.
                    // If no view passes IsVersionCandidate, Max on the empty sequence throws
                    // InvalidOperationException, and the catch returns the zero form.
                    if (this._marketViews.Any(new Func<MarketView, bool>(this.MatchesSelectedScrip)))
                    {
                        long num = this._marketViews.Where(new Func<MarketView, bool>(this.IsVersionCandidate)).Select(new Func<MarketView, long>(MarketViewStamp)).Max();
                        return this.SelectedScripCode.ToString() + GCN.A(0x2425) + num.ToString();
                    }
                    return this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0;
                }
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
            catch (Exception exception)
            {
                // GCN.A(0x248C) is passed as the label for the report; the caller still gets the
                // zero-suffixed version.
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x248C), exception.ToString());
                return (this.SelectedScripCode.ToString() + GCN.A(0x2425) + 0);
            }
        }

        /// <summary>
        /// Unlike the market and fundamental versions, this one has no scrip prefix. An empty table
        /// yields "0", and a failure yields the GCN.A(0x6A2) text.
        /// </summary>
        public string GetFinancialViewVersion()
        {
            try
            {
                long num = 0L;
                lock (this.ff)
                {
                    if (this.ff.Rows.Count > 0)
                    {
                        // The rows are copied into an array while the lock is held, so Max runs
                        // over a fixed snapshot.
                        DataRow[] target = new DataRow[this.ff.Rows.Count];
                        this.ff.Rows.CopyTo(target, 0);
                        if (target.Length > 0)
                        {
                            // Max compares the objects returned by FinancialRowStamp with the
                            // default comparer, then Convert.ToInt64 turns the winner into the
                            // number that is returned.
                            num = Convert.ToInt64(target.Max<DataRow, object>(new Func<DataRow, object>(FinancialRowStamp)));
                        }
                    }
                }
                return num.ToString();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x24B5), exception.ToString());
                return GCN.A(0x6A2);
            }
        }

        /// <summary>
        /// Mirrors GetMarketViewVersion over _fundamentalViews with FundamentalViewStamp, using the
        /// same separator and zero fallback. Only the exception label differs.
        /// </summary>
        public string GetFundamentalViewVersion()
        {
            try
            {
                if (this._fundamentalViews.Count > 0)
                {
                    if (this._fundamentalViews.Any<FundamentalView>(new Func<FundamentalView, bool>(this.MatchesSelectedScrip)))
                    {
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

        /// <summary>
        /// The result is the largest TodaysCueStamp as text, with no scrip prefix. An empty
        /// collection and an exception both return the GCN.A(0x6A2) text.
        /// </summary>
        public string GetTodaysCueVersion()
        {
            try
            {
                if (this._todaysCue.Count<TodaysCue>() > 0)
                {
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

        /// <summary>
        /// Sizes FinancialViewColumns to one entry per year returned for scripCode. Then, under the
        /// ff lock, it clears ff and adds one column per year. When no years are returned, both
        /// FinancialViewColumns and ff are left unchanged.
        /// </summary>
        public void CreateFinancialViewColumns(int scripCode)
        {
            try
            {
                // The sequence is counted twice and then iterated again, so it is enumerated
                // several times.
                IEnumerable<FinancialYears> enumerable = Reference.GetFinancialYears(scripCode);
                if (enumerable.Count<FinancialYears>() > 0)
                {
                    this.FinancialViewColumns = new ReportColumnStructure[enumerable.Count<FinancialYears>()];
                    // Each slot gets a fresh ReportColumnStructure, so readers of
                    // FinancialViewColumns never see null entries.
                    for (int i = 0; i < this.FinancialViewColumns.Length; i++)
                    {
                        this.FinancialViewColumns[i] = new ReportColumnStructure();
                    }
                    int num = 0;
                    lock (this.ff)
                    {
                        // Columns and rows are both cleared, so the table is rebuilt from scratch
                        // for this scrip on every call.
                        this.ff.Columns.Clear();
                        this.ff.Rows.Clear();
                        DataColumn column = new DataColumn(GCN.A(0x25A7), Type.GetType(GCN.A(0x261C)));
                        foreach (FinancialYears years in enumerable)
                        {
                            int num3 = years.year;
                            // The column name is the year's digits followed by GCN.A(0x263A) for a
                            // quarterly year, otherwise GCN.A(0x2637). This keeps a quarterly
                            // entry and an annual entry for the same year apart.
                            string str = num3.ToString() + (years.quarterly ? GCN.A(0x263A) : GCN.A(0x2637));
                            DataColumn column3 = new DataColumn(str, Type.GetType(GCN.A(0x261C)));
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
                // An exception here can come after FinancialViewColumns has already been replaced
                // with the new array.
                GeneralEvents.Reference.RaiseOnException(GCN.A(0x263D), exception.ToString());
            }
        }

        /// <summary>
        /// Creates ff on first use, then empties it and rebuilds a fixed layout. The layout is four
        /// leading columns, one column per FinancialViewHeaders entry (named by its ToString, in
        /// list order), and three trailing columns.
        /// </summary>
        private void EnsureFinancialTable()
        {
            if (this.ff == null)
            {
                this.ff = DataDealer.CreateDataTable(GCN.A(0x1FCC));
            }
            // After this clear, each Contains check below only sees columns added earlier in the
            // same call. It therefore stops a header whose name repeats a fixed name or another
            // header, which Columns.Add would otherwise reject as a duplicate.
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
            foreach (FinancialViewHeaders headers in this.FinancialViewHeadersList)
            {
                // The column is built before the name check and is simply discarded when that name
                // already exists.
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

        /// <summary>
        /// Creates fg on first use, then adds four columns only if they are missing. Because
        /// nothing is cleared, repeated calls keep existing columns and rows. Three of its column
        /// names and types match columns of ff.
        /// </summary>
        private void EnsureSecondaryTable()
        {
            try
            {
                if (this.fg == null)
                {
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
                // Here the instance itself, rather than a GCN.A label, is passed to
                // RaiseOnException.
                GeneralEvents.Reference.RaiseOnException(this, exception.ToString());
            }
        }

        /// <summary>
        /// Reads and writes the fo array directly. CreateFinancialViewColumns replaces the whole
        /// array rather than editing its entries.
        /// </summary>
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
