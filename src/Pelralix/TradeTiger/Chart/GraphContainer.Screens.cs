#region NameSpaces ...

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Size = System.Drawing.Size;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        // call in thread safe maner
        public void ChangeModeOnGenerateCall(IgniteCall igCall)
        {
            try
            {
                // SetText runs for every call, before any of the filters below.
                this.SetText(igCall.InitialDepth);
                string graphKey = GetActiveTabGroup(igCall.playerID);
                // The mode changes only for info messages in LIVE mode, for this chart's symbol,
                // and when the active tab group matches the current graph type.
                if (igCall.MessageType == Constants.InfoMessage)
                {
                    if (Constants.AppMode == Constants.eAppMode.LIVE)
                    {
                        if (igCall.Symbol == GraphKey.Symbol)
                        {
                            if (graphKey == GraphKey.DataType.ToString())
                            {
                                // Message code 34 selects XLT call mode. Every other matching code
                                // selects Ignite call mode.
                                if (igCall.MessageCode == 34) // XLT Call
                                {
                                    awm = WinFormChartConstant.Mode.XLTCalls;
                                }
                                else
                                {
                                    awm = WinFormChartConstant.Mode.IgniteCalls;
                                }
                                var containerRef = Parent.Parent.Parent as GraphBaseContainer;
                                if (containerRef != null)
                                {
                                    // The repaint is queued asynchronously from other threads, so
                                    // the caller does not wait for it.
                                    if (InvokeRequired)
                                    {
                                        BeginInvoke(new MethodInvoker(delegate
                                                                          {
                                                                              containerRef.Refresh();
                                                                          }));
                                    }
                                    else
                                    {
                                        containerRef.Refresh();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnEvent(null, ConstantNests.ChangeModeEvent + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(null, ConstantNests.ChangeModeEvent + ex.ToString());
            }
        }

        // call using thread safe method
        public void ChangeModeOnGenerateHL(IgniteHitList igHL)
        {
            try
            {
                // SetText runs before the access and symbol checks, as it does for trade calls.
                SetText(igHL.Position);
                string graphKey = GetActiveTabGroupHL(igHL.ItemToken);
                if (igHL.MessageType == Constants.InfoMessage)
                {
                    // High/low repaints happen only when the HighLow module is enabled for the
                    // user.
                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.HighLow))
                    {
                        if (igHL.Symbol == GraphKey.Symbol)
                        {
                            if (graphKey == GraphKey.DataType.ToString())
                            {
                                if (InvokeRequired)
                                {
                                    // Unlike the call handler, this uses Invoke and blocks the
                                    // calling thread until the repaint finishes on the UI thread.
                                    Invoke(new MethodInvoker(delegate
                                                                 {
                                                                     var containerRef =
                                                                         Parent.Parent.Parent as GraphBaseContainer;
                                                                     if (containerRef != null)
                                                                     {
                                                                         containerRef.Refresh();
                                                                     }
                                                                 }));
                                }
                                else
                                {
                                    var containerRef = Parent.Parent.Parent as GraphBaseContainer;
                                    if (containerRef != null)
                                    {
                                        containerRef.Refresh();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnEvent(null, ConstantNests.ChangeModeOnGenerateHighLow + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(null, ex.ToString());
            }
        }

        /// <summary>
        /// Shows a call's or hit list's text on the chart (the control's text).
        /// </summary>
        public void SetText(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// The tab group (the graph data type's name) in which this chart shows the scrip of an
        /// ignite call: the chart's own data type when its key names that scrip (token or scrip
        /// code), else empty.
        /// </summary>
        public string GetActiveTabGroup(string scripKey)
        {
            if (GraphKey == null || string.IsNullOrEmpty(scripKey))
                return string.Empty;
            return (GraphKey.Token == scripKey || GraphKey.ScripCode == scripKey) ? GraphKey.DataType.ToString() : string.Empty;
        }

        /// <summary>
        /// The tab group for a hit list's item token, as GetActiveTabGroup gives it for a call.
        /// </summary>
        public string GetActiveTabGroupHL(string itemToken)
        {
            return GetActiveTabGroup(itemToken);
        }
    }
}
