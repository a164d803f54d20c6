/*
 * Wires a WPF chart container's mouse and keyboard input, exposes its events to subscribers, and
 * switches its display between a downloading view and the chart view. Each public event forwards
 * subscriptions to a private delegate field that the rest of the class raises. The init methods
 * attach the container's mouse, wheel and key handlers to canvases. ShowDownloadingText and
 * HideDownloadingText toggle the same set of elements in opposite directions, so a hide is
 * expected after each show. The preview key handler turns key presses into shortcut actions and
 * dispatches them only while the window is docked as a document.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        /// <summary>
        /// These three properties read and write the strLastDate, strLastTime and strLastPrice
        /// fields as shown, and they hold no other logic.
        /// </summary>
        public String ScripName
        {
            get { return strLastDate; }
            set { strLastDate = value; }
        }
        public String TWGraphName
        {
            get { return strLastTime; }
            set { strLastTime = value; }
        }
        public String LastTradedTime
        {
            get { return strLastPrice; }
            set { strLastPrice = value; }
        }

        /// <summary>
        /// Each event accessor only adds to or removes from its backing delegate, so subscribing
        /// the same handler twice makes it run twice per raise.
        /// </summary>
        public event OnScripDragedHanlder OnScripDragged
        {
            add { OnScripDragedEvent += value; }
            remove { OnScripDragedEvent -= value; }
        }
        public event OnWPFChartMouseUpHandler OnWPFChartMouseUp
        {
            add { OnWPFChartMouseUpEvent += value; }
            remove { OnWPFChartMouseUpEvent -= value; }
        }
        public event OnVolumeClosedHandler OnVolumeClosed
        {
            add { OnVolumeClosedEvent += value; }
            remove { OnVolumeClosedEvent -= value; }
        }
        public event OnAdvanceGraphOptionAddedHandler OnAdvanceGraphOptionAdded
        {
            add { ej += value; }
            remove { ej -= value; }
        }
        public event OnAdvanceGraphOptionClosedHandler OnAdvanceGraphOptionClosed
        {
            add { ek += value; }
            remove { ek -= value; }
        }
        public event OnRefreshGraphHandler OnRefreshGraph
        {
            add { el += value; }
            remove { el -= value; }
        }
        public event OnInvokeMarketDepthHandler OnMarketDepth
        {
            add { OnInvokeMarketDepth += value; }
            remove { OnInvokeMarketDepth -= value; }
        }
        public event OnChangeScripHandler OnScripChange
        {
            add { OnCahangeScrip += value; }
            remove { OnCahangeScrip -= value; }
        }
        public event OnShortCutPressedHandler OnShortCutPressed
        {
            add { eo += value; }
            remove { eo -= value; }
        }
        public event OnShortCutKeyPressHandler OnShortCutKeyPress
        {
            add { OnShortCutKeyPressEvent += value; }
            remove { OnShortCutKeyPressEvent -= value; }
        }
        public event OnResetCorpActionHandler OnResetCorpAction
        {
            add { OnResetCorpActionClickEvent += value; }
            remove { OnResetCorpActionClickEvent -= value; }
        }
        public event OnChartDrawCompletedHandler OnChartDrawCompleted
        {
            add { OnChartDrawCompletedEvent += value; }
            remove { OnChartDrawCompletedEvent -= value; }
        }
        public event SendCurrentTickRequestHandler SendCurrentTickRequest
        {
            add { SendCurrentTickRequestEvent += value; }
            remove { SendCurrentTickRequestEvent -= value; }
        }
        public event OnDataTypeChangedHandler OnDataTypeChanged
        {
            add { et += value; }
            remove { et -= value; }
        }
        public event OnLogScaleHandler OnLogScale
        {
            add { OnLogScaleEvent += value; }
            remove { OnLogScaleEvent -= value; }
        }
        #region Cursors
        /// <summary>
        /// Builds the cursor for a drawing tool from a .cur file one folder above the process's
        /// current directory. For example, from C:\App\bin it loads
        /// C:\App\bin\..\Images\Cursors\Bar.cur for TL_Bar. Several tool types share a file, and
        /// unlisted types get the cross cursor.
        /// </summary>
        Cursor GetCursor(WPFChartConstants.ToolTypes eType)
        {
            try
            {
                // CurrentToolType is set before any file is loaded, so it records the requested
                // tool even when loading the cursor fails and the cross is returned.
                CurrentToolType = eType;
                switch (eType)
                {
                    case WPFChartConstants.ToolTypes.TL_Line:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "Line.cur"));
                    case WPFChartConstants.ToolTypes.TL_Bar:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "Bar.cur"));
                    case WPFChartConstants.ToolTypes.TL_Candle:
                    case WPFChartConstants.ToolTypes.TL_Heiken:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "candle.cur"));
                    case WPFChartConstants.ToolTypes.TL_StockBar:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "StockBar.cur"));
                    case WPFChartConstants.ToolTypes.TL_Point_FIG:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "PointFigureChart.cur"));
                    case WPFChartConstants.ToolTypes.TL_PolyLine:
                    case WPFChartConstants.ToolTypes.TL_RENKO:
                    case WPFChartConstants.ToolTypes.TL_KAGI:
                        return new Cursor((Environment.CurrentDirectory + @"\..\Images\Cursors\" + "PolyLine.cur"));
                    default:
                        return Cursors.Cross;
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable cursor file makes the Cursor constructor throw. The
                // error is logged and the cross cursor keeps the tool usable.
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
                return Cursors.Cross;
            }
        }
        #endregion
        #region MouseEvents
        /// <summary>
        /// Hooks the container's mouse handlers onto generalCanvas. Calling it more than once
        /// attaches each handler again.
        /// </summary>
        void initMouse()
        {
            try
            {
                this.Cursor = Cursors.Arrow;
                generalCanvas.MouseDown += new MouseButtonEventHandler(generalCanvas_MouseDown);
                generalCanvas.MouseMove += new MouseEventHandler(generalCanvas_MouseMove);
                generalCanvas.MouseUp += new MouseButtonEventHandler(generalCanvas_MouseUp);
                generalCanvas.MouseWheel += new MouseWheelEventHandler(generalCanvas_MouseWheel);
                // generalCanvas starts collapsed, so it takes no layout space and gets no mouse
                // input until other code shows it.
                generalCanvas.Visibility = Visibility.Collapsed;

            }
            catch (Exception ex)
            {
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Attaches the canvas_* handlers to a given canvas, so every canvas passed in shares the
        /// same mouse, wheel, key and leave logic.
        /// </summary>
        public void InitCanvas(Canvas canvas)
        {
            try
            {
                canvas.MouseDown += canvas_MouseDown;
                canvas.MouseMove += canvas_MouseMove;
                canvas.MouseUp += canvas_MouseUp;
                canvas.MouseWheel += canvas_MouseWheel;
                // PreviewKeyDown is used rather than KeyDown, so the handler sees keys before
                // child elements can mark them handled.
                canvas.PreviewKeyDown += canvas_KeyDown;
                canvas.MouseLeave += canvas_MouseLeave;
                // A WPF Canvas is not focusable by default. Without this line it could not take
                // keyboard focus, and its key handler would not fire.
                canvas.Focusable = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
            }
        }
        #endregion
        #region DownloadingEvents
        /// <summary>
        /// Clears the data of every canvas info entry, sets the caption when chart values exist,
        /// and then shows the downloading element while hiding the other two.
        /// </summary>
        public void ShowDownloadingText(string status)
        {
            try
            {
                foreach (var pair in cCanvasInfoDictionary)
                {
                    pair.Value.DataDics.Clear();
                }
                // With no chart values the caption keeps its old text, but the visibility changes
                // below still apply.
                if (mClsChartValues != null)
                {
                    // An empty or null status falls back to the scrip name.
                    if (string.IsNullOrEmpty(status))
                    {
                        status = mClsChartValues.ScripName;
                        // A scrip name containing an underscore is replaced by a single space.
                        // "ABC" gives "Trade Graph - ABC ...", while "ABC_1" gives "Trade Graph -
                        // ...". A null scrip name throws here, and the catch logs it, leaving
                        // visibility unchanged.
                        fj.Text = "Trade Graph - " + (status.Contains("_") ? " " : status) + " ...";
                    }
                    else
                    {
                        fj.Text = "Trade Graph - " + status + " ...";
                    }
                }
                // Collapsed removes these elements from layout, so the downloading element fills
                // their space.
                fg.Visibility = Visibility.Collapsed;
                fe.Visibility = Visibility.Collapsed;
                fh.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Reverses ShowDownloadingText. It first sets the default shown and hidden state and may
        /// then swap which of the two elements is visible.
        /// </summary>
        public void HideDownloadingText()
        {
            try
            {
                // The defaults are applied before mClsChartValues is read, so if that object is
                // null the defaults stay in place and the exception is only logged.
                fe.Visibility = Visibility.Visible;
                fh.Visibility = System.Windows.Visibility.Hidden;
                fg.Visibility = System.Windows.Visibility.Hidden;
                // A null status or a set isDragStarted shows fg in place of fe; isDragStarted is cleared so this applies
                // only to one hide.
                if (mClsChartValues.Status == null || isDragStarted)
                {
                    isDragStarted = false;
                    fg.Visibility = Visibility.Visible;
                    fe.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Maps a key press to a shortcut action for the PLTPolyLine module and passes it to
        /// OnShortCutKeyEvent.
        /// </summary>
        public void ChartContainer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Returns early while a text block or DB has focus, so typed characters are not
                // taken as chart shortcuts.
                if (isTextBlockFocused)
                {
                    return;
                }
                else if (DB.IsFocused)
                {
                    return;
                }
                Constants.ActionName action = Constants.ActionName.NEW;

                // When Alt is held, WPF reports Key.System and puts the real key in SystemKey.
                // Key.None falls back to SystemKey as well.
                if (e.Key == Key.System || e.Key == Key.None)
                {
                    action = ShortCutKeys.GetActionType(GRCModifierKeys.GetKey(), e.KeyboardDevice.Modifiers, e.SystemKey, Constants.TTModules.PLTPolyLine);
                }
                else
                {
                    action = ShortCutKeys.GetActionType(GRCModifierKeys.GetKey(), e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.PLTPolyLine);
                }

                // Only SystemKey is tested, so this remap applies to the main-row plus and minus
                // keys pressed with Alt. They are looked up as keypad Add and Subtract.
                if (e.SystemKey == Key.OemPlus)
                {
                    action = ShortCutKeys.GetActionType(GRCModifierKeys.GetKey(), e.KeyboardDevice.Modifiers, Key.Add, Constants.TTModules.PLTPolyLine);
                    // After the remap only the two Fibonacci strategy actions are kept. Any other
                    // result becomes NEW, so Alt with plus or minus cannot start other actions.
                    if (action != Constants.ActionName.STRATEGY_FIB_2X && action != Constants.ActionName.STRATEGY_FIB_3X)
                    {
                        action = Constants.ActionName.NEW;
                    }
                }
                else if (e.SystemKey == Key.OemMinus)
                {
                    action = ShortCutKeys.GetActionType(GRCModifierKeys.GetKey(), e.KeyboardDevice.Modifiers, Key.Subtract, Constants.TTModules.PLTPolyLine);
                    if (action != Constants.ActionName.STRATEGY_FIB_2X && action != Constants.ActionName.STRATEGY_FIB_3X)
                    {
                        action = Constants.ActionName.NEW;
                    }
                }

                // Shortcuts are dispatched only in the Document docking state. A floating or
                // tool-window chart ignores them, including an action that resolved to NEW.
                if (WindowState == ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Document)
                {
                    OnShortCutKeyEvent(action);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogMessage(GeneralEvents.Reference, Constants.GetCurrentMethod(), ex);
            }
        }
        #endregion
    }
}
