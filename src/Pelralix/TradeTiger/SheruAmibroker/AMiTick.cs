/*
 * Holds one tick's integer fields and formats them as a single comma-separated text line.
 */
using System;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    public class AMiTick
    {
        public int Token;
        public int LTP;
        public int LTQ;
        public string AmidateTime;
        public string symbol;

        public override string ToString()
        {
            // LTP is divided by 100, so 12345 prints as 123.45; that value fills five consecutive
            // fields, followed by LTQ.
            return symbol + "," + AmidateTime + "," + (Convert.ToDouble(LTP) / 100) + "," + (Convert.ToDouble(LTP) / 100) + "," + (Convert.ToDouble(LTP) / 100) + "," + (Convert.ToDouble(LTP) / 100) + "," + (Convert.ToDouble(LTP) / 100) + "," + LTQ;
        }
    }
}
