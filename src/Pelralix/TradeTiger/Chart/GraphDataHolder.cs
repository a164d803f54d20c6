using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Class which helps to store all informations about context
    /// </summary>
    public partial class GraphDataHolder
    {
        /// <summary>
        /// Collection of the studies which are to be presented.
        /// </summary>
        private Dictionary<string, IStudy> studyCollection = null;
        /// <summary>
        /// Y top value of the context.
        /// </summary>
        private double yTopValue;
        /// <summary>
        /// Y bottom value of the context.
        /// </summary>
        private double yBottomValue;

        /// <summary>
        /// Smallest span (end minus start) at which ZoomIn stops narrowing the window; the
        /// constructor resets it to 4 for tick data and 10 otherwise.
        /// </summary>
        public int MinNoofTickWhileZoom = 4;

        /// <summary>
        /// Parent informations
        /// </summary>
        GraphContainer parentContainer = null;

        /// <summary>
        /// Current interval selected
        /// </summary>
        private float tickVal = 0;

        /// <summary>
        /// Starting record number of the data for the context to be presented.
        /// </summary>
        private int startRecord = 0;
        /// <summary>
        /// End record number of the data for the context to be presented.
        /// </summary>
        private int endRecord = 0;

        /// <summary>
        /// While set, writes to StartRecord do not push the graph state onto the parent's stack.
        /// </summary>
        public bool isFromTemplate;

        /// <summary>
        /// Number of records shown after the last zoom, end and start inclusive; -1 means no zoom
        /// has happened yet.
        /// </summary>
        public int No_Tick_OnScreen_Zoom = -1;

        /// <summary>
        /// No of Tik to be visibile while zoom in or out
        /// </summary>
        private int noOfTickToBeMoved = 3;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent container</param>
        public GraphDataHolder(GraphContainer parent)
        {
            this.parentContainer = parent;

            // Tick charts may zoom down to fewer records than interval charts before ZoomIn
            // refuses.
            MinNoofTickWhileZoom = parent.GraphDataTypeMedium == Constants.GraphDataType.TICK ? 4 : 10;

            //Initialize top and bottom value of the y axis of the context
            yTopValue = GlobalChartSettings.chartSettingValues.Y_TopValue;
            yBottomValue = GlobalChartSettings.chartSettingValues.Y_BottomValue;
            // Goes through the private setter, so the collection is never null after construction.
            this.StudyCollection = new Dictionary<string,IStudy>();

        }

        /// <summary>
        /// Collection of the studies to be presented in the context
        /// </summary>
        public Dictionary<string, IStudy> StudyCollection
        {
            get { return studyCollection; }
            private set { studyCollection = value; }
            
        }

        /// <summary>
        /// Bottom Y value of the context
        /// </summary>
        public double BottomValue
        {
            get { return yBottomValue; ; }
            set { yBottomValue = value; }
        }

        /// <summary>
        /// Top Y value of the context
        /// </summary>
        public double TopValue
        {
            get { return yTopValue;  }
            set { yTopValue = value; }
        }


        /// <summary>
        /// End record of the data to be presented in the context.
        /// </summary>
        public int EndRecord
        {
            get { return endRecord; }
            set 
            { 
                // Unlike StartRecord, setting the end pushes nothing onto the parent's stack.
                endRecord = value;
                   
            }
        }


        /// <summary>
        /// Gets or sets the current interval.
        /// </summary>
        public float TickInterval
        {
            get { return tickVal; }
            set { tickVal = value; }
        }
        /// <summary>
        /// No of Tick Visible in Future
        /// </summary>
        public int FutureTick
        {
            get { return futureTick; }
            set { futureTick = value; }
        }
        int futureTick = 0;
        int reservedTickSpace = 0;
        /// <summary>
        /// Reserved space for future tick
        /// </summary>
        public int ReservedTickSpace
        {
            get { return reservedTickSpace; }
            set { reservedTickSpace = value; }
        }

        /// <summary>
        /// No of Tik to be visibile while zoom in or out
        /// </summary>
        public int NoOfTickToBeMoved
        {
            get { return noOfTickToBeMoved; }
            set { noOfTickToBeMoved = value; }
        }


    }



}
