namespace Pelralix.TradeTiger.Chart
{
    public partial class WinFormChartConstant
    {
        /// <summary>
        /// The texts the chart's study dialogs show and the sender texts their menu items pass.
        /// </summary>
        public static class DisplayText
        {
            /// <summary>Title of the study dialog opened to add a study.</summary>
            public static string AddIndicatorFormTitle = "Add Indicator";
            /// <summary>Title of the study dialog.</summary>
            public static string IndicatorFormTitle = "Indicator";
            /// <summary>Title of the study dialog opened to modify a study.</summary>
            public static string ModifyIndicatorFormTitle = "Modify Indicator";
            /// <summary>Title of the study dialog opened to remove a study.</summary>
            public static string DeleteIndicatorFormTitle = "Delete Indicator";
            /// <summary>The message when the chart has no study to remove.</summary>
            public static string NoStudiesToRemoveTitle = "No studies to remove";
            /// <summary>Where an action asked from the chart's context menu is logged from (as the data listing logs it).</summary>
            public static string RightClick = "Right-Click";
            /// <summary>Sender text of the chart's own add-study item.</summary>
            public static string ChartAdd = "Add";
            /// <summary>Sender text of the chart's own remove-study item.</summary>
            public static string ChartRemove = "Remove";
            /// <summary>Sender text of the full chart's modify-study item.</summary>
            public static string FullChartSenderForFormInvoke = "Modify";
        }
    }
}
