/*
 * Plain data holder with an Index position, Text, a KeyWordType, an IsProcessed flag and an
 * Indexes list. Indexes stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Tools
{
    public class SearchWord
    {
        public SearchWord()
        {

        }
        public int Index { get; set; }
        public string Text { get; set; }
        public SSConstants.KeyWordType SearchType { get; set; }
        public bool IsProcessed { get; set; }
        public List<int> Indexes { get; set; }
    }
}
