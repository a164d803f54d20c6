/*
 * Defines what a search provider exposes: a display header and visibility, matching by text, an
 * observable result list, and reset and apply calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace A
{
    interface ISmartSearchProvider
    {
        string Header { get; }
        Visibility IsVisible { get; }
        Visibility IsMoreTextVisible { get; set; }
        List<AHPB> FindMatches(string text);
        /// <summary>
        /// ObservableCollection raises change notifications, so bound views can follow changes to
        /// the results.
        /// </summary>
        ObservableCollection<AEPB> Result { get; }
        void Reset();
        void Apply(SmartSearchInput input, bool flag);
    }
}
