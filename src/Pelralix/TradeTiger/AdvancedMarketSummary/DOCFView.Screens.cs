namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView
    {
        /// <summary>
        /// The number that names the next DOCF setting view ("DOCFSettingView-" + counter).
        /// </summary>
        public static int counter;

        /// <summary>Raised with a feed request of the view (exchange, request, tool window name).</summary>
        public event OnRequestHandler OnRequestEvent;

        /// <summary>Raised when the view's settings are edited and saved as a new file.</summary>
        public event OnSettingsEditedAndSavedAsNewFileHandler OnSettingsEditedAndSavedAsNewFileEvent;

        /// <summary>Raised when the view's settings are saved.</summary>
        public event OnSaveHandler OnSaveEvent;

        /// <summary>Raised when a scrip of the view is double-clicked.</summary>
        public event OnDOCFMouseDoubleClickHanlder OnDOCFMouseDoubleClickEvent;

        /// <summary>Raised on a mouse-up over a scrip of the view.</summary>
        public event OnDOCFMouseUpHanlder OnDOCFMouseUpEvent;

        /// <summary>Raised when scrips of the view are added (to a market watch).</summary>
        public event OnAddScripDOCFHandler OnAddScripDOCFEvent;

        /// <summary>Raised when the view adds scrips of an exchange.</summary>
        public event OnDOCFAddScripHandler OnDOCFAddScripEvent;

        /// <summary>Raised when the view opens the option chain of a scrip.</summary>
        public event OnOptionChainHandler OnOptionChainEvent;

        /// <summary>Raised to ask whether a scrip of the view is subscribed.</summary>
        public event OnDOCFUpdateHandler OnDOCFUpdateEvent;

        /// <summary>Raised with the scrips whose market price the view needs.</summary>
        public event MarketPriceRequesthandler MarketPriceRequestEvent;
    }
}
