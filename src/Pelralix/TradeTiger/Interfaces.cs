/*
 * Declares contracts for index breadth figures, scrip volume and open-interest data, index quote
 * and status fields, and a web browser hosted in WPF.
 */
namespace Pelralix.TradeTiger
{
    using Global;
    using System.Windows.Forms.Integration;

    public interface IIndexDetails
    {
        /// <summary>
        /// Advance, Decline and Same are strings rather than counts, so callers must parse them
        /// before doing arithmetic.
        /// </summary>
        string Advance { get; set; }

        string Decline { get; set; }

        string Same { get; set; }
    }
    public interface IScripDetails
    {
        long Volume { get; set; }

        float OiPercentage { get; set; }
    }

    public partial interface IIndices
    {
        #region Properties

        string ExchShortName { get; set; }

        string ScripCode { get; set; }

        string IndexName { get; set; }

        string Expiry { get; set; }

        float IndexValue { get; set; }

        bool IsIndexScrip { get; set; }

        string ChangeInd { get; set; }

        float CloseValue { get; set; }

        float OpenValue { get; set; }

        float HighValue { get; set; }

        float LowValue { get; set; }

        string MarketStatus { get; set; }

        #endregion
    }
    public interface WebBrowserHelper
    {
        #region Properties
        /// <summary>
        /// WindowsFormsHost is the WPF element that embeds a Windows Forms control in a WPF visual
        /// tree.
        /// </summary>
        WindowsFormsHost Host { get; set; }
        #endregion

        #region Methods
        void Navigate(BrowserOptions bwOption);
        string GetUrl();        
        string GetAuthUrl();
        string GetName();
        void Enable(bool isEnabled);
        /// <summary>
        /// Dispose is declared directly rather than through IDisposable, so a using statement will
        /// not call it.
        /// </summary>
        void Dispose();
        #endregion
    }
}
