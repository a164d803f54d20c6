/*
 * Lists feature names and decides whether the current user may use one. HasRights grants access
 * when there is no session and checks UserInfo.DicModule for four named features. Every other name
 * is granted, as is any feature whose lookup throws, after the exception is reported.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class Troubleshoot
    {
        /// <summary>
        /// HasRights matches names exactly and case-sensitively, and only four of these entries
        /// have a case there.
        /// </summary>
        public static List<string> FeatureList = new List<string>()
        {
            "Ampere",
            "Backup",
            "Connection",
            "DepthView",
            "Document Library",
            "Easy Bot",
            "Feedback",
            "Google Authenticator",
            "StockView",
            "XLTOptions",
            "Config",
            "Import Export Data",
            "Ignite",
            "Inbox",
            "Lotus Chart",
            "Market Summary",
            "Mini Terminal",
            "Momentum Buzz",
            "MOSLFeatures",
            "Option Chain",
            "Popup ToolBar",
            "Report Viewer",
            "Rupeezy",
            "SmartTrader",
            "SmartWatch",
            "StratZy_Tool",
            "Stock Alert",
            "Stock View",
            "AmiBroker Bridge",
            "Support System",
            "Synthetic Futures",
            "User Data PreLoad",
            "User Login Session",
            "VirtualCashier",
            "WatchList",
            "Trading Module"
        };

        public static bool HasRights(string moduleName)
        {
            // A SessionID of zero or below counts as no session, so every feature is allowed.
            if (Constants.SessionID <= 0) return true;

            try
            {
                switch (moduleName)
                {
                    // Either Ignite or XLT is enough, and only the key's presence counts, not its
                    // bool value.
                    case "Connection":
                        return UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite) || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLT);
                    case "XLTOptions":
                        return UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLTOptions);
                    case "StockView":
                        return UserInfo.DicModule.ContainsKey(Constants.eAccessModule.StockView);
                    case "AmiBroker Bridge":
                        return UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AmiBrokerBridge);
                }
            }
            catch(Exception ex)
            {
                // For example, a null DicModule throws here; the exception is reported and control
                // falls through to the grant below.
                GeneralExceptions.SendExceptionMsg(GeneralEvents.Reference, null, $"{ex.Message}{ex.StackTrace}");
            }

            // Reached for every name without a case and after any exception.
            return true;
        }
    }
}
