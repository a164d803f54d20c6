/*
 * A WPF user control that shows a grid of scored rows, lets the user edit the scores, keeps total
 * rows up to date and returns the scores as one delimited string. LoadControlValues must run
 * first: it sets the mentor flag and graph key, picks the row list for the product type, and fills
 * the rows from a delimited string. Later edits go through the grid handlers, which recalculate
 * totals and, for HMASter, the normalised rating and TradeStatus. On OK the rows are checked
 * against their limits and joined in order. The string goes to OddEnhancerHandler, and then
 * CloseHandler is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Interaction logic for OddEnhancerCalc.xaml
    /// </summary>
    public partial class OddEnhancerCalc : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses the layout and rules: HMASter has TR-Rating, TR-Normalised Rating and a trade
        /// status, while HOPro keeps a single total in the last row.
        /// </summary>
        private Constants.eAccessModule ProdType;
        /// <summary>
        /// Created empty here and not filled anywhere in this class, so CalculateProfitZone reads
        /// whatever values a new IgniteCall holds.
        /// </summary>
        private IgniteCall _igniteValues = new IgniteCall();
        public bool IsMentor;
        /// <summary>
        /// The one list bound to the grid; every handler reads and changes these same row objects,
        /// so the bound grid shows the changes.
        /// </summary>
        private List<IgniteOddEnhancer> lstOddEnhancer;
        public string GraphKey;
        public delegate void OnOddEnhancerHandler(string value, string graphKey);
        public delegate void onCloseHandler();
        private onCloseHandler _onClose;
        private OnOddEnhancerHandler _OnOddEnhancerHandler;
        public OddEnhancerCalc(Constants.eAccessModule pType)
        {
            InitializeComponent();
            SetProdType(pType);
            // The session area is shown only for HMASter; other types keep the visibility set in
            // XAML.
            if(pType == Constants.eAccessModule.HMASter)
                grdSession.Visibility = Visibility.Visible;
            GlobalMethods.ApplyTheme(lblHeader, this);
            GlobalMethods.ApplyTheme(tblStatus, this);
        }
        public void SetProdType(Constants.eAccessModule pType)
        {
            ProdType = pType;
        }
        public event onCloseHandler CloseHandler
        {
            // Listeners are combined into one delegate, which is invoked directly and skipped when
            // it is null.
            add { _onClose = (onCloseHandler)Delegate.Combine(_onClose, value); }
            remove { _onClose = (onCloseHandler)Delegate.Remove(_onClose, value); }
        }
        public event OnOddEnhancerHandler OddEnhancerHandler
        {
            add { _OnOddEnhancerHandler = (OnOddEnhancerHandler)Delegate.Combine(_OnOddEnhancerHandler, value); }
            remove { _OnOddEnhancerHandler = (OnOddEnhancerHandler)Delegate.Remove(_OnOddEnhancerHandler, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private string _tradeStatus;

        public string TradeStatus
        {
            get { return _tradeStatus; }
            set
            {
                _tradeStatus = value;
                // Raises the change for bindings on TradeStatus whenever the value is set, even
                // when it has not changed.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TradeStatus"));
            }
        }
        private void ApplyControlValues(Tuple<bool, string, string> inParams, Constants.eAccessModule pType)
        {
            try
            {
                // Item1 is the mentor flag, Item2 the graph key and Item3 the delimited score
                // string passed to LoadOddEnhancer.
                IsMentor = inParams.Item1;
                GraphKey = inParams.Item2;
                LoadOddEnhancer(inParams.Item3, pType);
                if (IsMentor)
                {
                    // A mentor gets a zero-height action row and a read-only short-name column, so
                    // the view can only be read.
                    rowAction.Height = new GridLength(0);
                    colShortName.AllowEditing = DefaultBoolean.False;
                }
                else
                {
                    rowAction.Height = new GridLength(33);
                    colShortName.AllowEditing = DefaultBoolean.True;
                }
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        public void LoadControlValues(Tuple<bool, string, string> inParams, Constants.eAccessModule pType)
        {
            try
            {
                // Grid and layout changes must run on the UI thread. From another thread the call
                // is queued with BeginInvoke and returns before the values are applied.
                if (Dispatcher.CheckAccess())
                {
                    ApplyControlValues(inParams, pType);
                }
                else
                {
                    var text = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => ApplyControlValues(inParams, pType)));
                }
            }
            catch (Exception err)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(err));
            }
        }
        private void LoadOddEnhancer(string _ODDEnhancerValue, Constants.eAccessModule pType)
        {
            try
            {
                // Unbinding first means that if loading throws, the grid is left empty and does
                // not show a half-updated list.
                gcOddEnhancerShortData.ItemsSource = null;
                SetProdType(pType);
                if (ProdType == Constants.eAccessModule.HMASter)
                {
                    // The row holding the trade-status header is shown only for HMASter; the HOPro
                    // branch sets it to zero height.
                    gvHORating.Height = new GridLength(30);
                    lstOddEnhancer = SharedFunctions.Instance.GetOddEnhancerMaster();
                    if (!string.IsNullOrEmpty(_ODDEnhancerValue))
                    {
                        // Parts map to rows by position. An empty part leaves that row's score as
                        // the list returned it.
                        var strArr = _ODDEnhancerValue.Split(SharedFunctions.Instance.ODDEnhancerDelimiter.ToCharArray());
                        for (int i = 0; i < strArr.Count(); i++)
                        {
                            var oddParam = lstOddEnhancer[i];
                            if (!string.IsNullOrEmpty(strArr[i]))
                                oddParam.Score = Convert.ToDecimal(strArr[i]);
                        }
                        // TR-Rating is the sum of all other rows, with null scores counted as 0.
                        // Both First calls throw if either named row is missing, and the catch
                        // below then logs the error.
                        var srScore = lstOddEnhancer.Where(_ => _.EnhancerName != "TR-Rating" && _.EnhancerName != "TR-Normalised Rating").Sum(frm => frm.Score ?? 0);
                        lstOddEnhancer.Where(_ => _.EnhancerName == "TR-Rating").First().Score = srScore;
                        decimal trScore = CalculateNormalisedScore(srScore);
                        lstOddEnhancer.Where(_ => _.EnhancerName == "TR-Normalised Rating").First().Score = trScore;
                        TradeStatus = CalculateTradeStatus(trScore);
                    }
                    else
                        if (_ODDEnhancerValue == "")
                        TradeStatus = SharedFunctions.Instance.Peculiar;
                }
                else
                if (ProdType == Constants.eAccessModule.HOPro)
                {
                    lstOddEnhancer = SharedFunctions.Instance.GetOddEnhancerHo();
                    if (!string.IsNullOrEmpty(_ODDEnhancerValue))
                    {
                        var strArr = _ODDEnhancerValue.Split(SharedFunctions.Instance.ODDEnhancerDelimiter.ToCharArray());
                        decimal totalvalue = 0;
                        var intCounter = 0;
                        // Only active rows take a part, in order, so the string holds one value
                        // per active row. Inactive rows keep the scores they had.
                        for (int i = 0; i < lstOddEnhancer.Count; i++)
                        {
                            var oddParam = lstOddEnhancer[i];
                            if (oddParam.IsActive)
                            {
                                totalvalue += Convert.ToDecimal(strArr[intCounter]);
                                oddParam.Score = Convert.ToDecimal(strArr[intCounter]);
                                intCounter++;
                            }
                        }
                        // The last row is overwritten with the total of the parts taken. For
                        // example, parts 3 and 5 give 8.
                        lstOddEnhancer.Last().Score = totalvalue;
                    }
                    gvHORating.Height = new GridLength(0);

                }
                gcOddEnhancerShortData.ItemsSource = lstOddEnhancer;
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        /// <summary>
        /// Looks up the TR-Rating row's limit and scales the sum by it. With no TR-Rating row the
        /// result is 0.
        /// </summary>
        public decimal CalculateNormalisedScore(decimal sum)
        {
            try
            {
                decimal val = 0;
                foreach (var high in lstOddEnhancer)
                {
                    if (high.EnhancerName == "TR-Rating")
                    {
                        // Maxvalue must have an integer after its first '-'. If it does not, the
                        // exception is caught and the score is 0.
                        int digit = Convert.ToInt32(high.Maxvalue.Split('-')[1]);
                        // Example: sum 45 with limit 2 gives 45/10*2 = 9.0. Math.Round on a
                        // decimal rounds halves to even, so 4.25 becomes 4.2.
                        val = Math.Round(sum / 10 * digit, 1);
                    }
                }
                return val;
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteErrorLog(SharedFunctions.Instance.GetMethodName(ex));
                return 0;
            }
        }
        /// <summary>
        /// Returns 3, 2 or 1 from the ratio of target distance to stop distance, or 0 when a value
        /// fails to convert.
        /// </summary>
        public decimal CalculateProfitZone()
        {
            try
            {
                // Only the text before the first '-' of CMP is parsed, using the current culture's
                // number format.
                var cmp = float.Parse(Convert.ToString(_igniteValues.CMP).Split('-')[0]);
                var stp = Convert.ToSingle(_igniteValues.StopLoss);
                var pt1 = Math.Abs(Convert.ToSingle(_igniteValues.TargetTwo) - cmp);
                var pt2 = Math.Abs(cmp - stp);
                // Example: CMP 100, stop 95 and target 130 give 30/5 = 6, which is above 5, so the
                // zone is 3. Division in float does not throw: x/0 with x above 0 is infinity and
                // gives 3, while 0/0 is NaN, fails every comparison and gives 1.
                var ratio = pt1 / pt2;
                if (ratio > 5)
                    return 3;
                else
                if ((ratio <=5) && (ratio > 3))
                    return 2;
                else return 1;
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteErrorLog(SharedFunctions.Instance.GetMethodName(ex), ex);
                return 0;
            }
        }
        public string CalculateTradeStatus(decimal normalisedscore)
        {
            try
            {
                // Bands: 9 to 10 gives index 0, 7 up to 9 gives 1, and below 7 gives 2. A score
                // above 10 falls through to index 3.
                if (normalisedscore >= 9)
                {
                    if (normalisedscore <= 10)
                        return SharedFunctions.Instance.TradeStatusVal(0);
                }
                else if (normalisedscore >= 7 && normalisedscore < 9)
                {
                    return SharedFunctions.Instance.TradeStatusVal(1);
                }
                else
                    if (normalisedscore < 7)
                    return SharedFunctions.Instance.TradeStatusVal(2);

                return SharedFunctions.Instance.TradeStatusVal(3);
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteErrorLog(SharedFunctions.Instance.GetMethodName(ex), ex);
                return null;
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tuple holds: an error flag, the message, the control to focus and the joined
                // score string.
                var retValue = VerifyEnteredData();
                if (retValue.Item1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(retValue.Item2, SharedFunctions.Instance.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    // After a warning, the grid gets focus back and nothing is raised, so the
                    // control stays open for correction.
                    var isFocused = retValue.Item3.Focus();
                    return;
                }
                // The values are sent before the close notification, so listeners have the scores
                // before they react to the close.
                SetOddose(retValue.Item4);
                if (_onClose != null) _onClose();
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        private void SetOddose(string oddValues)
        {
            if (_OnOddEnhancerHandler != null)
            {
                // Mentors send a null graph key instead of the stored one.
                if (IsMentor)
                    _OnOddEnhancerHandler(oddValues, null);
                else
                    _OnOddEnhancerHandler(oddValues, GraphKey);
            }
        }
        /// <summary>
        /// HOPro rows are checked here; every other product type goes to ShowPriceError.
        /// </summary>
        private Tuple<bool, string, Control, string> VerifyEnteredData()
        {
            try
            {
                if (ProdType == Constants.eAccessModule.HOPro)
                {
                    string odd = null;
                    // The last row's name identifies the total row; its total is the sum of every
                    // row with a different name.
                    var sum = lstOddEnhancer.Last().EnhancerName;
                    foreach (var high in lstOddEnhancer)
                    {
                        if (!high.IsActive)
                            continue;

                        decimal digit = int.Parse(high.Maxvalue.Split('-')[1]);
                        // A null score passes this check, because lifted comparisons with null are
                        // false, and it is then set to 0 below. A score outside 0 to the limit is
                        // reset to 0, and the total is recalculated so the grid shows a consistent
                        // sum with the error.
                        if ((digit < high.Score) || (high.Score < 0))
                        {
                            high.Score = 0;
                            var sumOfhitter = lstOddEnhancer.Where(_ => _.EnhancerName != sum).Sum(_ => _.Score ?? 0);
                            lstOddEnhancer.Where(_ => _.EnhancerName == sum).First().Score = sumOfhitter;
                            return Tuple.Create(true,
                                    String.Format("Please enter the valid value for '{0}'.", high.EnhancerName),
                                    (Control)gcOddEnhancerShortData, (string)null);
                        }
                        if (high.Score == null)
                            high.Score = 0;

                        // Each checked row adds its score and a delimiter. TrimEnd then removes
                        // the trailing run of delimiter characters, and odd stays null if no row
                        // was active.
                        odd = String.Format("{0}{1}", odd, high.Score) + SharedFunctions.Instance.ODDEnhancerDelimiter;
                    }
                    if (odd != null)
                        odd = odd.TrimEnd(SharedFunctions.Instance.ODDEnhancerDelimiter.ToCharArray());
                    return Tuple.Create(false, (string)null, (Control)null, odd);
                }
                return ShowPriceError();
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
                // An exception is logged and reported as no error with a null value string, so
                // btnOk_Click goes on to pass null to the handler.
                return Tuple.Create(false, (string)null, (Control)null, (string)null);
            }
        }
        private Tuple<bool, string, Control, string> ShowPriceError()
        {
            try
            {
                string odd = null;
                foreach (var high in lstOddEnhancer)
                {
                    // Inactive rows are skipped, except Profit Zone Index, which is always checked
                    // and always written to the output.
                    if (!high.IsActive)
                        if (high.EnhancerName != "Profit Zone Index")
                            continue;
                    decimal digit = int.Parse(high.Maxvalue.Split('-')[1]);
                    if ((digit < high.Score) || (high.Score < 0))
                    {
                        high.Score = 0;
                        // On an invalid entry, Profit Zone Index is recalculated and TR-Rating is
                        // summed again over all rows except the two TR rows, before the error is
                        // returned.
                        var cmp = CalculateProfitZone();
                        lstOddEnhancer.Where(_ => _.EnhancerName == "Profit Zone Index").First().Score = cmp;
                        var sumOfhitter = lstOddEnhancer.Where(_ => _.EnhancerName != "TR-Rating" && _.EnhancerName != "TR-Normalised Rating").Sum(_ => _.Score ?? 0);
                        lstOddEnhancer.Where(_ => _.EnhancerName == "TR-Rating").First().Score = sumOfhitter;
                        return Tuple.Create(true,
                                String.Format("Please enter the valid value for '{0}'.", high.EnhancerName),
                                (Control)gcOddEnhancerShortData, (string)null);
                    }
                    if (high.Score == null)
                        high.Score = 0;

                    odd = String.Format("{0}{1}", odd, high.Score) + SharedFunctions.Instance.ODDEnhancerDelimiter;
                }
                if (odd != null)
                    odd = odd.TrimEnd(SharedFunctions.Instance.ODDEnhancerDelimiter.ToCharArray());
                return Tuple.Create(false, (string)null, (Control)null, odd);
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
                return Tuple.Create(false, (string)null, (Control)null, (string)null);
            }

        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The pending cell edit is discarded first, so it is not committed over the zeroed
                // scores.
                gvShortData.CancelRowEdit();
                foreach (var high in lstOddEnhancer)
                {
                    decimal value = 0;
                    // Every row is zeroed, including the total and rating rows.
                    high.Score = value;
                }
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        private void TableView_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                var data = e.Row as IgniteOddEnhancer;
                if (data != null)
                {
                    // A row with no score or no limit is left to the grid's default validity.
                    if (!(data.Score != null) || !(data.Maxvalue != null)) return;
                    var val = (decimal)data.Score;
                    var arr = (data.Maxvalue).Split('-');
                    var digit = Convert.ToInt32(arr[1]);
                    // A row is valid only when 0 <= value <= the limit after the '-' in Maxvalue.
                    e.IsValid = ((val >= 0) && (val <= digit));
                }
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        private void TableView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // The grid's own handling of invalid rows is turned off; the limits are checked again
            // on OK by VerifyEnteredData or ShowPriceError.
            e.ExceptionMode = ExceptionMode.NoAction;
        }
        private void gvShortData_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                var data = e.Row as IgniteOddEnhancer;
                decimal val = 0;
                if (e.Value != null)
                {
                    // Text that does not parse as a decimal resets the row's score to 0.
                    if (!(Decimal.TryParse(e.Value.ToString(), out val)))
                        if (data != null)
                        {
                            data.Score = default(decimal);
                        }
                }
                // Totals are recalculated after every change, so the total rows and TradeStatus
                // follow edits live.
                if (ProdType == Constants.eAccessModule.HMASter)
                {

                    var sumOfhitter = lstOddEnhancer.Where(_ => _.EnhancerName != "TR-Rating" && _.EnhancerName != "TR-Normalised Rating").Sum(_ => _.Score ?? 0);
                    lstOddEnhancer.Where(_ => _.EnhancerName == "TR-Rating").First().Score = sumOfhitter;
                    var trScore = CalculateNormalisedScore(sumOfhitter);
                    lstOddEnhancer.Where(_ => _.EnhancerName == "TR-Normalised Rating").First().Score = trScore;
                    var trstatus = CalculateTradeStatus(trScore);
                    TradeStatus = trstatus;
                }
                else
                if (ProdType == Constants.eAccessModule.HOPro)
                {
                    var sum = lstOddEnhancer.Last().EnhancerName;
                    var sumOfhitter = lstOddEnhancer.Where(_ => _.EnhancerName != sum).Sum(_ => _.Score ?? 0);
                    lstOddEnhancer.Where(_ => _.EnhancerName == sum).First().Score = sumOfhitter;
                }
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }
        private void gvShortData_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            try
            {
                // The row handle is used as an index into the list, which relies on grid rows
                // staying in list order. An index out of range is caught and logged.
                var data = lstOddEnhancer.ElementAt(e.RowHandle) as IgniteOddEnhancer;
                if (!(data != null)) return;
                // Only active rows can be edited.
                e.Cancel = !data.IsActive;
            }
            catch (Exception ex)
            {
                SharedFunctions.Instance.WriteTraceLog(SharedFunctions.Instance.GetBinPath(ProdType), SharedFunctions.Instance.GetMethodName(ex));
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is queued on the dispatcher and not set inline, so it is applied after the
            // Loaded handler has returned.
            Dispatcher.BeginInvoke(new Action(()=>
                    {
                         var focused = gcOddEnhancerShortData.Focus();
                    }
                ));
        }
    }
}
