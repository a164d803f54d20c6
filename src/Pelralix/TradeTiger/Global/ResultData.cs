/*
 * Serializable result record with two constructors. One sets index, key, result, sign flag and
 * CCClose, defaulting to false and 0. The other sets index, key, time, result and Tempdata,
 * defaulting to false. Any property a constructor skips keeps its type default.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ResultData
    {
        public ResultData()
        { }
        public ResultData(int index, string key, float result, bool ispositive = false, float CCClose = 0)
        {
            Index = index;
            Key = key;
            Result = result;
            IsPositive = ispositive;
            this.CCClose = CCClose;

        }
        public ResultData(int index, string key, string time, float result, bool tempdata = false)
        {
            Index = index;
            Key = key;
            Time = time;
            Result = result;
            Tempdata = tempdata;

        }


        public int Index { set; get; }
        public string Key { set; get; }
        public float Result { set; get; }
        public string Time { set; get; }
        public bool Tempdata { set; get; }
        public bool IsPositive { set; get; }
        public float CCClose { set; get; }
    }
}
