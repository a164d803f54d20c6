using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Portfolio
{
    /// <summary>
    /// Operation names sent in the trade data request header.
    /// </summary>
    public static class Operation
    {
        public const string NONE = "NONE";
        public const string GET_NETPOSITION = "GET_NETPOSITION";
        public const string GET_TURNOVER = "GET_TURNOVER";
    }

    public static class Seperator
    {
        public const string SEMI_COLON = ";";
        public const string COL_SEPERATOR = "|";
    }

    /// <summary>
    /// The portfolio requests and helpers of the portfolio screens.
    /// </summary>
    public static class TradeTools
    {
        /// <summary>
        /// True for an empty name or one holding anything but letters, digits and underscores.
        /// </summary>
        public static bool ContainsSpecialCharAndSpaces(string text)
        {
            return string.IsNullOrEmpty(text) || !Regex.IsMatch(text, "^[A-Za-z0-9_]+$");
        }

        /// <summary>
        /// The tran code and the values, '|' between them.
        /// </summary>
        public static string GetModifyRequest(Constants.TradeRequestTranCode tranCode, params string[] values)
        {
            return ((int)tranCode).ToString() + Seperator.COL_SEPERATOR + string.Join(Seperator.COL_SEPERATOR, values);
        }

        public static string ToJson<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static void BeginInvoke(Action action)
        {
            Task.Factory.StartNew(action);
        }
    }

    public static class LogTools
    {
        public static void LogException(GeneralEvents events, object sender, object error)
        {
            events.LogException(sender, error);
        }
    }

    public static class Util
    {
        public static class Lib
        {
            /// <summary>
            /// The names of the values of the enum the given value belongs to.
            /// </summary>
            public static List<string> GetEnumValues<T>(T value) where T : struct
            {
                return Enum.GetNames(typeof(T)).ToList();
            }
        }
    }

    /// <summary>
    /// The signed-in client's back office portfolio: its holdings and the request for them.
    /// </summary>
    public static class BackOfficeSession
    {
        public static List<EquityTabAllPosition> LiveClientProfiles = new List<EquityTabAllPosition>();

        public static string ClientId
        {
            get { return UserInfo.ClientCode; }
        }

        public static string GetLivePortfolioDetailRequest(Constants.TradeRequestTranCode transCode, string clientId)
        {
            GetEquityMFSummary request = new GetEquityMFSummary();
            request.Header = new OrderReportHeader { TransactionCode = ((int)transCode).ToString() };
            request.CustomerID = clientId;
            return request.ToString();
        }
    }

    /// <summary>
    /// Holding figures of the live portfolio: rows of one scrip are summed into one holding whose
    /// average price is its cost over its quantity and whose unrealised gain is its market value
    /// (quantity at the current price) less its cost.
    /// </summary>
    public static class PortfolioHelper
    {
        public static List<EquityTabAllPosition> GetPortfolioGroupList(IEnumerable<EquityTabAllPosition> holdings)
        {
            List<EquityTabAllPosition> groups = new List<EquityTabAllPosition>();
            foreach (IGrouping<string, EquityTabAllPosition> scrip in holdings.GroupBy(h => h.SKScripCode))
            {
                EquityTabAllPosition first = scrip.First();
                EquityTabAllPosition holding = new EquityTabAllPosition
                {
                    CustomerId = first.CustomerId,
                    SKScripCode = first.SKScripCode,
                    Stock_Name = first.Stock_Name,
                    Current_Market_Price = first.Current_Market_Price,
                    Price_Change = first.Price_Change,
                    Percentage_Change = first.Percentage_Change,
                    Quantity = scrip.Sum(h => h.Quantity),
                    Holding_Cost = scrip.Sum(h => h.Quantity * h.Avg_Buy_Price),
                    Realized_Gain_Loss = scrip.Sum(h => h.Realized_Gain_Loss),
                    Todays_Profit = scrip.Sum(h => h.Todays_Profit)
                };
                holding.Avg_Buy_Price = holding.Quantity == 0 ? 0 : Math.Round(holding.Holding_Cost / holding.Quantity, 2);
                holding.Market_Value = holding.Quantity * holding.Current_Market_Price;
                holding.UnRealized_Gain_Loss = holding.Market_Value - holding.Holding_Cost;
                holding.Percent_UnRealized_Gain_Loss = holding.Holding_Cost == 0 ? 0 : Math.Round(holding.UnRealized_Gain_Loss * 100 / holding.Holding_Cost, 2);
                groups.Add(holding);
            }
            return groups;
        }
    }

    /// <summary>
    /// The data of the portfolio market watch: the live holdings, the custom portfolios and the
    /// positions of the one expanded.
    /// </summary>
    public class PortfolioMarketWatchViewModel
    {
        public static event Action LivePortfolioSelectionChanged;
        public static event Action VirtualEquityPortfolioSelectionChanged;

        private string selectedScripId = string.Empty;

        public bool IsNetPosition { get; set; }

        public ObservableCollection<VirtualEquityDetailsScrip> VirtualEquityScripwiseList { get; } = new ObservableCollection<VirtualEquityDetailsScrip>();

        public PortfolioMarketWatchViewModel()
        {
            PortfolioData.OnDataCompleted += OnPortfolioData;
            PortfolioCustomData.OnAllPositionCompleted += OnAllPosition;
            PortfolioCustomData.OnVirtualEquityDetailsScripwiseCompleted += OnScripwiseDetails;
        }

        public void IsLivePortfolio(Action reapplySelection)
        {
            if (IsNetPosition)
            {
                LivePortfolioSelectionChanged?.Invoke();
            }
            else
            {
                VirtualEquityPortfolioSelectionChanged?.Invoke();
            }
            reapplySelection();
        }

        public void SetSelectedVirtualEquityPortfolioItemSelection(string portfolioId, string scripId)
        {
            Constants.SelectedPortfolioId = portfolioId;
            selectedScripId = scripId;
            OnScripwiseDetails();
        }

        public VirtualEquityTabAllPosition[] GetVirtualEquityPortfolioList()
        {
            return PortfolioCustomData.Reference.GetEquityAllPosition();
        }

        public IEnumerable<ReportServices.Portfolio> GetCustomPortfolioGroupList()
        {
            return PortfolioData.Reference.GetCustomPortfolio();
        }

        /// <summary>
        /// A live all-position reply replaces the live holdings.
        /// </summary>
        private void OnPortfolioData(Constants.TradeRequestTranCode tranCode)
        {
            EquityTabAllPosition[] positions = PortfolioData.Reference.GetEquityAllPosition();
            if (positions != null)
            {
                BackOfficeSession.LiveClientProfiles.Clear();
                BackOfficeSession.LiveClientProfiles.AddRange(positions);
            }
        }

        private void OnAllPosition()
        {
            LivePortfolioSelectionChanged?.Invoke();
        }

        private void OnScripwiseDetails()
        {
            VirtualEquityScripwiseList.Clear();
            foreach (VirtualEquityDetailsScrip detail in PortfolioCustomData.Reference.GetEquityDetailsScrip() ?? new VirtualEquityDetailsScrip[0])
            {
                if (detail.ScripID == selectedScripId)
                {
                    VirtualEquityScripwiseList.Add(detail);
                }
            }
        }
    }
}
