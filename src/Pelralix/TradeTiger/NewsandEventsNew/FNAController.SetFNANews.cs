using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Collections;
using mwGlobal = Pelralix.TradeTiger.Global.MarketWatchItem;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class FNAController
    {
        public void SetFNANews(FNANewsFilter fn)
        {
            fn.NewsDate = FNANewsDate;
            fn.Symbol = "CustomSearch";
            var fnanow = DateTime.Now;
            var difftime = DateTime.Now;
            // Subtracting the time of day gives today's midnight.
            FNA.Refernce.NewsFilterDate = fnanow.Add(-difftime.TimeOfDay);
            var filternews = FilterFNANews(fn);

            showFNANewsInPages();
        }
    }
}
