/*
 * Carries one news or event item for a chart: its headline, description, news type, exchange,
 * scrip code and name, date and time values, a float value, and drawing data such as a font, a
 * color and a bounding rectangle. Every property is a direct read-write wrapper over its field or
 * an auto-property, with no validation or conversion. The class is marked Serializable, and all
 * properties except ToolColor are hidden from property browsers by Browsable(false).
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ChartNewsAndEvents
    {   
        /// <summary>
        /// Held as free text; nothing in this class parses it or ties it to StartDate and
        /// StartTime.
        /// </summary>
        private string chartStrNewsDateTime = null;

        [Browsable(false)]
        public string ChartStrNewsDateTime
        {
          get { return chartStrNewsDateTime; }
          set { chartStrNewsDateTime = value; }
        }

        /// <summary>
        /// StartDate is an int while StartTime is a string, and the class defines no format for
        /// either.
        /// </summary>
        private int startDate = 0;
        [Browsable(false)]
        public int StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        private string startTime = null;
        [Browsable(false)]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private string headLine = null;
        [Browsable(false)]
        public string HeadLine
        {
            get { return headLine; }
            set { headLine = value; }
        }
       
        private string description = null;
        [Browsable(false)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Holds the enum's zero value until a caller sets it.
        /// </summary>
        private Constants.NewsTypes newsType;
        [Browsable(false)]
        public Constants.NewsTypes NewsType
        {
            get { return newsType; }
            set { newsType = value; }
        }
        private string exchange;
        [Browsable(false)]
        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        private string scripCode;
        [Browsable(false)]
        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        private string scripName;
        [Browsable(false)]
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        private bool isLast = false;
        [Browsable(false)]
        public bool IsLast
        {
            get { return isLast; }
            set { isLast = value; }
        }

        private long version = 0;
        [Browsable(false)]
        public long Version
        {
            get { return version; }
            set { version = value; }
        }

        private int startindex = 0;
        [Browsable(false)]
        public int Startindex
        {
            get { return startindex; }
            set { startindex = value; }
        }
         
        [Browsable(false)]
        public System.Drawing.Font SymbolFont { get; set;}

        private float val;
        [Browsable(false)]
        public float Val
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Starts as an empty rectangle with zero position and size. Rectangle is a struct, so the
        /// getter returns a copy, and changing fields on that copy does not alter the stored bound;
        /// assign a whole new rectangle through the setter instead.
        /// </summary>
        private System.Drawing.Rectangle newsBound = new Rectangle();
        [Browsable(false)]
        public Rectangle NewsBound
        {
            get { return newsBound; }
            set { newsBound = value; }
        }
        
        /// <summary>
        /// The only property without Browsable(false), so it is the one a property browser would
        /// show.
        /// </summary>
        public System.Drawing.Color ToolColor { get; set; }
        /// <summary>
        /// Leaves every field at its declared initializer.
        /// </summary>
        public ChartNewsAndEvents()
        {
        }

        public ChartNewsAndEvents(Int64 Version, string Exchange, Constants.NewsTypes NewsType, string ScripName, string NewsDateTime, string Heading)
        {
            try
            {
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, "Exception in ChartNewsAndEvents Constructor: " + ex.ToString());
            }
        }
    }
}
