using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using DevExpress.Xpf.Charts;
using System.Threading;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {
        List<string> cmbOptionExpiryList;
        /// <summary>
        /// If called from a non-UI thread, this re-posts itself to the dispatcher and returns at
        /// once, so the combo box is only ever touched on the UI thread.
        /// </summary>
        private void FillOptionExpiry()
        {
            try
            {
                if (Dispatcher.CheckAccess() == false)
                {
                    var processSymbol = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { FillOptionExpiry(); });
                    return;
                }
                cmbOptionExpiry.ItemsSource = null;
                cmbOptionExpiryList = new List<String>();

                // The list was created on the line above, so it is always empty here and the fixed
                // entries are always added.
                if (cmbOptionExpiryList.Count == 0)
                {
                    cmbOptionExpiryList.Add("01 Jan");
                    cmbOptionExpiryList.Add("01 Feb");
                    cmbOptionExpiryList.Add("01 Mar");
                    cmbOptionExpiryList.Add("02 Apr");
                    cmbOptionExpiryList.Add("02 May");
                    cmbOptionExpiryList.Add("02 Jun");
                    cmbOptionExpiryList.Add("03 Jul");
                    cmbOptionExpiryList.Add("03 Aug");
                    cmbOptionExpiryList.Add("03 Sep");
                }

                cmbOptionExpiry.ItemsSource = cmbOptionExpiryList;
                // Selecting by value works because the string is the same as one of the items in
                // ItemsSource.
                cmbOptionExpiry.SelectedItem = "01 Jan";
            }
            catch (Exception ex)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "FillOptionExpiry " + ex.Message + " StackTrace " + ex.StackTrace);
            }
        }

        List<IndexCodeName> cmbOptionIndexCodesList;
        List<IndexCodeName> cmbCompareIndexCodesList;
        List<IndexCodeName> _indexcodeList_FnO;

        /// <summary>
        /// Collects every index code named by any scrip in NCScripmaster, then keeps only the codes
        /// that also exist in NCIndexMaster. Returns null if anything throws, and callers must
        /// allow for that.
        /// </summary>
        private List<IndexCodeName> GetIndexCodes()
        {
            List<IndexCodeName> indexCodeList = null;

            try
            {
                List<string> enterdIndexCodes = new List<string>();

                var indexCodes = (from scripMaster in Pelralix.TradeTiger.Global.MarketData.NCScripmaster.Values
                                  select scripMaster.IndexList).Distinct();

                foreach (var code in indexCodes.ToList<string>())
                {
                    // One scrip can belong to several indices, stored as a comma-separated list.
                    // For example "A,,B" gives A and B, because empty entries are dropped.
                    string[] codes = code.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    // Duplicates across scrips are skipped, so each code is joined only once.
                    for (int index = 0; index < codes.Length; index++)
                        if (!enterdIndexCodes.Contains(codes[index]))
                            enterdIndexCodes.Add(codes[index]);
                }

                // The Distinct here only removes repeats if IndexCodeName defines value equality.
                // Otherwise each projected object counts as unique.
                indexCodeList = (from indexMaster in Pelralix.TradeTiger.Global.MarketData.NCIndexMaster.Values
                                 join code in enterdIndexCodes on indexMaster.IndexCode equals code
                                 where code != null
                                 select new IndexCodeName() { IndexCode = indexMaster.IndexCode, IndexName = indexMaster.IndexName }).Distinct().ToList();
            }
            catch (Exception ex)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "GetIndexCodes" + ex.Message);
            }
            return indexCodeList;
        }

        /// <summary>
        /// Builds both index pickers. The first picker gets a "DEFAULT" entry with code "0" at the
        /// top, followed by the cash indices and then the F&amp;O indices. The compare picker gets
        /// the same entries without "DEFAULT".
        /// </summary>
        private void IndicesCodeDataG1()
        {
            try
            {
                cmbIndexSeleted.ItemsSource = null;

                cmbOptionIndexCodesList = new List<IndexCodeName>();
                cmbOptionIndexCodesList.Add(new IndexCodeName() { IndexCode = "0", IndexName = "DEFAULT" });

                // If GetIndexCodes returns null, RemoveAll throws here, the catch logs it, and
                // neither combo box is filled.
                List<IndexCodeName> cashIndexCodes = GetIndexCodes();
                cashIndexCodes.RemoveAll(item => string.IsNullOrEmpty(item.IndexCode));
                cashIndexCodes.RemoveAll(item => string.IsNullOrEmpty(item.IndexName));
                cmbOptionIndexCodesList.AddRange(cashIndexCodes);

                _indexcodeList_FnO = FTConstant.DistinctFoIndex()
                                      .Where(IsIndexAvailable)
                                      .Select(code => new IndexCodeName() { IndexCode = code, IndexName = code })
                                      .Distinct().ToList();

                cmbOptionIndexCodesList.AddRange(_indexcodeList_FnO);

                cmbIndexSeleted.ItemsSource = cmbOptionIndexCodesList;
                cmbIndexSeleted.DisplayMemberPath = "IndexName";
                cmbIndexSeleted.SelectedValuePath = "IndexCode";

                // This reuses the same list object as cashIndexCodes instead of copying it. The
                // cash entries were already copied into cmbOptionIndexCodesList, so appending here
                // does not change the first picker.
                cmbCompareIndexCodesList = cashIndexCodes;
                cmbCompareIndexCodesList.AddRange(_indexcodeList_FnO);

                cmbCompareIndex.ItemsSource = cmbCompareIndexCodesList;
                cmbCompareIndex.DisplayMemberPath = "IndexName";
                cmbCompareIndex.SelectedValuePath = "IndexCode";

                // Selection is set only after both ItemsSource and the member paths are assigned,
                // so the selected value resolves to an IndexCode.
                cmbIndexSeleted.SelectedIndex = 0;
                cmbCompareIndex.SelectedIndex = 0;

                FillOptionExpiry();
            }
            catch (Exception ex)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "IndicesCodeDataG1 " + ex.Message + " StackTrace " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Public entry point that may be called from any thread. It moves itself onto the
        /// dispatcher before touching controls.
        /// </summary>
        public void FillData()
        {
            try
            {
                if (Dispatcher.CheckAccess() == false)
                {
                    var processSymbol = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { FillData(); });
                    return;
                }
                IndicesCodeDataG1();
            }
            catch (Exception ex)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "FillData " + ex.Message + " StackTrace " + ex.StackTrace);
            }
        }

        public void InitializeRelativeStrengthSetting()
        {
            FillData();
        }

        private bool IsIndexAvailable(string indexCode)
        {
            return MarketData.NCIndexMaster.Values.Any(index => index.IndexCode == indexCode);
        }
    }
}
