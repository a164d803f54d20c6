/*
 * Holds one point of a free-hand chart shape, either as an anchor with data index, price, date,
 * time and screen position, or as a bare offset.
 */
using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class FreeHandPoints
    {
        public int Index { get; set; }
        public float Price { get; set; }
        public string FHPStartDate { get; set; }
        public string FHPStartTime { get; set; }
        public float XDiff { get; set; }
        public float YDiff { get; set; }       
        public float X { get; set; }
        public float Y { get; set; }

       
        public FreeHandPoints(int fHPStartindex,float fHPStartPrice,string fHPStartDate,string fHPStartTime,PointF po)
        {
            this.Index = fHPStartindex;
            this.Price = fHPStartPrice;
            this.FHPStartDate = fHPStartDate;
            this.FHPStartTime = fHPStartTime;
            // An anchor starts with zero offset.
            this.XDiff = 0;
            this.YDiff = 0;
            this.X = po.X;
            this.Y = po.Y;
        }

        /// <summary>
        /// Index, Price, X and Y stay zero and the date and time strings null, so only the offsets
        /// carry data.
        /// </summary>
        public FreeHandPoints(float xDiff,float yDiff)
        {
            this.XDiff = xDiff;
            this.YDiff = yDiff;
        }

    }
}
