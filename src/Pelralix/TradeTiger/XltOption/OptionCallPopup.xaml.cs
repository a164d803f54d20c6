/*
 * Shows a pop-up that pages through a collection of option calls one at a time, starting at the
 * call whose CallId was passed in. OnInitiatePopup must run first: it stores the collection and
 * current call in the distributer object that becomes the DataContext, and it keeps a second
 * reference to the collection and the current CallId for the dashboard button. The Prev and Next
 * handlers move by the current item's index in that same collection. On each move they rebuild the
 * shown call's active strategy list, reload its remarks text and update the position labels and
 * button states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Pelralix.TradeTiger.Global;
using WPFTaskBar_Library;
namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Interaction logic for OptionCallPopup.xaml
    /// </summary>
    public partial class OptionCallPopup : WPFTaskBarNotifier
    {
        /// <summary>
        /// Holds the collection being paged and the current call; it is the binding source once
        /// OnInitiatePopup sets it as DataContext.
        /// </summary>
        private XltPopupDistributer m_xltpopupdistributer;
        /// <summary>
        /// Same collection as the distributer's XltOptPopup, kept so the dashboard button can pass
        /// it on.
        /// </summary>
        private ObservableCollectionEx<XltOptCall> m_observablecollectionexobject;
        /// <summary>
        /// CallId of the call currently shown; Prev and Next keep it in step with CurrentItem so
        /// the dashboard opens on that call.
        /// </summary>
        private long m_CallId = 0L;

        public OptionCallPopup()
        {
            InitializeComponent();
            m_xltpopupdistributer = new XltPopupDistributer();
        }

        public void OnInitiatePopup(ObservableCollectionEx<XltOptCall> obj, long callId)
        {
            try
            {
                Show();
                bool isActivated = Activate();
                m_xltpopupdistributer.Reset();
                ShowPopUp();
                m_xltpopupdistributer.XltOptPopup = obj;
                m_observablecollectionexobject = obj;
                m_CallId = callId;
                // If no call has this CallId, call is null and the next use throws; the catch
                // below logs it and the pop-up stays shown without content.
                XltOptCall call = obj.FirstOrDefault(__ => __.CallId == callId);
                ObservableCollectionEx<XltOptTradeStrategy> tradeStrategies = new ObservableCollectionEx<XltOptTradeStrategy>();
                // Only strategies with SortOrder above zero become the active list; a fresh
                // collection is built on every display rather than filtered in place.
                tradeStrategies.AddRange(call.XltOptTradeStrategy.Where(_ => _.SortOrder > 0));
                call.ActiveTradeStrategies = tradeStrategies;
                m_xltpopupdistributer.CurrentItem = call;
                rtfComment.Document.Blocks.Clear();
                rtfComment.AppendText(call.Remarks);
                // Position in the collection drives the buttons; for example, with 3 calls and
                // index 2, Prev is enabled, Next disabled and the labels read 3 of 3.
                int index = m_xltpopupdistributer.XltOptPopup.IndexOf(m_xltpopupdistributer.CurrentItem);
                btnPrev.IsEnabled = index != 0 ? true : false;
                btnNext.IsEnabled = index == (m_xltpopupdistributer.XltOptPopup.Count - 1) ? false : true;
                txtPopOrderIndex.Text = (index + 1).ToString();
                txtTotalOrder.Text = m_xltpopupdistributer.XltOptPopup.Count.ToString();
                // Assigned last, after CurrentItem and ActiveTradeStrategies are filled.
                DataContext = m_xltpopupdistributer;
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("OnInitiatePopup", _oEx);
            }
        }

        private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ForceHidden();
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index is found by looking up CurrentItem in the collection, so it relies on the
                // current call still being present in it.
                int nCoreNo = m_xltpopupdistributer.XltOptPopup.IndexOf(m_xltpopupdistributer.CurrentItem);
                --nCoreNo;
                // Only a valid earlier index changes the shown call; otherwise only the labels
                // below are rewritten.
                if (nCoreNo >= 0)
                {
                    ObservableCollectionEx<XltOptTradeStrategy> tradeStrategies = new ObservableCollectionEx<XltOptTradeStrategy>();
                    tradeStrategies.AddRange(m_xltpopupdistributer.XltOptPopup[nCoreNo].XltOptTradeStrategy.Where(_ => _.SortOrder > 0));
                    m_xltpopupdistributer.XltOptPopup[nCoreNo].ActiveTradeStrategies = tradeStrategies;
                    m_xltpopupdistributer.CurrentItem = m_xltpopupdistributer.XltOptPopup[nCoreNo];
                    // Both buttons are enabled first, then Prev is turned off when the first call
                    // is reached.
                    btnNext.IsEnabled = true;
                    btnPrev.IsEnabled = true;
                    if (nCoreNo == 0)
                    { btnPrev.IsEnabled = false; }
                    rtfComment.Document.Blocks.Clear();
                    rtfComment.AppendText(m_xltpopupdistributer.CurrentItem.Remarks);
                    m_CallId = Convert.ToInt64(m_xltpopupdistributer.CurrentItem.CallId);
                }
                // Runs whether or not the move happened, using the decremented index.
                txtPopOrderIndex.Text = (nCoreNo + 1).ToString();
                txtTotalOrder.Text = m_xltpopupdistributer.XltOptPopup.Count.ToString();
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("btnPrev_Click", _oEx);
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int nCoreNo = m_xltpopupdistributer.XltOptPopup.IndexOf(m_xltpopupdistributer.CurrentItem);
                ++nCoreNo;
                // Moves only while the new index is inside the collection; at the last call
                // nothing but the labels changes.
                if (nCoreNo < m_xltpopupdistributer.XltOptPopup.Count)
                {
                    ObservableCollectionEx<XltOptTradeStrategy> tradeStrategies = new ObservableCollectionEx<XltOptTradeStrategy>();
                    tradeStrategies.AddRange(m_xltpopupdistributer.XltOptPopup[nCoreNo].XltOptTradeStrategy.Where(_ => _.SortOrder > 0));
                    m_xltpopupdistributer.XltOptPopup[nCoreNo].ActiveTradeStrategies = tradeStrategies;
                    m_xltpopupdistributer.CurrentItem = m_xltpopupdistributer.XltOptPopup[nCoreNo];
                    btnNext.IsEnabled = true;
                    btnPrev.IsEnabled = true;
                    // Next is disabled once the last call (index Count - 1) is shown.
                    if (nCoreNo == m_xltpopupdistributer.XltOptPopup.Count - 1)
                    { btnNext.IsEnabled = false; }
                    rtfComment.Document.Blocks.Clear();
                    rtfComment.AppendText(m_xltpopupdistributer.CurrentItem.Remarks);
                    m_CallId = Convert.ToInt64(m_xltpopupdistributer.CurrentItem.CallId);
                }
                txtPopOrderIndex.Text = (nCoreNo + 1).ToString();
                txtTotalOrder.Text = m_xltpopupdistributer.XltOptPopup.Count.ToString();
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("btnNext_Click", _oEx);
            }
        }

        private void btnDashboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes the whole collection and the CallId last shown, so the dashboard gets the
                // call the user paged to.
                XltOptBusinessObjects.Reference.SendDataToShowDashboard(m_observablecollectionexobject, "DipDVIEW", m_CallId);
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("btnDashboard_Click", _oEx);
            }
        }
    }
}
