namespace Pelralix.TradeTiger.StockBoard
{
    using System;
    using System.Data;

    /// <summary>
    /// The table and column makers the data holder's table builders call (a named table, a typed column, with its expression when one is given).
    /// </summary>
    internal static class DataTableAdapter
    {
        internal static DataTable NewDataTable(string name)
        {
            return new DataTable(name);
        }

        internal static DataColumn Column(string name, Type type, string expression = null)
        {
            return new DataColumn(name, type, expression);
        }
    }
}
