/*
 * A user control that requests equity and mutual fund summaries for each stored portfolio. The
 * constructor creates a PortfolioSummaryViewModel, makes it the DataContext, and fills its
 * portfolio list with an extra "ALL" entry at the front. On Loaded, GetReport runs once for each
 * list entry. It builds a GetEquityMFSummary object, turns it into JSON with TradeTools.ToJson,
 * and raises OnOrderReportRequest. Sending the request is left to the subscriber, which must be
 * attached before Loaded or the requests are lost. Changing the asset selection swaps the asset
 * list and hides the brokerage and position areas for mutual funds.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Portfolio
{
    // <summary>
    // Interaction logic for PortfolioSummaryView.xaml
    // </summary>
    public partial class PortfolioSummaryView : UserControl
    {

        /// <summary>
        /// Subscribers receive the report code and the JSON text of a GetEquityMFSummary object.
        /// </summary>
        public delegate void OnOrderReportRequestHandler(TradeRequestTranCode sender, string e);
        public event OnOrderReportRequestHandler OnOrderReportRequest;


        PortfolioSummaryViewModel m_ViewModel;


        public PortfolioSummaryView()
        {
            InitializeComponent();

            m_ViewModel = new PortfolioSummaryViewModel();

            this.DataContext = m_ViewModel;

            // A null result becomes an empty array, so the Insert below and the Loaded loop still
            // work. With no stored portfolios, only the ALL entry remains.
            m_ViewModel.PortfolioList = (ReportServices.PortfolioData.Reference.GeAlltPortfolio() ?? new ReportServices.Portfolio[0]).ToList();

            // Index 0 puts ALL first in the bound list. Its empty Portfolio_Name is what GetReport
            // sends for it, and UserEditable false marks it as not user-editable.
            m_ViewModel.PortfolioList.Insert(0, new ReportServices.Portfolio()
            {
                Portfolio_Name = string.Empty,
                Description = "ALL",
                UserEditable = false
            });

        }

        void cmbAssets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null result leaves the previous AssetList in place.
                var assetList = Util.Lib.GetEnumValues<Assets>(m_ViewModel.SelectedAsset);
                if (assetList != null)
                {
                    m_ViewModel.AssetList = assetList;
                }



                // MinHeight must drop to 0 along with Height, because a minimum of 100 would keep
                // the collapsed row visible. The other branch restores star sizing with that
                // minimum.
                if (m_ViewModel.SelectedAsset == Assets.MUTUALFUND)
                {
                    BrokerageDetails.Visibility = System.Windows.Visibility.Collapsed;
                    mfSplitter.Visibility = System.Windows.Visibility.Collapsed;
                    PositionRowDefn.Height = new GridLength(0);
                    PositionRowDefn.MinHeight = 0;

                }
                else
                {
                    BrokerageDetails.Visibility = System.Windows.Visibility.Visible;
                    mfSplitter.Visibility = System.Windows.Visibility.Visible;
                    PositionRowDefn.Height = new GridLength(1, GridUnitType.Star);
                    PositionRowDefn.MinHeight = 100;

                }


            }
            catch (Exception) { }
        }





        private void GetReport(TradeRequestTranCode tcode,string portfolioName)
        {
            try
            {
                var obj = new GetEquityMFSummary();

                var tranCode = "18002";

                if (!TradeTools.ContainsSpecialCharAndSpaces(tranCode))
                    obj.tranCode = tranCode;
                else
                    CustomMessageBox.CustomMessageBox.Show(Constants.PORTFOLIO_NAME_ERROR, Constants.ALERT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);


                // The enum is sent as its numeric value.
                obj.tradeReportCode = (int)tcode;


                obj.portfolioName = portfolioName;



                if (null != OnOrderReportRequest)
                {
                    // With no subscriber the built object is discarded and nothing is sent.
                    OnOrderReportRequest(tcode, TradeTools.ToJson<GetEquityMFSummary>(obj));
                }

            }
            catch (Exception ex)
            {
                LogTools.LogException(GeneralEvents.Reference, null, Constants.INVALID_PARAMS + ex.Source + ", " + ex.Message);
            }
        }



        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // One request per entry. For example, two stored portfolios plus ALL give three
            // requests, in list order.
            foreach (var obj in m_ViewModel.PortfolioList)
            {
                GetReport(TradeRequestTranCode.GetEquityMFSummary, obj.Portfolio_Name);
            }
        }

    }
}
