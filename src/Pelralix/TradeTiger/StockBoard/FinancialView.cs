using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>A financial figure of a scrip for one year or quarter.</summary>
    [Serializable]
    public class FinancialView
    {
        public int ScripCode { get; set; }
        public int Year { get; set; }
        public bool Quarterly { get; set; }
    }

    /// <summary>A financial period (year, and whether it is a quarter) of a scrip.</summary>
    public class FinancialYears
    {
        public int year { get; set; }
        public bool quarterly { get; set; }
    }

    /// <summary>The financial views of all scrips.</summary>
    [Serializable]
    public class FinancialViews : List<FinancialView>
    {
        public IEnumerable<FinancialView> GetAllFinancialView(int scripCode)
        {
            return this.Where(e => e.ScripCode == scripCode);
        }

        /// <summary>The distinct periods of a scrip, latest first.</summary>
        public IEnumerable<FinancialYears> GetFinancialYears(int scripCode)
        {
            return GetAllFinancialView(scripCode).Select(e => new { e.Year, e.Quarterly }).Distinct()
                .OrderByDescending(e => e.Year).Select(e => new FinancialYears { year = e.Year, quarterly = e.Quarterly }).ToList();
        }
    }
}
