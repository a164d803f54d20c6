/*
 * Builds, resets and fills the column layouts of several DataTables for a report control, fills
 * its selection lists, and exposes three events through private delegate fields. FillDataTable
 * turns a '|'-separated list of names into typed columns on aa, choosing each type by name rules,
 * then adds more columns according to the item selected in bv and the text of bx, including
 * expression columns and tables cloned from aa. ClearReportTables empties these tables before a
 * new layout is built, and both it and FillDataTable do nothing while bh is true. FillDataTable
 * reads bv.SelectedItem, which LoadComboItems sets. Failures are written to the log rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Each event forwards add and remove to its own private delegate field, so raising it goes
        /// through that field; this holds for all three events here.
        /// </summary>
        public event OnProcessAllOrderHandler OnProcessAllOrder
        {
            add { onProcessAllOrder += value; }
            remove { onProcessAllOrder -= value; }
        }

        public event OnTransferHandler OnTransfer
        {
            add { onTransferHandler += value; }
            remove { onTransferHandler -= value; }
        }

        public event OnPopUpAdminOrdHandler OnPopUpOrd
        {
            add { onPopUpAdminOrder += value; }
            remove { onPopUpAdminOrder -= value; }
        }


        /// <summary>
        /// Commits the edit on a row as soon as the column named by MAXSTRING16 changes; changes to
        /// any other column are left in the row's current edit state.
        /// </summary>
        private void dtAdminReport_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                // The indexer by name yields null when aa has no such column, and then every
                // change returns here; the column exists only after FillDataTable has added the
                // Visibility column.
                if (e.Column != aa.Columns[clsVariables.GetMyResouceString("MAXSTRING16")]) return;
                e.Row.EndEdit();
            }
            catch (Exception ex)
            {
                // Logged with a null reference object, unlike the other handlers, which pass this
                // or the event arguments.
                GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, null, clsVariables.GetMyResouceString("MAXSTRING23") + ex.Message + ex.StackTrace);
            }
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clear and apply both target this.Content as a DependencyObject, which is null when
            // the content is not one.
            ThemeManager.ClearCustomTheme(this.Content as DependencyObject);
            // The order is kept: the previous custom theme is cleared before the new dictionary is
            // applied.
            ThemeManager.ApplyCustomTheme(this.Content as DependencyObject, themeData);
        }

        void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Only logs, passing the event arguments; e.Handled is not set here.
            GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, e, clsVariables.GetMyResouceString("MAXSTRING79"));
        }

        /// <summary>
        /// Empties the report tables so that FillDataTable can build a new column layout;
        /// pActionType is not read.
        /// </summary>
        private void ClearReportTables(bool pActionType)
        {
            try
            {
                // While bh is true nothing is cleared, matching the same guard in FillDataTable.
                if (bh)
                    return;

                // Removes every table from z's Tables collection before the individual tables are
                // emptied.
                z.Tables.Clear();

                // dtReportChild and dtReportChildTemp are only touched when aa is non-null.
                if (aa != null)
                {
                    // Rows go first, then constraints, then columns, so no column is removed while
                    // a key or constraint still refers to it; dtReportChild keeps its columns and
                    // loses only rows and constraints.
                    dtReportChild.Rows.Clear();
                    aa.Rows.Clear();
                    dtReportChild.Constraints.Clear();
                    aa.Constraints.Clear();
                    aa.Columns.Clear();
                    dtReportChildTemp.Rows.Clear();
                    dtReportChildTemp.Constraints.Clear();
                    dtReportChildTemp.Columns.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, clsVariables.GetMyResouceString("MAXSTRING138") + ex.Message + clsVariables.GetMyResouceString("MAXSTRING253") + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds one typed column to aa for each '|'-separated name, then the extra columns for the
        /// selected report type, and finally the MAXSTRING1328 column; names already in aa are
        /// skipped, so a repeated call only adds what is new.
        /// </summary>
        private void FillDataTable(string sColumns)
        {
            try
            {
                // A null or empty list adds nothing, not even the extra columns further down.
                if (string.IsNullOrEmpty(sColumns))
                    return;

                if (bh)
                    return;

                DataColumn dcColumn, dtCol;
                string sName;

                foreach (string str in sColumns.Split(new char[] { '|' }))
                {
                    // Each name has its own try, so a failure on one name is logged and the loop
                    // goes on with the next.
                    try
                    {
                        // The column keeps the untrimmed token as its name while matching uses the
                        // trimmed copy; for a token " X" the rules test "X" but the column is
                        // named " X".
                        dtCol = new DataColumn(str);
                        sName = str.Trim();

                        // The exact-name groups are tested first, then the substring tests in
                        // order, and the first match decides the type; a name holding both the
                        // MAXSTRING832 and MAXSTRING839 texts gets the MAXSTRING780 type.
                        if (sName == clsVariables.GetMyResouceString("MAXSTRING260")
                         || sName == clsVariables.GetMyResouceString("MAXSTRING269")
                         || sName == clsVariables.GetMyResouceString("MAXSTRING284")
                         || sName == clsVariables.GetMyResouceString("MAXSTRING307"))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING780"));
                        }
                        else if (sName == clsVariables.GetMyResouceString("MAXSTRING312")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING373")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING396")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING409")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING424")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING437")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING468")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING505")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING540")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING565")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING594")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING629")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING662")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING689")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING718")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING729"))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING805"));
                        }
                        else if (sName == clsVariables.GetMyResouceString("MAXSTRING740")
                              || sName == clsVariables.GetMyResouceString("MAXSTRING763"))
                        {
                            // Both names in this group end up as one column named by MAXSTRING740,
                            // so whichever arrives second is skipped by the Contains test below.
                            dtCol = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING740"));
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING805"));
                        }
                        else if (sName.Contains(clsVariables.GetMyResouceString("MAXSTRING832")))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING780"));
                        }
                        else if (sName.Contains(clsVariables.GetMyResouceString("MAXSTRING839"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING850"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING861"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING870"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING885"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING892"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING909"))
                              || sName.Contains(clsVariables.GetMyResouceString("MAXSTRING922")))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING933"));
                        }
                        else if (sName.Contains(clsVariables.GetMyResouceString("MAXSTRING962")))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING805"));
                        }
                        else if (sName.Contains(clsVariables.GetMyResouceString("MAXSTRING969")))
                        {
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING933"));
                        }
                        else
                        {
                            // Names matched by no rule get the type looked up under MAXSTRING988.
                            dtCol.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING988"));
                        }

                        if (aa.Columns.Contains(dtCol.ColumnName) == false)
                            aa.Columns.Add(dtCol);
                    }
                    catch (Exception ex)
                    {
                        L(clsVariables.GetMyResouceString("MAXSTRING1015") + ex.Message + ex.StackTrace);
                    }
                }

                // The selected report type decides which extra columns are added below; an
                // unmatched type adds none of them.
                string sReportType = bv.SelectedItem.ToString();

                if (sReportType != null)
                {
                    // This report type adds three columns, all of the MAXSTRING933 type.
                    if (sReportType == clsVariables.GetMyResouceString("MAXSTRING1084"))
                    {
                        dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1163"));
                        dcColumn.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING933"));
                        if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                            aa.Columns.Add(dcColumn);

                        dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1182"));
                        dcColumn.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING933"));
                        if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                            aa.Columns.Add(dcColumn);

                        dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1205"));
                        dcColumn.DataType = ColumnType(clsVariables.GetMyResouceString("MAXSTRING933"));
                        if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                            aa.Columns.Add(dcColumn);
                    }
                    else if (sReportType == clsVariables.GetMyResouceString("MAXSTRING1107"))
                    {
                        // Only five values of bx.Text add the five computed and marker columns;
                        // for any other value this report type adds nothing here, apart from the
                        // clone handling below.
                        if (bx.Text == clsVariables.GetMyResouceString("MAXSTRING1222")
                         || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1237")
                         || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1244")
                         || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1251")
                         || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1262"))
                        {
                            dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1273"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                            if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                                aa.Columns.Add(dcColumn);

                            dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1294"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                            if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                                aa.Columns.Add(dcColumn);

                            dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1313"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                            if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                                aa.Columns.Add(dcColumn);

                            // This column is typed as Visibility, and it is the column that
                            // dtAdminReport_ColumnChanged watches.
                            dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING16"), typeof(Visibility));
                            if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                                aa.Columns.Add(dcColumn);

                            dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1328"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                            if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                                aa.Columns.Add(dcColumn);

                            // Expressions are set only after all five columns exist, since an
                            // expression on a column that is in a table is checked against that
                            // table's columns when it is assigned.
                            aa.Columns[clsVariables.GetMyResouceString("MAXSTRING1313")].Expression = clsVariables.GetMyResouceString("MAXSTRING1353");
                            aa.Columns[clsVariables.GetMyResouceString("MAXSTRING1294")].Expression = clsVariables.GetMyResouceString("MAXSTRING1368");

                            // The MAXSTRING1251 and MAXSTRING1262 values get one expression for
                            // the MAXSTRING1273 column; the other three values get another and
                            // also set a primary key on aa.
                            if (bx.Text == clsVariables.GetMyResouceString("MAXSTRING1251")
                             || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1262"))
                            {
                                aa.Columns[clsVariables.GetMyResouceString("MAXSTRING1273")].Expression = clsVariables.GetMyResouceString("MAXSTRING1445");
                            }
                            else
                            {
                                string sExpression = clsVariables.GetMyResouceString("MAXSTRING1877");
                                aa.Columns[clsVariables.GetMyResouceString("MAXSTRING1273")].Expression = sExpression;
                                aa.PrimaryKey = new DataColumn[] { aa.Columns[clsVariables.GetMyResouceString("MAXSTRING1353")] };
                            }
                        }

                        // For these two values aa's schema, with its expression columns but no
                        // rows, is cloned and given one extra string column.
                        if (bx.Text == clsVariables.GetMyResouceString("MAXSTRING1251")
                         || bx.Text == clsVariables.GetMyResouceString("MAXSTRING1262"))
                        {
                            dtNFAdminChildReport = aa.Clone();
                            dtNFAdminChildReport.Columns.Add(clsVariables.GetMyResouceString("MAXSTRING3049"), typeof(string));
                        }

                        // dtNFAdminChildReport is a field not reset in this method, so a clone
                        // left from an earlier call is cloned again even when the test above did
                        // not run.
                        if (dtNFAdminChildReport != null)
                            dtNFOrderReportChild_Single = dtNFAdminChildReport.Clone();
                    }
                    else if (sReportType == clsVariables.GetMyResouceString("MAXSTRING1132"))
                    {
                        // This report type adds one MAXSTRING933 column and one MAXSTRING988
                        // column.
                        dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING3060"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING933")));
                        if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                            aa.Columns.Add(dcColumn);

                        dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING3075"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                        if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                            aa.Columns.Add(dcColumn);
                    }
                }

                // Added for every report type; when the branch above already added it, the
                // Contains test skips it.
                dcColumn = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1328"), ColumnType(clsVariables.GetMyResouceString("MAXSTRING988")));
                if (aa.Columns.Contains(dcColumn.ColumnName) == false)
                    aa.Columns.Add(dcColumn);
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING1015") + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a '|'-separated list of names to ab as columns of the type named by MAXSTRING988,
        /// skipping names ab already has; a null or empty list or a null ab adds nothing.
        /// </summary>
        private void FillDataTableNFBO(string sColumns)
        {
            try
            {
                if (string.IsNullOrEmpty(sColumns) || ab == null)
                    return;

                DataColumn dtCol;

                // One try covers the whole loop, so the first failing name stops the remaining
                // ones, unlike FillDataTable.
                foreach (string str in sColumns.Split(new char[] { '|' }))
                {
                    dtCol = new DataColumn(str);
                    dtCol.DataType = Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988"));
                    if (ab.Columns.Contains(dtCol.ColumnName) == false)
                        ab.Columns.Add(dtCol);
                }
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING3100") + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as FillDataTableNFBO, applied to ac and logged under its own message.
        /// </summary>
        private void FillDataTableNFFO(string sColumns)
        {
            try
            {
                if (string.IsNullOrEmpty(sColumns) || ac == null)
                    return;

                DataColumn dtCol;

                foreach (string str in sColumns.Split(new char[] { '|' }))
                {
                    dtCol = new DataColumn(str);
                    dtCol.DataType = Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988"));
                    if (ac.Columns.Contains(dtCol.ColumnName) == false)
                        ac.Columns.Add(dtCol);
                }
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING3191") + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces ag with a new table on every call, so earlier columns and rows of ag are
        /// dropped, then adds the listed names and the MAXSTRING1328 column.
        /// </summary>
        private void FillDataTableChild(string sColumns)
        {
            try
            {
                // sColumns is not checked, so null fails at Split and only the log entry results,
                // with ag left as an empty new table.
                ag = new DataTable();
                DataColumn dtCol;

                foreach (string str in sColumns.Split(new char[] { '|' }))
                {
                    dtCol = new DataColumn(str);
                    dtCol.DataType = Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988"));
                    if (ag.Columns.Contains(dtCol.ColumnName) == false)
                        ag.Columns.Add(dtCol);
                }

                // Every child layout ends with the MAXSTRING1328 column, the same one
                // FillDataTable adds to aa.
                dtCol = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1328"), Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988")));
                if (ag.Columns.Contains(dtCol.ColumnName) == false)
                    ag.Columns.Add(dtCol);
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING3282") + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Like FillDataTableChild but for ah, with every call starting from a new table.
        /// </summary>
        private void FillDataTableChild_Single(string sColumns)
        {
            try
            {
                ah = new DataTable();
                DataColumn dtCol;

                foreach (string str in sColumns.Split(new char[] { '|' }))
                {
                    dtCol = new DataColumn(str);
                    dtCol.DataType = Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988"));
                    // Names are not checked for duplicates here; a repeated name makes Add throw,
                    // and the catch then ends the method before the MAXSTRING1328 column is added.
                    ah.Columns.Add(dtCol);
                }

                dtCol = new DataColumn(clsVariables.GetMyResouceString("MAXSTRING1328"), Type.GetType(clsVariables.GetMyResouceString("MAXSTRING988")));
                if (ah.Columns.Contains(dtCol.ColumnName) == false)
                    ah.Columns.Add(dtCol);
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING3375") + ex.Message + ex.StackTrace);
            }
        }

        private void CreateTradeModification()
        {
            atm = new AdminTradeModification();
            // Owning the window by the application's main window keeps it above that window and
            // minimises it along with it.
            atm.Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Fills the selection lists and the two collections ao and ap; bv is not cleared first, so
        /// a second call repeats bv's items, while cn and ca are rebuilt.
        /// </summary>
        private void LoadComboItems()
        {
            try
            {
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING1107"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING1132"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING1084"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3472"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3503"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3540"));
                bv.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3569"));

                cn.Items.Clear();
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3598"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3605"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3692"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3711"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3728"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3743"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3758"));
                cn.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3777"));
                // cn starts on its first item, the same resource string that LoadClientList puts
                // first in cc.
                cn.SelectedIndex = 0;

                // bv gets its selection here, which FillDataTable later reads to pick the report
                // type.
                bv.SelectedIndex = 0;
                // The exchange list is filled after bv has its selection and before bx is given one.
                FillExchangeCombo(string.Empty);
                bx.SelectedIndex = 0;

                ca.Items.Clear();
                ca.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3806"));
                ca.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3815"));
                ca.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3834"));
                ca.Items.Add(clsVariables.GetMyResouceString("MAXSTRING3851"));
                // ca also starts on its first item.
                ca.SelectedIndex = 0;

                // UserInfo.ClientList is locked while it is copied into cc and read into ao, so
                // other code that locks the same list cannot change it mid-loop.
                lock (UserInfo.ClientList)
                {
                    LoadClientList();

                    foreach (AdminUserInfo user in UserInfo.ClientList)
                    {
                        // Each entry has its own try, so a failing Add is logged and the remaining
                        // clients are still added.
                        try
                        {
                            ao.Add(user.CustomerID, user.CustomerName);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, clsVariables.GetMyResouceString("MAXSTRING3858") + ex.Message + clsVariables.GetMyResouceString("MAXSTRING253") + ex.StackTrace);
                        }
                    }
                }

                // Selects the first entry again after the lock; LoadClientList already selected
                // index 0, so this keeps that entry, the one built from MAXSTRING3598.
                cc.SelectedIndex = 0;

                // Twelve fixed key and value pairs, each built from a pair of resource strings.
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING3945"), clsVariables.GetMyResouceString("MAXSTRING3952"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING3959"), clsVariables.GetMyResouceString("MAXSTRING3966"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING3973"), clsVariables.GetMyResouceString("MAXSTRING3980"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING3987"), clsVariables.GetMyResouceString("MAXSTRING3994"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4001"), clsVariables.GetMyResouceString("MAXSTRING4008"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4015"), clsVariables.GetMyResouceString("MAXSTRING4022"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4029"), clsVariables.GetMyResouceString("MAXSTRING4036"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4043"), clsVariables.GetMyResouceString("MAXSTRING4050"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4057"), clsVariables.GetMyResouceString("MAXSTRING4064"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4071"), clsVariables.GetMyResouceString("MAXSTRING4078"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4085"), clsVariables.GetMyResouceString("MAXSTRING4092"));
                ap.Add(clsVariables.GetMyResouceString("MAXSTRING4099"), clsVariables.GetMyResouceString("MAXSTRING4106"));

                // Forces a layout pass at once so the filled lists are measured before this method
                // returns.
                this.UpdateLayout();
            }
            catch (Exception ex)
            {
                L(clsVariables.GetMyResouceString("MAXSTRING4113") + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gives cc a new list of the clients with one extra entry first, and selects that entry.
        /// </summary>
        private void LoadClientList()
        {
            try
            {
                // ItemsSource is cleared before the new list is assigned, so cc rebinds to it
                // instead of keeping the old binding.
                cc.ItemsSource = null;

                // A copy is built so that inserting the extra entry does not change
                // UserInfo.ClientList.
                List<AdminUserInfo> lstClients = new List<AdminUserInfo>(UserInfo.ClientList);
                // Only CustomerID (the client code) is set on this entry. Its other fields keep their defaults.
                AdminUserInfo allClients = new AdminUserInfo();
                allClients.CustomerID = clsVariables.GetMyResouceString("MAXSTRING3598");
                // Inserting at index 0 moves every client down one place; with three clients the
                // list has four entries and the extra one is at index 0.
                lstClients.Insert(0, allClients);

                cc.ItemsSource = lstClients;
                // Index 0 selects the extra entry; on an empty client list it is the only entry.
                cc.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this logs the whole exception text without a resource
                // prefix.
                GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
    }
}
