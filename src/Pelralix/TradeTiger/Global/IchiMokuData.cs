/*
 * Plain data holder for one plotted point, carrying an index, a PointF position and a sign flag,
 * all settable without checks.
 */
using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    public class IchiMokuData
    {
        private int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public IchiMokuData() { }

        private PointF _point;

        public PointF point
        {
            get { return _point; }
            set { _point = value; }
        }

        private bool _isPositive;

        public bool IsPositive
        {
            get { return _isPositive; }
            set { _isPositive = value; }
        }
    }
}
