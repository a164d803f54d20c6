/*
 * Holds a keywords string with its color code, a version number and an active flag, with no logic.
 */
using System;
namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class StockNewsColorKeyWords
    {
        public StockNewsColorKeyWords() { }
        public string KeyWords { get; set; }
        public string ColorCode { get; set; }
        public long ColorVersion { get; set; }
        public bool IsActive { get; set; }
    }
}
