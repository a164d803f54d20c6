/*
 * Progress callback taking a percentage and an optional state object, default null.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    public delegate void OnDownloadProgress(int percentage, Object state = null);
}
