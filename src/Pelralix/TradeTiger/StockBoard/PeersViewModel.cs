/*
 * Feeds the peers grid. DataSource fetches the peer table for the selected scrip and keeps it in
 * m_DataSource, and Bands rebuilds grouped headers from that kept table's columns. On a refresh
 * while the Peers tab is active, both are announced as changed. Double-clicking a cell in the
 * "Scrip Name" column launches that scrip.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System.Windows;

namespace Pelralix.TradeTiger.StockBoard
{
    class PeersViewModel: Notifier
    {
        public static PeersViewModel m_DSource;
        /// <summary>
        /// Set only by the DataSource getter; Bands reads it and returns null until DataSource has
        /// been read once.
        /// </summary>
        private DataTable m_DataSource;
        /// <summary>
        /// One collection is reused, cleared and refilled on each read, so bound views keep the
        /// same instance.
        /// </summary>
        private ObservableCollection<Band> m_Bands;
        public PeersViewModel()
        {
            m_DSource = this;

            StockBoardModel.OnRefreshCompanyData += this.OnRefreshCompanyData;
        }

        public void OnRefreshCompanyData()
        {
            try
            {
                var model = StockBoardModel.getInstance();
                if (model.ActiveCompanyTab == eCompanyTab.Peers)
                {
                    // DataSource is announced before Bands because Bands is built from the table
                    // DataSource last fetched.
                    NotifyPropertyChanged(CS.DataSource);
                    NotifyPropertyChanged(CS.Bands);
                }
            }
            catch (Exception tEx)
            {
                EventsHandler.RaiseDevMessagesPosted(GeneralEvents.Reference, this, YDStrings.GetExceptionMessage2(tEx));
            }
        }

        public DataTable DataSource
        {
            get
            {
                // Each read queries again and overwrites the kept table.
                return m_DataSource = StockBoardDBProvider.GetScripPeers(StockBoardModel.getInstance(), StockBoardModel.getInstance().SelectedScripCode);
            }
        }

        public ObservableCollection<Band> Bands
        {
            get
            {
                if (m_DataSource == null) return null;

                if (m_Bands == null) m_Bands = new ObservableCollection<Band>();
                else m_Bands.Clear();
                // The first row's ScripCode value is read as a flag that picks the band header
                // source. An empty table reads as false.
                var DSNotRequired = m_DataSource.Rows.Count > 0 && m_DataSource.Rows[0].Field<bool>("ScripCode");

                var i = 0;
                // Columns starting with LTP or CHG (any case) get no band. A column whose name
                // contains "Year" (case-sensitive) is paired with the next column. For example,
                // "A$Year1" followed by "A$Year2" gives one band with header "A" (when the flag is
                // false) and children "Year1" and "Year2". The increments at 366 and 385 then move
                // i past both columns.
                while (i < m_DataSource.Columns.Count)
                {
                    var Header = m_DataSource.Columns[i].ToString();
                    var Header2 = string.Empty;
                    if (Header.StartsWith("LTP", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                    if (Header.StartsWith("CHG", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                    if (Header.Contains("Year"))
                    {
                        var HI = new HeaderInfo();
                        // The pair's second column is whatever sits at i + 1; its name is not
                        // checked.
                        var NextHeader = m_DataSource.Columns[i + 1].ToString();
                        HI.Headers = Header.Split('$');

                        if (DSNotRequired)
                        {
                            // With the flag set, the band header comes from the
                            // FinancialViewHeaders entry whose FieldName equals the text before
                            // '$'.
                            var viewHeader = StockBoardModel.getInstance().FinancialViewHeaders.FirstOrDefault(HI.HColumn);
                            Header2 = viewHeader.ColumnName;
                            // Inequ of 1 drops the whole pair: i advances by two and no band is
                            // added.
                            if (viewHeader.Inequ == 1) { i += 2; continue; }
                        }
                        else
                            Header2 = HI.Headers[0];

                        
                        
                        m_Bands.Add(new Band
                        {
                            Header = Header2 , ChildColumns = new ObservableCollection<Column>
                        {
                                new Column
                                {
                                    Header = HI.Headers[1],
                                    FieldName = Header
                                },
                                new Column
                                {
                                    Header = NextHeader.Split('$')[1],
                                    FieldName = NextHeader
                                }
                            }
                        });
                        i++;
                       
                    }
                    else
                    {
                        // Every other column gets a one-column band whose caption and field are
                        // the column name, so the selector gives it NoSubTemplate.
                        m_Bands.Add(new Band
                        {
                            Header = Header,
                            ChildColumns = new ObservableCollection<Column>
                        {
                                new Column
                                {
                                    Header = Header,
                                    FieldName = Header,
                                }
                            }
                        });
                    }
                    
                    i++;
                }
                return m_Bands;
            }
        }

        /// <summary>
        /// Acts only on a left click inside a GridControl whose hit column is "Scrip Name" after
        /// trimming. The name is read from the focused row, its code is looked up on NSE and
        /// converted to int, and the launch event is raised with both.
        /// </summary>
        public void RowDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var sh = sender as GridControl;
                if (sh != null)
                {
                    var column = ((TableView)sh.View).CalcHitInfo(e.OriginalSource as DependencyObject).Column as GridColumn;
                    if (column != null && column.FieldName.Trim() == "Scrip Name")
                    {
                        #region switch cue to other scrip
                        var ScripName = Utility.ToString(sh.GetCellValue(((TableView)sh.View).FocusedRowHandle, column.FieldName));
                        var ScripCode = Utility.ToInt32(StockBoardModel.GetScripCodeByName(Exchange.NSE, ScripName));
                        EventsHandler.LaunchScripInXtremelInitiated(GeneralEvents.Reference, ScripName, ScripCode);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Holds one column name split on '$'. HColumn is the FirstOrDefault predicate that matches
        /// a header entry on Headers[0].
        /// </summary>
        private class HeaderInfo
        {
            public string[] Headers;

            internal bool HColumn(FinancialViewHeaders obj)
            {
                return obj.FieldName == Headers[0];
            }


        }
    }
}
