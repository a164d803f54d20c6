using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Chart marker for one news item, announcement, exchange message, board meeting or event; the
    /// category in NewsType decides both ToolColor and FullForm.
    /// </summary>
    public partial class NewsSymbol : ITool, ICloneable
    {
        // Generic tool Property
        private Int32 _startindex;
        /// <summary>
        /// Font used to draw the marker text; only the full constructor creates it, so it is null
        /// after the parameterless constructor.
        /// </summary>
        private Font _symbolFont;
        /// <summary>
        /// Price value at which the marker is placed.
        /// </summary>
        private float _val;
        /// <summary>
        /// Recomputes ToolColor from NewsType, so call it after changing NewsType. Categories
        /// without a case, such as ExMessageXml, leave the existing colour untouched.
        /// </summary>
        public void SetNewsSymbolColor()
        {
            try
            {
                switch (_newsType)
                {
                 
                    case Constants.NewsTypes.ExchangeAnnouncement:
                        //---for ExAnnouncement------
                        _toolColor = Constants.ExAnnouncementColor;
                        break;
                    case Constants.NewsTypes.ExMessage:
                        //---for ExMessage------
                        _toolColor = Constants.ExMessageColor;
                        break;
                    case Constants.NewsTypes.News:
                        //---for News------
                        _toolColor = Constants.NewsColor;
                        break;
                    case Constants.NewsTypes.BoardMeeting:
                        //---for _board meetings------
                        _toolColor = Constants.BoardMeetingColor;
                        break;
                    case Constants.NewsTypes.Events:
                        //---for Events------
                        _toolColor = Constants.EventsColor;
                        break;
                }

            }
            catch (Exception e)
            {
                // The exception is only logged; the caller gets no signal and the colour keeps its
                // previous value.
                GeneralEvents.Reference.HandleException(null, "Error in SendNewGeneralAlertMessage" + e.Message + Environment.NewLine + e.StackTrace);
            }
        }
        /// <summary>
        /// Hidden from the PropertyGrid, so the user cannot edit the news fields there.
        /// </summary>
        [Browsable(false)]
        public Int32 Startindex
        {
            get { return _startindex; }
            set { _startindex = value; }
        }

        [Browsable(false)]
        public Font SymbolFont
        {
            get { return _symbolFont; }
            set { _symbolFont = value; }
        }

        [Browsable(false)]
        public float Val
        {
            get { return _val; }
            set { _val = value; }
        }

        private Int32 _startDate;
        [Browsable(false)]
        public Int32 StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        /// <summary>
        /// Kept as text, unlike StartDate which is an integer.
        /// </summary>
        private String _startTime;
        [Browsable(false)]
        public String StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private String _headLine;
        [Browsable(false)]
        public String HeadLine
        {
            get { return _headLine; }
            set { _headLine = value; }
        }

        private Constants.NewsTypes _newsType;
        [Browsable(false)]
        public Constants.NewsTypes NewsType
        {
            get { return _newsType; }
            // Setting this does not update ToolColor or FullForm; call SetNewsSymbolColor and
            // SetFullForm afterwards.
            set { _newsType = value; }
            
            
        }

        private string _exchange;
        [Browsable(false)]
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        private string _scripCode;
        [Browsable(false)]
        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        private string _fullForm;
        [Browsable(false)]
        public string FullForm
        {
            get { return _fullForm; }
            set { _fullForm = value; }
        }

        /// <summary>
        /// Public field, initialised empty per instance; nothing in this class reads or fills it.
        /// </summary>
        public List<ChartNewsAndEvents> LstNews = new List<ChartNewsAndEvents>();
        /// <summary>
        /// Sets the descriptive label from NewsType. Events is labelled with
        /// Strings.Capitalization, not an events string. Unlisted categories leave _fullForm
        /// unchanged, so a stale label survives a category change to one of them.
        /// </summary>
        public void SetFullForm()
        {
            switch (_newsType)
            {
                case Constants.NewsTypes.News:
                    _fullForm = Strings.News;
                    break;
                case Constants.NewsTypes.BoardMeeting:
                    _fullForm = Strings.BoardMeeting;
                    break;
                case Constants.NewsTypes.ExchangeAnnouncement:
                    _fullForm = Strings.ExchangeAnnouncement;
                    break;
                case Constants.NewsTypes.ExMessage:
                    _fullForm = Strings.ExMessage;
                    break;
                case Constants.NewsTypes.ExMessageXml:
                     _fullForm = Strings.ExMessageXml;
                    break;
                case Constants.NewsTypes.Events:
                    _fullForm = Strings.Capitalization;
                    break;
            }
        }

        private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// The display name when the indicator is plotted on the chart. This may vary from
        /// Name as this is a user set property
        /// </summary>
        private string _displayName;
        public string DisplayName { get { return _displayName; } set { _displayName = value; } }

        /// <summary>
        /// The type of the Tool as an enum member of Constants.ToolType
        /// </summary>
        private Constants.ToolType _toolType;
        public Constants.ToolType ToolType { get { return _toolType; } set { _toolType = value; } }

        /// <summary>
        /// To determine the boundary of the currently drawn tool
        /// </summary>
        private long _drawnDate;
        public long DrawnDate { get { return _drawnDate; } set { _drawnDate = value; } }
        private String _drawnInterval;
        public String DrawnInterval
        {
            get { return _drawnInterval; }
            set { _drawnInterval = value; }
        }

        /// <summary>
        /// GraphName is the name of the Panel on which the tool is plotted. This will be used to 
        /// trace back to the current Panel to plot the tool
        /// </summary>
        private string _graphName;
        public string GraphName { get { return _graphName; } set { _graphName = value; } }

        /// <summary>
        /// To determine whether the is designed to be replicated in multiple graphs
        /// </summary>
        private bool _isToolReplicate;
        public bool IsToolReplicate
        {
            get { return _isToolReplicate; }
            set { _isToolReplicate = value; }
        }

        //In case the tool is a repliacte type then how are the other graphs set to vie
        private List<string> _intervalsReplication;
        public List<string> IntervalsReplication
        {
            get { return _intervalsReplication; }
            set { _intervalsReplication = value; }
        }

        //To determine whether this tool is currently visible or not
        private bool _visibility;
        public bool Visibility { get { return _visibility; } set { _visibility = value; } }
        /// <summary>
        /// Represents the color of this tool
        /// </summary>
        private Color _toolColor;
        public Color ToolColor { get { return _toolColor; } set { _toolColor = value; } }

        /// <summary>
        /// The keyboard combination used to display the tool
        /// </summary>
        private string _shortcut;
        public string Shortcut { get { return _shortcut; } set { _shortcut = value; } }

        /// <summary>
        /// The DashStyle of the current tool
        /// </summary>
        private DashStyle _style;
        public DashStyle Style { get { return _style; } set { _style = value; } }

        /// <summary>
        /// Determines how pronounced the drawing of the tool will be
        /// </summary>
        private float _thickness;
        public float Thickness { get { return _thickness; } set { _thickness = value; } }

        /// <summary>
        /// Determines how th ename is alinged on the chart
        /// </summary>
        private string _alignment;
        public string Alignment { get { return _alignment; } set { _alignment = value; } }

        private string _note;
        public string Note { get { return _note; } set { _note = value; } }

        private bool _isEditable;
        public bool IsEditable { get { return _isEditable; } set { _isEditable = value; } }

        private float _open;
        public float Open { get { return _open; } set { _open = value; } }

        private float _high;
        public float High { get { return _high; } set { _high = value; } }

        private float _low;
        public float Low { get { return _low; } set { _low = value; } }

        private float _close;
        public float Close { get { return _close; } set { _close = value; } }

        //specifies hwu the tool will be replicated- all- where drawn or none
        private string _toolReplicationType;
        public string ToolReplicationType { get { return _toolReplicationType; } set { _toolReplicationType = value; } }

        //specifies hwu the tool will be replicated- all- where drawn or none
        private List<string> _specificIntervalsReplication;
        public List<string> SpecificIntervalsReplication { get { return _specificIntervalsReplication; } set { _specificIntervalsReplication = value; } }

        //Determines whether the tool name will be visible or not
        private bool _isDisplayNameVisible;
        public bool IsDisplayNameVisible { get { return _isDisplayNameVisible; } set { _isDisplayNameVisible = value; } }

        private bool _isTrApplytoAlreadyDrawn;
        public bool IsTRApplyToAlreadyDrawn { get { return _isTrApplytoAlreadyDrawn; } set { _isTrApplytoAlreadyDrawn = value; } }
        /// <summary>
        /// Both Renko indexes start at zero, not unset.
        /// </summary>
        private Int32 _renkoStartIndex = 0;
        public Int32 RenkoStartIndex { get { return _renkoStartIndex; } set { _renkoStartIndex = value; } }
        private Int32 _renkoEndIndex = 0;
        public Int32 RenkoEndIndex { get { return _renkoEndIndex; } set { _renkoEndIndex = value; } }

        /// <summary>
        /// The originally drawn graph name.
        /// </summary>
        private string _originallyDrawnGraphName;
        public string OriginallyDrawnGraphName { get { return _originallyDrawnGraphName; } set { _originallyDrawnGraphName = value; } }

        /// <summary>
        /// The first point where the mouse was clicked to begin drawing the tool
        /// </summary>
        private Point _FirstMouseDownPoint;
        public Point FirstMouseDownPoint { get { return _FirstMouseDownPoint; } set { _FirstMouseDownPoint = value; } }

        /// <summary>
        /// The second point where the mouse was clicked to end drawing the tool
        /// </summary>
        private Point _SecondMouseDownPoint;
        public Point SecondMouseDownPoint { get { return _SecondMouseDownPoint; } set { _SecondMouseDownPoint = value; } }

        /// <summary>
        /// The third point where the mouse was clicked to re-point the tool
        /// </summary>
        private Point _ThirdMouseDownPoint;
        public Point ThirdMouseDownPoint { get { return _ThirdMouseDownPoint; } set { _ThirdMouseDownPoint = value; } }

        /// <summary>
        /// Trendline has been redrawn at first point
        /// </summary>
        private bool _isFirstIndexModified;
        public bool IsFirstIndexModified { get { return _isFirstIndexModified; } set { _isFirstIndexModified = value; } }

        /// <summary>
        /// Trendline has been redrawn at second point
        /// </summary>
        private bool _isSecondIndexModified;
        public bool IsSecondIndexModified { get { return _isSecondIndexModified; } set { _isSecondIndexModified = value; } }

        /// <summary>
        /// Trendline has been redrawn at third point
        /// </summary>
        private bool _isThirdIndexModified;
        public bool IsThirdIndexModified { get { return _isThirdIndexModified; } set { _isThirdIndexModified = value; } }

        /// <summary>
        /// This bool is used to update the FirstMouseDownPoint and the SecondMousePoint values.
        /// </summary>
        private bool _isFirstBoundModified;
        public bool IsFirstBoundModified { get { return _isFirstBoundModified; } set { _isFirstBoundModified = value; } }

        /// <summary>
        /// This bool is used to update the FirstMouseDownPoint and the SecondMousePoint values.
        /// </summary>
        private bool _isSecondBoundModified;
        public bool IsSecondBoundModified { get { return _isSecondBoundModified; } set { _isSecondBoundModified = value; } }

        /// <summary>
        /// Returns a copy of the current instance with its own news and interval lists.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            NewsSymbol copy = (NewsSymbol)this.MemberwiseClone();
            if (LstNews != null)
                copy.LstNews = new List<ChartNewsAndEvents>(LstNews);
            if (_intervalsReplication != null)
                copy._intervalsReplication = new List<string>(_intervalsReplication);
            if (_specificIntervalsReplication != null)
                copy._specificIntervalsReplication = new List<string>(_specificIntervalsReplication);
            return copy;
        }

        /// <summary>
        /// Leaves every field at its default: ToolType, colour, font and label are unset, and
        /// SetNewsSymbolColor and SetFullForm must be called after NewsType is set.
        /// </summary>
        public NewsSymbol()
        {
        }

        public NewsSymbol(string exchange, string scripCode, Int32 startIndex, Int32 startDate, string startTime, float val, string headLine, Constants.NewsTypes newsType, string grname)
        {
            // Any exception is logged and swallowed, so a failure leaves a partly filled object;
            // fields assigned before the failing line keep their values and later ones keep their
            // defaults.
            try
            {
                _exchange = exchange;
                _scripCode = scripCode;
                _startindex = startIndex;
                _startDate = startDate;
                _startTime = startTime;
                _val = val;
                _headLine = headLine;
                _newsType = newsType;
                // Marks the tool as a news marker so it is told apart from user-drawn tools.
                _toolType = Constants.ToolType.EXPLICITNEWS;
                // Fallback colour for a category without an entry in the switch below.
                _toolColor = Constants._FontColor;
                _graphName = grname;
                // A new Font is created for every instance and nothing in this class disposes it,
                // so the GDI handle lives until the object is collected or SymbolFont is replaced
                // and disposed by its user.
                _symbolFont = new Font(Constants._FontFamily, Constants._FontSize);
                // Same mapping as SetNewsSymbolColor; keep the two switches in step when a
                // category or colour is added. ExMessageXml has no case here, so such items keep
                // Constants._FontColor set just above.
                switch (_newsType)
                {

                    case Constants.NewsTypes.ExchangeAnnouncement:
                        _toolColor = Constants.ExAnnouncementColor;
                        break;
                    case Constants.NewsTypes.ExMessage:
                        _toolColor = Constants.ExMessageColor;
                        break;
                    case Constants.NewsTypes.News:
                        _toolColor = Constants.NewsColor;
                        break;
                    case Constants.NewsTypes.BoardMeeting:
                        _toolColor = Constants.BoardMeetingColor;
                        break;
                    case Constants.NewsTypes.Events:
                        _toolColor = Constants.EventsColor;
                        break;
                }

                // OriginallyDrawnGraphName is filled only when the marker is created on the
                // news-and-events panel; on any other panel it stays null.
                if (_graphName == Strings.Newsandevents)
                {
                    _originallyDrawnGraphName = _graphName;
                }
                // Must run after _newsType is assigned, since the label is chosen from it.
                SetFullForm();

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.HandleException(null, "Error in SendNewGeneralAlertMessage" + e.Message + Environment.NewLine + e.StackTrace);
            }
        }
    }
}
