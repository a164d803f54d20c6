using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// A DOCF view as a saved layout keeps it (MainWindow.SaveLayout1_Click writes one per view beside the layout):
    /// its settings file, title, source, the unique id of its tool window and its settings.
    /// </summary>
    [Serializable]
    public class DOCFLayoutInfo
    {
        /// <summary>The settings file the view was opened from.</summary>
        public string FileName { get; set; }

        /// <summary>The view's title.</summary>
        public string Title { get; set; }

        /// <summary>The name of the source of the view's settings.</summary>
        public string SourceName { get; set; }

        /// <summary>The unique id of the view's tool window (the name of the saved file).</summary>
        public string UniqueId { get; set; }

        /// <summary>The view's settings and result filters.</summary>
        public DOCFData DOCFDataObj { get; set; }

        /// <summary>An empty record, for reading one back.</summary>
        public DOCFLayoutInfo()
        {
        }

        /// <summary>The record of one view.</summary>
        public DOCFLayoutInfo(string fileName, string title, string sourceName, string uniqueId, DOCFData docfDataObj)
        {
            FileName = fileName;
            Title = title;
            SourceName = sourceName;
            UniqueId = uniqueId;
            DOCFDataObj = docfDataObj;
        }
    }
}
