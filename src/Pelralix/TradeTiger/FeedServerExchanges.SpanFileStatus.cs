/*
 * Extends the partial FeedServerExchanges class with one private handler that takes a sender, an
 * exchange code and a file size.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        /// <summary>
        /// The body is empty, so every call returns at once and ignores all three arguments.
        /// </summary>
        private void SpanFileDownloadStatus(object sender, Constants.ExCode exchange, long filesize)
        {
        }

    }
}
