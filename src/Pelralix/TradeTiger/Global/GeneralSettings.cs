/*
 * Holds general application preferences as public fields on one GeneralSettings instance.
 * Reference and Instance both return that same object. SoundBeepType describes one beep option
 * with a checked state and a selected beep type. It raises change notifications through its
 * Notifier base so that bound views update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Global
{
    [System.Serializable]
    public class GeneralSettings
    {
        public GeneralSettings()
        {

        }
        private static GeneralSettings generalRef = new GeneralSettings();
        public static GeneralSettings Reference
        {
            get
            {
                return generalRef;
            }
        }
        public static GeneralSettings Instance { get { return generalRef; } }

        #region Member Variables
        public string DefaultLay = string.Empty;
        public bool IsDefaultLay = false;
        /// <summary>
        /// Some fields are nullable, so null can be told apart from a stored value. This one starts
        /// at 1, while the item-count fields below start null.
        /// </summary>
        public int? ShowWhatsNew = 1;
        public ObservableCollection<SoundBeepType> lstSoundBeeptype= new ObservableCollection<SoundBeepType>();
        public bool BeepOnTrade = false;
        public bool IndicesOnTop = false;
        public string SoundTitle = string.Empty;
        public bool HideRibbon = false;
        public int InactiveMinites=0;
        public bool IsInactiveMinitesDef = false;
        /// <summary>
        /// No initializer, so it starts at 0.
        /// </summary>
        public decimal optionChainRange;
        public bool GridHorzLines = false;
        public bool? IsNewOptionChainLayout = true;
        public bool ShowTaskBar = false;        
        public int? TickQryItm2Disp = null;
        public int? ActnWtchItm2Dip = null;
        public int? DOCFItm2Dip= null;
        public bool SoundOnTrade = false;
        public bool BeepEnable = false;
        public bool ShowChart = false;
        public bool ShowBest5Bid = false;
        public bool ShowDisclaimer = false;
        public bool? isRptActive = true;
        /// <summary>
        /// A new instance starts with an empty dictionary and empty collections rather than null.
        /// </summary>
        public Dictionary<string, bool> dicDisclaimer=new Dictionary<string, bool>();
        public bool ShowMenuInMW = false;
        public int HeatMapUpdationInterval = 0;
        public bool IsHeatMapSpecific = false;
        /// <summary>
        /// A short holds at most 32767 seconds.
        /// </summary>
        public short OptimisedConfirmationInSecs;
        public bool IsOptimisedConfirmation;
        public bool IsMsgScrollToEnd = false;
        public bool IsTradeConfirmWindowActive = false;
        public bool ShowIndicatorInMW = false;
        public List<string> selectedCheckBox_General = new List<string>();
        public bool ShowSeparateReportsWnd;
        public bool IsShowDerExpiryType;
        public string Version;
        public bool DoNotShowMsgOrderConfirmation;
        public bool IsPrintOnBottomMsgBoard;
        /// <summary>
        /// Nullable companion to the flag above. It is null on a new instance.
        /// </summary>
        public bool? IsPrintOnBottomMsgBoardExistInFile;

        #endregion
    }

    [System.Serializable]
    public partial class SoundBeepType : Notifier
    {
        private bool ischecked;
        /// <summary>
        /// Starts as "None", so a new entry shows a beep type before one is chosen.
        /// </summary>
        private string selectedBeepType= "None";

        public bool IsChecked
        {
            get { return ischecked; }
            // The field is passed by reference, so the helper assigns it, not this setter.
            set { this.NotifyPropertyChanged("IsChecked", ref ischecked, value); }
        }

        /// <summary>
        /// An auto-property, so changing BeepName raises no change notification.
        /// </summary>
        public string BeepName
        {
            get;
            set;
        }

        public string SelectedBeepType
        {
            get { return selectedBeepType; }
            set { this.NotifyPropertyChanged("SelectedBeepType", ref selectedBeepType, value); }
        }
    }
}
