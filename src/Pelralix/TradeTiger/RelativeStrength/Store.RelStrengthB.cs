using System.Collections.Generic;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class CStore
    {
        /// <summary>
        /// Code of the index chosen in the first picker (the one the view compares against).
        /// </summary>
        public static string SelectedIndex { get; set; }

        /// <summary>
        /// Code of the index or scrip chosen in the second picker.
        /// </summary>
        public static string SelectedSymbol { get; set; }

        /// <summary>
        /// Time frame of the loaded view, as set by SetTimeFrame.
        /// </summary>
        public static string SelectedTimeFrame { get; private set; }

        /// <summary>
        /// How the current view was loaded (1 restores the stored pickers, 2 the all-period view).
        /// </summary>
        public static int LoadType { get; set; }

        /// <summary>
        /// The load type of the view before the current one.
        /// </summary>
        public static int PreviousLoadType { get; set; }

        /// <summary>
        /// Stores the time frame of the view being loaded.
        /// </summary>
        public static void SetTimeFrame(string timeFrame)
        {
            SelectedTimeFrame = timeFrame;
        }

        /// <summary>
        /// Code of the symbol the index is compared with: the second picker's code.
        /// </summary>
        public string ComparisonSymbol
        {
            get { return SelectedSymbol; }
        }
    }

    public partial class PreviousState
    {
        /// <summary>
        /// No earlier state.
        /// </summary>
        public static readonly PreviousState Null = new PreviousState();

        /// <summary>
        /// The view was restored by Back.
        /// </summary>
        public static readonly PreviousState Back = new PreviousState();

        /// <summary>
        /// The view showed all indices.
        /// </summary>
        public static readonly PreviousState AllIndex = new PreviousState();
    }
}
