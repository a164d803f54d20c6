using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class TradingServerExchanges
    {
        /// <summary>
        /// The segment codes that trade replies carry in their header's ExCode field, one a link, and
        /// the reader of that field.
        /// </summary>
        private static class ExCode
        {
            public const string NCT = "NCT";
            public const string BCT = "BCT";
            public const string NFT = "NFT";
            public const string BFT = "BFT";
            public const string MXT = "MXT";
            public const string NXT = "NXT";
            public const string MFT = "MFT";
            public const string NCCURRT = "NCCURRT";
            public const string MXCURRT = "MXCURRT";

            /// <summary>
            /// The reply's segment code, upper-cased; null when the header names none.
            /// </summary>
            public static string GetEXCODE(OrderReportHeader header)
            {
                return header == null || string.IsNullOrEmpty(header.ExCode) ? null : header.ExCode.Trim().ToUpper();
            }
        }

        /// <summary>
        /// The start-up and share file paths of the general trade link, under the program's folder;
        /// the link takes them as its code and its name.
        /// </summary>
        private static class TradeTigerPath
        {
            public static string GenTStartUpPath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\GenTStartUp"; }
            }

            public static string GenTShareFilePath
            {
                get { return FoldersPath.Reference.ApplicationPath + "\\GenTShareFile"; }
            }
        }
    }
}
