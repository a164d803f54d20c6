/*
 * Carries the full description of a drawn chart tool as public fields: anchors, prices, dates,
 * styling, replication, drag lines, zones and up to three extra points. The constructor fixes the
 * transaction code to 10821. ToString writes 28 of these values, Exchange through IsAlertSet, each
 * followed by a pipe. The index, price, drag-line, zone and three-point fields stay on the object
 * but are not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATToolData : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public Constants.ToolType ToolType;
        public string Interval;

        /// <summary>
        /// A long, which ToString writes as plain digits.
        /// </summary>
        public long DrawnDate;
        public string DisplayName;
        public string GraphName;
        public string Name;
        public float Value;
        /// <summary>
        /// Anchor dates and times are held as strings, so their format is whatever the caller
        /// supplied.
        /// </summary>
        public string startDate;
        public string endDate;
        public string startTime;
        public string endTime;
        /// <summary>
        /// The start and end indices and prices are not written by ToString, although the date and
        /// time strings are.
        /// </summary>
        public int startIndex;
        public int endIndex;
        public float startPrice;
        public float endPrice;
        public List<float> RetacementFibSeries;

        public bool ShowPercent;
        public bool ShowPrice;
        public bool Snap2Price;
        public bool IsNewLine;
        public bool LeftExtension;
        public bool RightExtension;
        public string DrawnInterval;
        public bool IsToolReplicate;
        public bool Visibility;
        public bool IsEditable;
        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool IsDisplayNameVisible;
        public System.Drawing.Drawing2D.DashStyle Style;
        public float Thickness;
        public bool IsAlertSet;
        public string EntryType;
        /// <summary>
        /// Retrace, size and right-extension-limit values are held only on the object; ToString
        /// omits them.
        /// </summary>
        public float RetracePrice;
        public int RetraceIndex;
        public string retDate;
        public string retTime;
        public float Height;
        public float Width;

        public string RightExtnLimitDate;
        public string RightExtnLimitTime;
        public bool IsRightExtnLimitSet;
        /// <summary>
        /// Drag-line start and end points are kept as price, date, time and index, and none of them
        /// appear in ToString.
        /// </summary>
        public float DragLineEndPrice;
        public float DragLineStartPrice;
        public string DragLineEndTime;
        public string DragLineStartTime;
        public string DragLineEndDate;
        public string DragLineStartDate;
        public int DragLineStartIndex;
        public int DragLineEndIndex;
        public bool WithBorder;
        public float ZoneOpacity;

        public string DataType;
        /// <summary>
        /// First, second and third index, price, date and time describe up to three anchor points.
        /// Like DataType and SubGraphName, they are not written by ToString.
        /// </summary>
        public int Firstindex;
        public int Secondindex;
        public int Thirdindex;
        public float FirstPrice;
        public float SecondPrice;
        public float ThirdPrice;
        public string SubGraphName;
        public string FirstDate;
        public string SecondDate;
        public string ThirdDate;
        public string FirstTime;
        public string SecondTime;
        public string ThirdTime;

        /// <summary>
        /// Starts as an empty list, unlike the other list fields, which stay null until assigned.
        /// ToString does not write it.
        /// </summary>
        public List<float> PitchForkSeries = new List<float>();

        #endregion Fields

        #region Constructor

        public UATToolData()
            : base()
        {
            this.TranCode = 10821;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // The order of this chain sets the output positions, from Exchange at position 0 to
            // IsAlertSet at position 27. Inserting a value mid-chain would shift every later
            // position for a reader that splits on pipes. Null strings write nothing but keep
            // their pipe, and Value and Thickness use current-culture formatting.
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ToolType).Append("|").Append(Interval)
                .Append("|").Append(DrawnDate).Append("|").Append(DisplayName).Append("|").Append(Name).Append("|").Append(Value).Append("|")
                .Append(startDate).Append("|").Append(endDate).Append("|").Append(startTime).Append("|").Append(endTime).Append("|")
                .Append(RetacementFibSeries).Append("|").Append(ShowPercent).Append("|").Append(ShowPrice).Append("|").Append(Snap2Price).Append("|")
                .Append(LeftExtension).Append("|").Append(RightExtension).Append("|").Append(DrawnInterval).Append("|")
                .Append(IsToolReplicate).Append("|").Append(SpecificIntervalsReplication).Append("|").Append(Visibility).Append("|").Append(IsEditable)
                .Append("|").Append(ToolReplicationType).Append("|").Append(IsDisplayNameVisible).Append("|").Append(Style)
                .Append("|").Append(Thickness).Append("|").Append(IsAlertSet).Append("|");
            return SB.ToString();
        }


        #endregion Constructor
    }

}
