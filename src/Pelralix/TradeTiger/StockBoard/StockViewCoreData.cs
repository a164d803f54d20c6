namespace Pelralix.TradeTiger.StockBoard
{
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Security.Cryptography;

    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region Singleton

        /// <summary>
        /// Prevents a default instance of the <see cref="StockViewCoreData"/> class from being created.
        /// </summary>
        private StockViewCoreData()
        {
            // Order matters here. Core data is set up first, then tables, then events, so that
            // event handlers wired last never fire against lists or tables that are not yet
            // initialised.
            InitializeCoreData();
            // Sets up the DataTable instances declared on this class. They start as empty named
            // tables with no columns until this runs.
            InitializeTables();
            // Runs last in construction. The instance is not yet assigned to the singleton field
            // while this runs, so anything called from here that reads Reference would start a
            // second construction.
            InitializeEvents();
        }

        /// <summary>
        /// Seeds the subscription map with the board's start-up tran codes, whose entries
        /// ProcessStockRequest removes as their responses are handled.
        /// </summary>
        private void InitializeCoreData()
        {
            AddKeyToDictionary();
        }

        #endregion
    }
}
