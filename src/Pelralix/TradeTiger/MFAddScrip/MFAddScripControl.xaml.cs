/*
 * Lets the user filter a master list of mutual fund schemes and hand the chosen ones to
 * subscribers as market watch items. The constructor fills the fixed filter combo boxes.
 * SetMasterScrip stores the scheme dictionary and queues filling the fund-code combo on the UI
 * dispatcher, and it must run before Show can produce results. Show narrows the dictionary into
 * the grid, the grid selection is kept in step with a select-all checkbox through the
 * isSchemeSelected flag, and Add turns the selected rows into MarketWatchItem objects and raises
 * SchemesAdding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.MFAddScrip
{
    public partial class MFAddScripControl
    {
        // Declaration
        public delegate void OnSchemesAdding( List<MarketWatchItem> mfMarketWatchItems );

        /// <summary>
        /// Raised by Add with one MarketWatchItem per selected grid row; it is raised even when
        /// that list is empty.
        /// </summary>
        public event OnSchemesAdding SchemesAdding;

        private List<String> mfFundName = new List<String>();
        private List<String> axisFundType = new List<String>();
        private List<String> axisFundPlanType = new List<String>();
        /// <summary>
        /// Master schemes keyed by string; it stays null until SetMasterScrip is called, so Show
        /// before that throws and only logs.
        /// </summary>
        private Dictionary<String, MFMaster> mfScripList;
        private CheckBox chkSelectAll;
        /// <summary>
        /// The current filtered result, rebuilt on each Show and bound to the grid.
        /// </summary>
        private List<MFMaster> mfMasterList = new List<MFMaster>();
        /// <summary>
        /// True only while the select-all handler is changing the grid selection, so the per-row
        /// checkbox handler ignores the changes it causes.
        /// </summary>
        private bool isSchemeSelected;
        private List<string> fundCompanyNames = new List<string>();

        public MFAddScripControl()
        {
            InitializeComponent();

            // The theme is merged before the combos and grid are bound.
            ApplyTheme( ThemeManager.resourceDictionary );

            PopulateMFData();
        }

        private void PopulateMFData()
        {
            // Fund Name
            mfFundName.Add( MFFundCompanyName.All );
            mfFundName.Add( MFFundCompanyName.SBIMutualFund );
            mfFundName.Add( MFFundCompanyName.AxisMutualFund );
            mfFundName.Add( MFFundCompanyName.ReliganceMutualFund );
            mfFundName.Add( MFFundCompanyName.ICICIPrudentialMutualFund );
            mfFundName.Add( MFFundCompanyName.DSP_IIFLMutualFund );
            mfFundName.Add( MFFundCompanyName.KotakMahindraMutualFund );
            mfFundName.Add( MFFundCompanyName.HDFCMutualFund );
            // The company-name list goes into cmbFundType; Show compares its Text against each
            // scheme's trimmed CompanyName.
            cmbFundType.BindData( mfFundName );

            // Fund Plan Type
            axisFundPlanType.Add( MFFundType.All );
            axisFundPlanType.Add( MFFundPlanType.Dividend );
            axisFundPlanType.Add( MFFundPlanType.Growth );
            cmbFundPlanType.BindData( axisFundPlanType );

            // Fund Type
            axisFundType.Add( MFFundType.All );
            axisFundType.Add( MFFundType.Equity );
            axisFundType.Add( MFFundType.Debt );
            axisFundType.Add( MFFundType.Arbitrage );
            axisFundType.Add( MFFundType.Balanced );
            cmbSubFundTypeFilter.BindData( axisFundType );

            // Clear Datagrid
            lvMFScripList.BindData( mfMasterList );
        }

        public void SetMasterScrip( Dictionary<String, MFMaster> mfScripList )
        {
            try
            {
                this.mfScripList = mfScripList;

                // Invoke on dispatcher tread
                var operation = this.Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Normal, new Action( InvokePopulateScripMaster ) );
            }
            catch ( Exception ex )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, ex.ToString() );
            }
        }

        private void InvokePopulateScripMaster()
        {
            try
            {
                // Clearing first ensures a second call replaces the old codes instead of mixing
                // with them.
                cmbMFFundName.BindData( null );

                // Populate Fund Company list
                fundCompanyNames = mfScripList.Values.Select( scrip => scrip.MFCode ).Distinct().ToList();

                // Bind all the data to Combox
                cmbMFFundName.BindData( fundCompanyNames.OrderBy( fundCompany => fundCompany ) );

                // Shows the selected code as a tooltip in case it is wider than the combo.
                if ( cmbMFFundName.SelectedItem != null )
                    ToolTipService.SetToolTip( cmbMFFundName, cmbMFFundName.SelectedItem.ToString() );
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, null, "Exception:" + objException.Message + "Details:" + objException.StackTrace );
            }
        }
        public void ApplyTheme( ResourceDictionary themeData )
        {
            // Clearing before adding makes repeated calls replace the previous theme instead of
            // stacking dictionaries.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add( themeData );
        }

        private void btnShow_Click( object sender, RoutedEventArgs e )
        {
            try
            {
                var selectedCategory = MFCategory.None;
                var selectedFundName = string.Empty;

                // Validate Fund Type
                if ( cmbSubFundTypeFilter.SelectedIndex < 0 )
                {
                    return;
                }

                // Text that matches no case leaves the category as None.
                switch ( cmbSubFundTypeFilter.SelectedItem.ToString() )
                {
                    case MFFundType.All:
                        {
                            selectedCategory = MFCategory.None;
                            break;
                        }

                    case MFFundType.Equity:
                        {
                            selectedCategory = MFCategory.Equity;
                            break;
                        }

                    case MFFundType.Debt:
                        {
                            selectedCategory = MFCategory.Debt;
                            break;
                        }

                    case MFFundType.Arbitrage:
                        {
                            selectedCategory = MFCategory.Arbitrage;
                            break;
                        }

                    case MFFundType.Balanced:
                        {
                            selectedCategory = MFCategory.Blanced;
                            break;
                        }
                }

                // Clear datagrid
                lvMFScripList.BindData( null );

                // Validate Funds Company
                if ( cmbMFFundName.SelectedIndex < 0 )
                {
                    return;
                }
                else
                    selectedFundName = cmbMFFundName.SelectedValue.ToString();

                // Filter by Fund Company
                mfMasterList = mfScripList.Values.Cast<MFMaster>().Where( scrip => scrip.MFCode == selectedFundName ).ToList();

                // Filter by Fund Type
                if ( cmbSubFundTypeFilter.SelectedIndex > 0 )
                {
                    if ( cmbSubFundTypeFilter.Text != MFFundType.All )
                        mfMasterList = mfMasterList.Cast<MFMaster>().Where( scrip => scrip.Category == selectedCategory ).ToList();
                }

                // Filter by Fund Name
                if ( cmbFundType.SelectedIndex > 0 )
                {
                    if ( cmbFundType.Text != MFFundType.All )
                        mfMasterList = mfMasterList.Cast<MFMaster>().Where( scrip => scrip.CompanyName.Trim() == cmbFundType.Text ).ToList();
                }

                // Filter by Fund Plan Type
                if ( cmbFundPlanType.SelectedIndex > 0 )
                {
                    if ( cmbFundPlanType.Text != MFFundType.All )
                    {
                        switch ( cmbFundPlanType.Text.Trim() )
                        {
                            case MFFundPlanType.Growth:
                                {
                                    // Plan type is the third comma-separated field of SchemeName.
                                    // A description with fewer than three fields throws here; the
                                    // exception goes to the trace log and the list stays cleared.
                                    mfMasterList = mfMasterList.Cast<MFMaster>().Where( scrip => scrip.SchemeName.Split( ',' )[2].Trim() == cmbFundPlanType.Text ).ToList();
                                    break;
                                }

                            case MFFundPlanType.Dividend:
                                {
                                    // Dividend also keeps schemes whose third field is
                                    // MonthlyDividend, so both dividend forms show under one
                                    // choice.
                                    mfMasterList = mfMasterList.Cast<MFMaster>().Where( scrip => scrip.SchemeName.Split( ',' )[2].Trim() == cmbFundPlanType.Text || scrip.SchemeName.Split( ',' )[2].Trim() == MFFundPlanType.MonthlyDividend ).ToList();
                                    break;
                                }
                        }
                    }
                }

                lvMFScripList.BindData( mfMasterList );
                // Clears any selection carried over from the previous result.
                lvMFScripList.UnselectAll();
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }

        private void chkSelectAll_Checked( object sender, RoutedEventArgs e )
        {
            try
            {
                var chkAll = ( CheckBox )sender;

                // Raised before SelectAll or UnselectAll so the row checkbox handler fired by
                // these calls returns early instead of resetting this checkbox.
                isSchemeSelected = true;

                if ( chkAll.IsChecked == true )
                {
                    lvMFScripList.SelectAll();
                }
                else
                {
                    lvMFScripList.UnselectAll();
                }

                // Cleared afterwards so the user's own row clicks are handled again.
                isSchemeSelected = false;
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }

        private void btnAdd_Click( object sender, RoutedEventArgs e )
        {
            try
            {
                List<MarketWatchItem> schemeList = new List<MarketWatchItem>();
                // Each selected grid row becomes one item: the scheme code goes to Token, the fund
                // code to ScripCode and the scheme name to both description fields.
                foreach ( MFMaster mfScrip in lvMFScripList.SelectedItems )
                {
                    schemeList.Add( new MarketWatchItem
                    {
                        ScripCode = mfScrip.MFCode,
                        Exchange = Constants.SCRIPS,
                        Token = mfScrip.SchemeCode,
                        Description = mfScrip.SchemeName,
                        ScripName = mfScrip.SchemeName
                    } );
                }

                // The null check skips raising when no handler is attached.
                if ( SchemesAdding != null ) SchemesAdding( schemeList );
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }

        private void btnCance_Click( object sender, RoutedEventArgs e )
        {
            // Cancel does not close anything itself; it raises a general event with this name and
            // false for the host to act on.
            GeneralEvents.OnInvokeStubExecutionEvent( GeneralEvents.Reference, this, "MFAddScripControlUnLoaded", false );
        }

        #region ChkIsSchemeSelected_Checked

        private void chkIsSchemeSelected_Checked( object sender, RoutedEventArgs e )
        {
            try
            {
                // Verify Checkbox Select all Checked Change event
                if ( isSchemeSelected )
                {
                    // Row changes caused by the select-all handler are ignored here.
                    return;
                }

                // Select all checkbox
                if ( lvMFScripList.SelectedItems.Count == lvMFScripList.Items.Count )
                {
                    if ( chkSelectAll.IsChecked == false )
                    {
                        chkSelectAll.IsChecked = true;
                    }
                }
                else if ( lvMFScripList.SelectedItems.Count != lvMFScripList.Items.Count )
                {
                    if ( chkSelectAll.IsChecked == true )
                    {
                        chkSelectAll.IsChecked = false;
                    }
                }
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }

        private void chkSelectAll_Initialized( object sender, EventArgs e )
        {
            // The select-all checkbox is only reached through this event, so chkSelectAll stays
            // null until it fires and handlers that use it throw and log before then.
            chkSelectAll = ( CheckBox )sender;
        }
        #endregion

        private void lvMFScripList_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            try
            {
                // Select all checkbox
                if ( lvMFScripList.SelectedItems.Count != 0 )
                {
                    if ( lvMFScripList.SelectedItems.Count == lvMFScripList.Items.Count )
                    {
                        chkSelectAll.IsChecked = true;
                    }
                    else
                    {
                        chkSelectAll.IsChecked = false;
                    }
                }

                // Add button state change
                if ( lvMFScripList.SelectedItems.Count > 0 )
                {
                    // Add is enabled only while at least one row is selected.
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }

        private void cmbMFFundName_MouseMove( object sender, MouseEventArgs e )
        {
            try
            {
                // Refreshes the tooltip on mouse move because the selected code can change after
                // population.
                if ( cmbMFFundName.SelectedItem != null )
                {
                    ToolTipService.SetToolTip( cmbMFFundName, cmbMFFundName.SelectedItem.ToString() );
                }
            }
            catch ( Exception objException )
            {
                GeneralEvents.OnTraceLog( GeneralEvents.Reference, this, objException.ToString() );
            }
        }
    }
}
