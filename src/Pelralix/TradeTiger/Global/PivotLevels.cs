/*
 * Process-wide table of pivot inputs. DicPivotValues is a static dictionary shared by all callers
 * that maps a string key to its open, high, low, close and DATR values.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class PivotLevels
    {
        public static Dictionary<string, PivotData> DicPivotValues = new Dictionary<string,PivotData>();
    }
    public class PivotData
    {
        private float _open;

        public float Open
        {
            get { return _open; }
            set { _open = value; }
        }

        private float _high;

        public float High
        {
            get { return _high; }
            set { _high = value; }
        }

        private float _low;

        public float Low
        {
            get { return _low; }
            set { _low = value; }
        }

        private float _close;

        public float Close
        {
            get { return _close; }
            set { _close = value; }
        }

        private float _datr;

        public float DATR
        {
            get { return _datr; }
            set { _datr = value; }
        }

        public  PivotData() { }

        /// <summary>
        /// Copies all five values, so the new instance can be changed without affecting the source.
        /// </summary>
        public PivotData(PivotData pivotData)
        {
            _close = pivotData.Close;
            _datr = pivotData.DATR;
            _high = pivotData.High;
            _low = pivotData.Low;
            _open = pivotData.Open;
        }
    }
}
