namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Data;

    // The table builders of the data holder's position, market limit and holding tables: the constructor's
    // InitializeTables runs them.
    public partial class StockViewCoreData
    {
        /// <summary>
        /// Each column is added only if it is missing, so calling this again on an existing table
        /// is harmless.
        /// </summary>
        private void CreateNetPositionDataTable()
        {
            try
            {
                // The table is created lazily, so the first call builds it and later calls only
                // add missing columns.
                if (fw == null)
                    fw = DataTableAdapter.NewDataTable("netPosition");

                DataColumn column;

                if (!fw.Columns.Contains("scripTradeRate"))
                {
                    column = DataTableAdapter.Column("scripTradeRate", Type.GetType("System.String"));
                    fw.Columns.Add(column);
                }

                if (!fw.Columns.Contains("scripUserID"))
                {
                    column = DataTableAdapter.Column("scripUserID", Type.GetType("System.Int32"));
                    fw.Columns.Add(column);
                }

                if (!fw.Columns.Contains("scripNetPositionQty"))
                {
                    column = DataTableAdapter.Column("scripNetPositionQty", Type.GetType("System.String"));
                    fw.Columns.Add(column);
                }

                if (!fw.Columns.Contains("scripNetPositionCash"))
                {
                    column = DataTableAdapter.Column("scripNetPositionCash", Type.GetType("System.Double"));
                    fw.Columns.Add(column);
                }

                if (!fw.Columns.Contains("scripBeforeAction"))
                {
                    column = DataTableAdapter.Column("scripBeforeAction", Type.GetType("System.Int32"));
                    fw.Columns.Add(column);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// This is built the same way as the net position table, but in fx. Both tables share the
        /// name "netPosition".
        /// </summary>
        private void CreateMarketLimitDataTable()
        {
            try
            {
                if (fx == null)
                    fx = DataTableAdapter.NewDataTable("netPosition");

                DataColumn column;

                if (!fx.Columns.Contains("scripTradeRate"))
                {
                    column = DataTableAdapter.Column("scripTradeRate", Type.GetType("System.String"));
                    fx.Columns.Add(column);
                }

                
                if (!fx.Columns.Contains("scripBFEquity"))
                {
                    column = DataTableAdapter.Column("scripBFEquity", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFDerivative"))
                {
                    column = DataTableAdapter.Column("scripBFDerivative", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFCurrency"))
                {
                    column = DataTableAdapter.Column("scripBFCurrency", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFComm."))
                {
                    column = DataTableAdapter.Column("scripBFComm.", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFCommodity"))
                {
                    column = DataTableAdapter.Column("scripBFCommodity", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFNBBF"))
                {
                    column = DataTableAdapter.Column("scripBFNBBF", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFDebit"))
                {
                    column = DataTableAdapter.Column("scripBFDebit", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFUnclear"))
                {
                    column = DataTableAdapter.Column("scripBFUnclear", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFRBI"))
                {
                    column = DataTableAdapter.Column("scripBFRBI", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFRBIRetro"))
                {
                    column = DataTableAdapter.Column("scripBFRBIRetro", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFWarrant"))
                {
                    column = DataTableAdapter.Column("scripBFWarrant", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFGlobalComm."))
                {
                    column = DataTableAdapter.Column("scripBFGlobalComm.", Type.GetType("System.Double"));
                    fx.Columns.Add(column);
                }

                if (!fx.Columns.Contains("scripBFITASharesL"))
                {
                    // Only this column passes an extra empty string argument to
                    // DataTableAdapter.Column.
                    column = DataTableAdapter.Column("scripBFITASharesL", Type.GetType("System.Double"), "");
                    fx.Columns.Add(column);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(GeneralEvents.Analyzer, ex.Value());
            }
        }

        /// <summary>
        /// This adds the holding columns if they are missing, so repeated calls are harmless.
        /// </summary>
        private void CreateCustomerHoldingDataTable()
        {
            try
            {
                if (fy == null)
                    fy = DataTableAdapter.NewDataTable("scripHolding");

                DataColumn column;

                if (!fy.Columns.Contains("scripTradeRate"))
                {
                    column = DataTableAdapter.Column("scripTradeRate", Type.GetType("System.String"));
                    fy.Columns.Add(column);
                }

                if (!fy.Columns.Contains("scripUserID"))
                {
                    column = DataTableAdapter.Column("scripUserID", Type.GetType("System.Int32"));
                    fy.Columns.Add(column);
                }

                if (!fy.Columns.Contains("scripNetPositionBFQty"))
                {
                    column = DataTableAdapter.Column("scripNetPositionBFQty", Type.GetType("System.Int32"));
                    fy.Columns.Add(column);
                }

                if (!fy.Columns.Contains("scripLastRate"))
                {
                    column = DataTableAdapter.Column("scripLastRate", Type.GetType("System.String"));
                    fy.Columns.Add(column);
                }

                if (!fy.Columns.Contains("scripNetPositionBFAmt"))
                {
                    column = DataTableAdapter.Column("scripNetPositionBFAmt", Type.GetType("System.Double"));
                    fy.Columns.Add(column);
                }

                if (!fy.Columns.Contains("scripBeforeAction"))
                {
                    column = DataTableAdapter.Column("scripBeforeAction", Type.GetType("System.Int32"));
                    fy.Columns.Add(column);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }
    }
}
