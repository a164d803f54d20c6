/*
 * Holds a point and a size, which the constructor sets and callers read or replace through
 * PrevPoint and PrevSize.
 */
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    public class CGraphResize
    {
        private Point oPoint;

        private Size oSize;

        public CGraphResize(Point oPoint, Size oSize)
        {
            this.oPoint = oPoint;
            this.oSize = oSize;
        }

        /// <summary>
        /// Returns the size given to the constructor unless a caller has set a new one since.
        /// </summary>
        public Size PrevSize
        {
            get
            {
                return oSize;
            }
            set
            {
                oSize = value;
            }
        }

        /// <summary>
        /// This is for the Previous point.
        /// </summary>
        public Point PrevPoint
        {
            get
            {
                return oPoint;
            }
            set
            {
                oPoint = value;
            }
        }
    }
}
