using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ActionWatch
{
    /// <summary>
    /// The program's theme as the action watch takes it: a dictionary holding the current theme.
    /// </summary>
    public static class ApplicationTheme
    {
        public static ResourceDictionary ApplyTheme()
        {
            ResourceDictionary resources = new ResourceDictionary();
            if (Constants.ThemeData != null)
            {
                resources.MergedDictionaries.Add(Constants.ThemeData);
            }
            return resources;
        }
    }

    /// <summary>
    /// The settings and names the action watch reads from the program.
    /// </summary>
    public static class CommonAppSettings
    {
        public static GeneralSettings Settings { get { return GeneralSettings.Instance; } }

        public static string ApplicationTitle { get { return Constants.ApplicationTitle; } }

        /// <summary>
        /// The feed's exchange name as the company id the action watch requests it under (the
        /// aliases AddInActionWatch accepts for each feed); other names are returned as they are.
        /// </summary>
        public static string ConvertNameToCompanyID(string exchange)
        {
            switch (exchange)
            {
                case "NSE_EQ": return "NSE";
                case "BSE_EQ": return "BSE";
                case "NSE_FUT_OPT": return "FUT_OPT";
                case "NSE_INDICES":
                case "BSE_INDICES": return "Indices";
                case "COM_FUT_OPT": return "FUTCOM";
                case "MCX": return "MCXFUT";
                case "NCDE": return "NCDX";
                default: return exchange;
            }
        }
    }

    /// <summary>
    /// The trade status the option chain opens under; Unknown (-1) until the program sets it.
    /// </summary>
    public static class OptionChainSettings
    {
        public static Constants.TradeStatus CurrentExchangeScripSetting = Constants.TradeStatus.Unknown;
    }
}
