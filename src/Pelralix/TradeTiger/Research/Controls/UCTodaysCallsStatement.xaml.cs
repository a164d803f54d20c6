/*
 * A WPF user control that lists today's research calls as clickable lines in a rich text box.
 * Callers queue batches of ResearchResponse through EnqueueData, and a background thread started
 * in the constructor takes each batch from the queue and sorts it by update time. That thread
 * drops excluded product types and calls not dated on the exchange day, then sends each remaining
 * call down one path chosen by user settings: shown directly, handed to OnScripinMW subscribers,
 * or checked against a report table. AddCalls builds each line on the UI thread through the
 * Dispatcher and puts it at the top of the document, and clicking a line opens a browser.
 * ChangeBanner switches between the call list and a static image, depending on whether any call
 * setting is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.ResearchDataTypes;
using Pelralix.TradeTiger.MenuContainer;
using System.Windows.Documents;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderReport;
using System.Windows.Media.Imaging;


namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCTodaysCallsStatement.xaml
    /// </summary>
    public partial class UCTodaysCallsStatement : UserControl
    {
        #region Variables

        /// <summary>
        /// Queue shared between whoever calls EnqueueData and the publish thread; each item is one
        /// whole batch of responses, and it is named with the same NEWCALL banner string as the
        /// thread.
        /// </summary>
        CQueue<List<ResearchResponse>> lstResearchResponse = new CQueue<List<ResearchResponse>>(BannerType.NEWCALL.ToString());
        /// <summary>
        /// Document that all call paragraphs go into; it is only changed inside the
        /// Dispatcher.Invoke block in AddCalls, so it is touched on the UI thread only.
        /// </summary>
        FlowDocument doc;
        /// <summary>
        /// Worker that runs PublishCalls_Thread for the life of the control.
        /// </summary>
        Thread publishThread;
        /// <summary>
        /// Raised by Hyperlink_Click with the clicked link's whole Tag string.
        /// </summary>
        public delegate void OnReportHandler(string report);
        public event OnReportHandler OnReportClick;

        /// <summary>
        /// Raised from the publish thread, not the UI thread, for a dated call whose type is not
        /// allowed while the MWScrip setting is on; handlers run on that background thread.
        /// </summary>
        public delegate void OnScripinMWHandler(string pType, ResearchResponse response);
        public event OnScripinMWHandler OnScripinMW;

        /// <summary>
        /// Backing dependency property for IsDisablePopup, with a default value of false.
        /// </summary>
        public static readonly DependencyProperty IsDisablePopupProperty = DependencyProperty.Register("IsDisablePopup", typeof(bool), typeof(UCTodaysCallsStatement), new PropertyMetadata(false));

        /// <summary>
        /// Exchange day as a dd-MM-yyyy string, set once in the constructor; the publish thread
        /// compares call dates against it as text, so the same day is used for as long as the
        /// control lives.
        /// </summary>
        private string _ExchangeTime = string.Empty;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UCTodaysCallsStatement"/> class.
        /// </summary>
        public UCTodaysCallsStatement()
        {
            InitializeComponent();

            // The checks run in order and the first true one wins; all research shows all five
            // labels, commodity only shows tblkComm, and equity shows the three inter labels. If
            // none is true, the labels keep their XAML visibility.
            if (Segregation.IsAllResearchEnabled)
            {
                tblkInterText.Visibility = Visibility.Visible;
                lblTradersAssistance.Visibility = Visibility.Visible;
                tblkInter.Visibility = Visibility.Visible;
                tblkTrader.Visibility = Visibility.Visible;
                tblkComm.Visibility = Visibility.Visible;
            }

            else if (Segregation.IsResearchCommEnabled)
            {
                tblkComm.Visibility = Visibility.Visible;
            }

            else if (Segregation.IsResearchEquityEnabled)
            {
                tblkInterText.Visibility = Visibility.Visible;
                lblTradersAssistance.Visibility = Visibility.Visible;
                tblkInter.Visibility = Visibility.Visible;
            }

            // Same format as the one used for call dates in PublishCalls_Thread, so an equal
            // string means the same calendar day.
            _ExchangeTime = Constants.ExchangeTime.ToString("dd-MM-yyyy");

            // The document is attached before the thread starts, so AddCalls always has a document
            // to insert into.
            doc = new FlowDocument();
            FlowDocRichText.Document = doc;
            // Started last, after the document and _ExchangeTime are ready, because the thread
            // reads both. IsBackground lets the process exit while this endless loop is still
            // running.
            publishThread = new Thread(new ThreadStart(PublishCalls_Thread));
            publishThread.Name = BannerType.NEWCALL.ToString();
            publishThread.IsBackground = true;
            publishThread.Start();
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Handles the Click event of the h control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void h_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a Hyperlink is ignored.
                Hyperlink link = sender as Hyperlink;
                if (link != null)
                {
                    // The Tag is built in AddCalls as category, separator, CreatedDateTime,
                    // separator, response text, so query[1] is the created time and query[2] is
                    // the response text. Parts beyond the third are ignored, and a Tag with fewer
                    // parts throws, which the catch below logs.
                    string[] query = link.Tag.ToString().Split(new string[] { Constants.IsURLSaperator }, StringSplitOptions.None);

                    /* Opening WSBrowser for the Research Call */
                    WSBrowser.GetInstance().OpenBrowser(query[1], query[2]);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Forwards the Tag unchanged to OnReportClick subscribers; without subscribers,
                // the click does nothing.
                Hyperlink link = sender as Hyperlink;
                if (link != null)
                {
                    if (OnReportClick != null)
                    {
                        OnReportClick(link.Tag.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLog(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Can be called from any thread; the batch is only queued here and is filtered and shown
        /// later by the publish thread.
        /// </summary>
        public void EnqueueData(List<ResearchResponse> list)
        {
            lstResearchResponse.Enqueue(list);
        }

        private void PublishCalls_Thread()
        {
            // Endless loop; the outer catch logs a failure in one batch and carries on with the
            // next, so the thread never ends on an error.
            while (true)
            {
                try
                {
                    List<ResearchResponse> response = lstResearchResponse.Dequeue();
                    // OrderBy makes a new sorted list and leaves the caller's list order alone.
                    // Items go from lowest UpdatedDateTime upward, and because AddCalls puts each
                    // line at the top, the last one processed ends up first on screen.
                    List<ResearchResponse> lstResponse = response.OrderBy(z => z.UpdatedDateTime).ToList();

                    for (int i = 0; i < lstResponse.Count(); i++)
                    {
                        // Per-call try, so one bad call, such as a null ProductType or a date that
                        // will not parse, is logged and skipped without losing the rest of the
                        // batch.
                        try
                        {
                            //// Do not Publish InductionCalls...and Simple ReportURL (without CALLID)        
                            string CallType = lstResponse[i].ProductType.Trim();
                            // These product types are never published by this loop, whatever the
                            // user settings say.
                            if (CallType.Equals(ResearchConstants.INDUCTIONCALL)
                                || CallType.Equals(ResearchConstants.REPORT4RDPARTY)
                                || CallType.Equals(ResearchConstants.MORNINGCALL)
                                || CallType.Equals(ResearchConstants.CURRCROSSCURRENCY)
                                || CallType.Equals(ResearchConstants.CURROPTIONSTRATEGY))
                            {
                                continue;
                            }

                            // Extracting the Current Date of Call...To Filter it...and Only Show Today Calls.    
                            DateTime CallDate = Convert.ToDateTime(lstResponse[i].CreatedDateTime);
                            // The created date is checked first and the updated date second, and
                            // either one matching the exchange day keeps the call. For example, a
                            // call created the day before and updated on the exchange day is still
                            // shown.
                            if (CallDate.ToString("dd-MM-yyyy") != _ExchangeTime)
                            {
                                CallDate = Convert.ToDateTime(lstResponse[i].UpdatedDateTime);
                                if (CallDate.ToString("dd-MM-yyyy") != _ExchangeTime)
                                {
                                    continue;
                                }
                            }

                            // Each call takes at most one path: an allowed type is shown at once;
                            // otherwise MWScrip hands it to subscribers; otherwise ReportScrip
                            // checks the report table. When MWScrip is on, this loop never reaches
                            // the report check; MWScrip() can fall back to it instead.
                            if (IsAllowedCallType(CallType, lstResponse[i].Exchange))
                            {
                                /* Inserting Calls in Banner */
                                AddCalls(lstResponse[i], CallType);
                            }
                            else if (Global.UserSettings.Reference.MWScrip)
                            {
                                if (OnScripinMW != null)
                                {
                                    OnScripinMW(CallType, lstResponse[i]);
                                }
                            }
                            else if (Global.UserSettings.Reference.ReportScrip)
                            {
                                CheckReportforScrip(CallType, lstResponse[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.PublishLog(MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }
                catch (Exception exc)
                {
                    GeneralEvents.Reference.PublishLog(MethodBase.GetCurrentMethod(), exc);
                }
            }
        }

        /// <summary>
        /// Builds all text off the UI thread, then adds the line inside a synchronous
        /// Dispatcher.Invoke. The calling thread waits until the UI thread has inserted the
        /// paragraph. Called from the publish thread, from CheckReportforScrip and from MWScrip.
        /// </summary>
        private void AddCalls(ResearchResponse response, string pCategoryType)
        {
            // The time part uses the 12-hour "h" specifier.
            string callTime = Convert.ToDateTime(response.UpdatedDateTime).ToString("dd-MM-yyyy h:mm:ss");

            string price = string.Empty;
            // Price rules: with Rate1 "100" and Rate2 "105" the price is "100 - 105"; if only one
            // is set, that one is used; if both are empty, Rate2's own value is used.
            if (string.IsNullOrEmpty(response.BuySellRate1))
            {
                price = response.BuySellRate2;
            }
            else if (string.IsNullOrEmpty(response.BuySellRate2))
            {
                price = response.BuySellRate1;
            }
            else
            {
                price = response.BuySellRate1 + " - " + response.BuySellRate2;
            }

            // Each optional target carries its own " - " prefix, so it joins right after Target1
            // in the format string. For example, Target1 "110" and Target2 "115" with the rest
            // empty gives "110 - 115".
            string target2 = string.Empty;
            if (!string.IsNullOrEmpty(response.Target2))
            {
                target2 = " - " + response.Target2;
            }

            string target3 = string.Empty;
            if (!string.IsNullOrEmpty(response.TargetPrice3))
            {
                target3 = " - " + response.TargetPrice3;
            }

            string target4 = string.Empty;
            if (!string.IsNullOrEmpty(response.TargetPrice4))
            {
                target4 = " - " + response.TargetPrice4;
            }

            string target5 = string.Empty;
            if (!string.IsNullOrEmpty(response.TargetPrice5))
            {
                target5 = " - " + response.TargetPrice5;
            }

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                Paragraph p = new Paragraph();
                p.FontFamily = new FontFamily("Arial Rounded MT Bold");
                p.LineHeight = 10;
                p.TextIndent = 5;

                // The Span is written as XAML text with the presentation namespace so
                // XamlReader.Parse can build it; each value goes through SecurityElement.Escape so
                // characters such as &, < and quotes do not break the markup.
                string message = string.Format("<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">{0} - {1} - {2} - {3} - {4} - {5} - {6} - {7}{8}{9}{10}{11}</Span>",
                    SecurityElement.Escape(callTime),
                    SecurityElement.Escape(response.ScripName),
                    SecurityElement.Escape(GetProductName(response.ProductType, response.Exchange).ToString()),
                    SecurityElement.Escape(pCategoryType),
                    SecurityElement.Escape(response.Recommendation),
                    SecurityElement.Escape(response.ScripCode),
                    SecurityElement.Escape(price),
                    SecurityElement.Escape(response.Target1),
                    SecurityElement.Escape(target2),
                    SecurityElement.Escape(target3),
                    SecurityElement.Escape(target4),
                    SecurityElement.Escape(target5));

                var link = new Hyperlink(XamlReader.Parse(message) as Span);
                // This layout is what h_Click splits on, so the field order here and the indexes
                // read there must change together.
                link.Tag = pCategoryType + Constants.IsURLSaperator + response.CreatedDateTime + Constants.IsURLSaperator + response.ToString();

                link.Click += new RoutedEventHandler(h_Click);
                p.Inlines.Add(link);

                // InsertBefore needs an existing block, so the first paragraph is added with Add;
                // every later one goes at the top, keeping the newest call first.
                if (doc.Blocks.Count == 0)
                    doc.Blocks.Add(p);
                else
                    doc.Blocks.InsertBefore(doc.Blocks.FirstBlock, p);
            }));
        }

        /// <summary>
        /// Maps a product code to a display name for the line text. Codes 3 and 4 share a name,
        /// codes 10 and 11 pick between two names by exchange, and any other code gives an empty
        /// string.
        /// </summary>
        private static string GetProductName(string pProductType, string pExchange)
        {
            switch (pProductType)
            {
                case ResearchConstants.PRODUCTCODE1:
                    return ResearchConstants.PRODUCTNAME1;

                case ResearchConstants.PRODUCTCODE2:
                    return ResearchConstants.PRODUCTNAME2;

                case ResearchConstants.PRODUCTCODE3:
                case ResearchConstants.PRODUCTCODE4:
                    return ResearchConstants.PRODUCTNAME3;

                case ResearchConstants.PRODUCTCODE5:
                    return ResearchConstants.PRODUCTNAME4;

                case ResearchConstants.PRODUCTCODE6:
                    return ResearchConstants.PRODUCTNAME5;

                case ResearchConstants.PRODUCTCODE7:
                    return ResearchConstants.PRODUCTNAME6;

                case ResearchConstants.PRODUCTCODE8:
                    return ResearchConstants.PRODUCTNAME7;

                case ResearchConstants.PRODUCTCODE9:
                    return ResearchConstants.PRODUCTNAME8;

                case ResearchConstants.PRODUCTCODE10:
                case ResearchConstants.PRODUCTCODE11:
                    if (pExchange == ResearchConstants.PRODUCTEXCHANGE)
                    {
                        return ResearchConstants.PRODUCTNAME9;
                    }
                    return ResearchConstants.PRODUCTNAME10;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns true only when the type is known and its matching user setting is on. Some types
        /// split by segment: INTRACALLS treats four equity segments as equity, MOMENTUMCALLS and
        /// POSTNLCALLS treat only three as equity, and any other segment is checked against the
        /// commodity flag. For example, MOMENTUMCALLS on EQUITYSEGMENT4 depends on CommMomentum.
        /// </summary>
        private static bool IsAllowedCallType(string pType, string pSegmentID)
        {
            bool status = false;
            switch (pType)
            {
                case ResearchConstants.INTRACALLS:
                    if (pSegmentID == ResearchConstants.EQUITYSEGMENT1 || pSegmentID == ResearchConstants.EQUITYSEGMENT2
                        || pSegmentID == ResearchConstants.EQUITYSEGMENT3 || pSegmentID == ResearchConstants.EQUITYSEGMENT4)
                    {
                        if (Global.UserSettings.Reference.CallIntraday)
                        {
                            status = true;
                        }
                    }
                    else if (Global.UserSettings.Reference.CommIntraday)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.BTSTCALLS:
                    if (Global.UserSettings.Reference.CallBTST)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.COMMDTC:
                    if (Global.UserSettings.Reference.CommDTC)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.MOMENTUMCALLS:
                    if (pSegmentID == ResearchConstants.EQUITYSEGMENT1 || pSegmentID == ResearchConstants.EQUITYSEGMENT2
                        || pSegmentID == ResearchConstants.EQUITYSEGMENT3)
                    {
                        if (Global.UserSettings.Reference.CallMomentum)
                        {
                            status = true;
                        }
                    }
                    else if (Global.UserSettings.Reference.CommMomentum)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.POSTNLCALLS:
                    if (pSegmentID == ResearchConstants.EQUITYSEGMENT1 || pSegmentID == ResearchConstants.EQUITYSEGMENT2
                        || pSegmentID == ResearchConstants.EQUITYSEGMENT3)
                    {
                        if (Global.UserSettings.Reference.CallPositional)
                        {
                            status = true;
                        }
                    }
                    else if (Global.UserSettings.Reference.CommPositional)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.DELIVERYCALL:
                    if (Global.UserSettings.Reference.CallAlphaDelivery)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.DERIVATIVECALL:
                    if (Global.UserSettings.Reference.CallDerivativeCall)
                    {
                        status = true;
                    }
                    break;                

                case ResearchConstants.MIDCALLS:
                    if (Global.UserSettings.Reference.CallMID)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.SMARTTRADE:
                    if (Global.UserSettings.Reference.CallSmartTrade)
                    {
                        status = true;
                    }                    
                    break;

                case ResearchConstants.SMARTTRADE250:
                    if (Global.UserSettings.Reference.CallSmartTrade250)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.SMARTTRADE500:
                    if (Global.UserSettings.Reference.CallSmartTrade500)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.SMARTTRADEMEGA:
                    if (Global.UserSettings.Reference.CallSmartTradeMega)
                    {
                        status = true;
                    }
                    break;                

                case ResearchConstants.DERIVIDEALINEAR:
                    if (Global.UserSettings.Reference.DerWatDerIdeaLinear)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURRPOSNLCALLS:
                    if (Global.UserSettings.Reference.CurrPositional)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURRDIRECTIONALCALL:
                    if (Global.UserSettings.Reference.CurrDirectional)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURRSPLRESEARCHCALL:
                    if (Global.UserSettings.Reference.CurrSpecialResearch)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURROPTIONS:
                    if (Global.UserSettings.Reference.CurrOptions)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURRCROSSCURRENCY:
                    if (Global.UserSettings.Reference.CurrCrossCurrency)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.CURROPTIONSTRATEGY:
                    if (Global.UserSettings.Reference.CurrOptionsStrategy)
                    {
                        status = true;
                    }
                    break;

                case ResearchConstants.PREMIUMTECHTV:
                    if (Global.UserSettings.Reference.CallPremiumTechnicalView)
                    {
                        status = true;
                    }
                    break;

                // Unknown types fall through with status still false.
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// Checks the report for scrip.
        /// </summary>
        /// <param name="pType">Type of the p.</param>
        /// <param name="response">The response.</param>
        private void CheckReportforScrip(string pType, ResearchResponse response)
        {
            try
            {
                // Only runs when the report table has rows; a call is shown if any row has
                // transaction type 'A' and the same exchange and scrip code.
                if (RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count > 0)
                {
                    // Values are put into a DataTable.Select expression inside single quotes, so
                    // they are escaped first to keep the expression valid.
                    string expression = "TransactionType = 'A' and ExchangeCode = '" + EscapeFilterValue(response.Exchange) + "' and ScriptCode = '" + EscapeFilterValue(response.ScripCode) + "'";

                    DataRow[] drNseCash = RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Select(expression);
                    if (drNseCash.Length > 0)
                    {
                        AddCalls(response, pType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace as text, with no method reference, in place of
                // the usual method-based log call.
                GeneralEvents.Reference.PublishLog(null, "|Message : " + ex.Message + "|StackTrace : " + ex.StackTrace);
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubling a single quote is the escape that DataColumn expressions use inside quoted
            // strings; a null value becomes an empty string, so it only matches empty cells.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    
        /// <summary>
        /// Mws the scrip.
        /// </summary>
        /// <param name="pType">Type of the p.</param>
        /// <param name="isExist">if set to <c>true</c> [is exist].</param>
        /// <param name="rCall">The r call.</param>
        public void MWScrip(string pType, bool isExist, ResearchResponse rCall)
        {
            // Takes the result of a check made elsewhere: true shows the call at once; false falls
            // back to the report-table check, but only when ReportScrip is on.
            if (isExist)
            {
                AddCalls(rCall, pType);               
            }
            else
            {
                
                 if (Global.UserSettings.Reference.ReportScrip)
                        {
                            CheckReportforScrip(pType, rCall);
                        }                
            }
        }

        /// <summary>
        /// Changes control visibility and the image source directly, so it must be called on the UI
        /// thread. When any call setting is on, the call text shows and the image is hidden;
        /// otherwise the WatchTower image is loaded from the Images folder under the current
        /// working directory and shown in place of the text.
        /// </summary>
        public void ChangeBanner()
        {
            if (IsWatchTowerEnabled())
            {
                imgBanner.Visibility = System.Windows.Visibility.Hidden;
                FlowDocRichText.Visibility = System.Windows.Visibility.Visible;
                return;
            }

            var absoluteUri = Path.Combine(Environment.CurrentDirectory + "\\Images\\WatchTower1.png");
            if (!string.IsNullOrEmpty(absoluteUri))
            {
                var bitmap = new BitmapImage();
                // A BitmapImage only accepts UriSource between BeginInit and EndInit; loading
                // starts at EndInit.
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(absoluteUri, UriKind.Absolute);
                bitmap.EndInit();
                imgBanner.Source = bitmap;
            }
            imgBanner.Visibility = System.Windows.Visibility.Visible;
            FlowDocRichText.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// True when any one of these user settings is on. The list is wider than the set
        /// IsAllowedCallType checks, so the text can be shown even while no incoming call type is
        /// allowed.
        /// </summary>
        private static bool IsWatchTowerEnabled()
        {
            return Global.UserSettings.Reference.CallIntraday || Global.UserSettings.Reference.CallMID ||
                   Global.UserSettings.Reference.CallBTST || Global.UserSettings.Reference.CallMomentum ||
                   Global.UserSettings.Reference.CallPositional || Global.UserSettings.Reference.CallAlphaDelivery ||
                   Global.UserSettings.Reference.CallDerivativeCall || Global.UserSettings.Reference.CallSmartTrade ||
                   Global.UserSettings.Reference.CallSmartTrade250 || Global.UserSettings.Reference.CallSmartTrade500 ||
                   Global.UserSettings.Reference.CallSmartTradeMega || Global.UserSettings.Reference.DerWatDerIdea ||
                   Global.UserSettings.Reference.DerWatPairTrade || Global.UserSettings.Reference.CommIntraday ||
                   Global.UserSettings.Reference.CommMomentum || Global.UserSettings.Reference.CommDTC ||
                   Global.UserSettings.Reference.CommPositional || Global.UserSettings.Reference.CommInterCommSpread ||
                   Global.UserSettings.Reference.MWScrip || Global.UserSettings.Reference.DerWatDerIdeaLinear ||
                   Global.UserSettings.Reference.CurrPositional || Global.UserSettings.Reference.CurrDirectional ||
                   Global.UserSettings.Reference.CurrSpecialResearch || Global.UserSettings.Reference.CurrCrossCurrency ||
                   Global.UserSettings.Reference.CurrOptions || Global.UserSettings.Reference.CurrOptionsStrategy ||
                   Global.UserSettings.Reference.CurrSmartChart || Global.UserSettings.Reference.CurrIntraday ||
                   Global.UserSettings.Reference.CurrMomentum;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disable popup.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is disable popup; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisablePopup
        {
            get
            {
                // The wrapper only passes through to GetValue and SetValue, because WPF bindings
                // and styles set the dependency property directly without calling this accessor.
                return (bool)GetValue(IsDisablePopupProperty);
            }
            set
            {
                SetValue(IsDisablePopupProperty, value);
            }
        }
        #endregion
    }
}
