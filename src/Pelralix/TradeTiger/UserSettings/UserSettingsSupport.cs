using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace Pelralix.TradeTiger.UserSettings
{
    // Classes the settings screen reads under these names.

    /// <summary>
    /// The user settings' name for the program's string table: SharedMethods.GetMessage(offset) is
    /// StringTable.Get(offset).
    /// </summary>
    internal static class SharedMethods
    {
        internal static string GetMessage(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }

    /// <summary>
    /// The tick colours the screen last applied (market watch and dynamic report).
    /// </summary>
    internal static class UICommon
    {
        internal static System.Drawing.Color UpColor;
        internal static System.Drawing.Color DownColor;
        internal static System.Drawing.Color DynamicUpColor;
        internal static System.Drawing.Color DynamicDownColor;
    }

    /// <summary>
    /// The e-mail and SMS alert rights. Nothing holds the user's rights to them, so they are not
    /// granted.
    /// </summary>
    internal static class ApplicationRights
    {
        internal static bool IsEmailAlertAllow() { return false; }
        internal static bool IsSMSAlertAllow() { return false; }
    }

    /// <summary>
    /// The e-mail and SMS/e-mail alert modules. No module of the user's list (UserInfo.DicModule)
    /// stands for them, so they are not granted.
    /// </summary>
    internal static class FeatureModulesInfo
    {
        internal static bool IsEmailModule() { return false; }
        internal static bool IsAlertSMSEmailModule() { return false; }
    }

    /// <summary>
    /// The news-and-events defaults: named colours and the font.
    /// </summary>
    internal static class XMLUtility
    {
        internal static System.Drawing.Color GetYellow() { return System.Drawing.Color.Yellow; }
        internal static System.Drawing.Color GetRed() { return System.Drawing.Color.Red; }
        internal static System.Drawing.Color GetGreen() { return System.Drawing.Color.Green; }
        internal static System.Drawing.Font LoadFont(string familyName, float emSize, System.Drawing.FontStyle style) { return Utility.GetFont(familyName, emSize, style); }
    }

    /// <summary>
    /// Keeps a number box within its range: a digit key goes through only when the text with the
    /// digit typed at the caret is a number from min to max; editing and moving keys always go
    /// through; any other key is stopped.
    /// </summary>
    internal static class BindingHelper
    {
        internal static void CheckNumeric(string text, int caretIndex, KeyEventArgs e, int min, int max)
        {
            int digit = -1;
            if (e.Key >= Key.D0 && e.Key <= Key.D9 && Keyboard.Modifiers == ModifierKeys.None)
            {
                digit = e.Key - Key.D0;
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                digit = e.Key - Key.NumPad0;
            }
            if (digit < 0)
            {
                switch (e.Key)
                {
                    case Key.Back:
                    case Key.Delete:
                    case Key.Left:
                    case Key.Right:
                    case Key.Home:
                    case Key.End:
                    case Key.Tab:
                        return;
                }
                e.Handled = true;
                return;
            }
            int value;
            string newText = text.Insert(System.Math.Min(caretIndex, text.Length), digit.ToString());
            if (!int.TryParse(newText, out value) || value < min || value > max)
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// The default lists the screen's reset buttons load: the program's own defaults
    /// (UserSettings).
    /// </summary>
    internal class CommonControllerFile
    {
        internal static readonly CommonControllerFile Instance = new CommonControllerFile();

        internal BindingList<MktWatchColumn> GetMkWatchColCollection() { return Global.UserSettings.Reference.DefaultMktColumnVisibility(); }

        /// <summary>
        /// The layout tab's column list: the market watch's default columns.
        /// </summary>
        internal BindingList<MktWatchColumn> GetLayoutColumnCollection() { return Global.UserSettings.Reference.DefaultMktColumnVisibility(); }

        internal List<ControlColor> GetControlsColorCollection() { return Global.UserSettings.Reference.GetControlColorCollection(); }

        internal List<ShortCuts> GetShortCutsCollection() { return Global.UserSettings.Reference.GetDefaultShortCuts(); }

        /// <summary>
        /// The dynamic report's default items: the list the program's dynamic report defaults
        /// start from (empty).
        /// </summary>
        internal static BindingList<DynamicReport> GetDynamicItems() { return new BindingList<DynamicReport>(); }
    }

    /// <summary>
    /// The default-layout notice (its texts hold their own names, as Global.Constants' messages
    /// do) and the file check.
    /// </summary>
    internal static class Utils
    {
        internal static string FILE_BACKUP = "FILE_BACKUP";
        internal static string STR_TITLE_BACKUP = "STR_TITLE_BACKUP";
        internal static bool FileExists(string path) { return System.IO.File.Exists(path); }
    }
}
