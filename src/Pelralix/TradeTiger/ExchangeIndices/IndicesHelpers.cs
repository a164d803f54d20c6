using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    /// <summary>
    /// Colours of the index tiles: a fall, and an unchanged price (an open market).
    /// </summary>
    internal static class PriceInfo
    {
        internal static readonly Brush DownMove = Brushes.Red, UnChange = Brushes.Yellow;
    }

    /// <summary>
    /// The currency tiles' decrease and locked brushes, and the segments whose indices the program
    /// subscribes.
    /// </summary>
    internal static class IndicesHelper
    {
        internal static readonly Brush decreaseBrush = Brushes.Red, lockBrush = Brushes.Gray;

        internal static List<string> GetLiveIndices()
        {
            return new List<string> { Constants.IndexIdentifierNC, Constants.IndexIdentifierBC, Constants.IndexIdentifierNF, Constants.IndexIdentifierMX, Constants.IndexIdentifierBF, Constants.IndexIdentifierRN, Constants.IndexIdentifierRM };
        }
    }

    /// <summary>
    /// Shows a control in the user's current language.
    /// </summary>
    internal static class LangTranslator
    {
        internal static void LanguageChanged(FrameworkElement element)
        {
            element.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag);
        }
    }

    /// <summary>
    /// Texts the index tiles log and send: where an exception arose, and the system's name.
    /// </summary>
    internal static class Utilities
    {
        internal static string GetMethodName(Exception ex)
        {
            return ex.TargetSite == null ? ex.Message : ex.TargetSite.Name + ": " + ex.Message;
        }

        internal static string ReturnUserControlName(Exception ex)
        {
            return ex.TargetSite == null || ex.TargetSite.DeclaringType == null ? string.Empty : " (" + ex.TargetSite.DeclaringType.Name + ")";
        }

        internal static string GetCurrentOSString()
        {
            return Environment.OSVersion.ToString();
        }
    }
}
