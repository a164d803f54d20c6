/*
 * Holds one shared WPF DependencyObject whose properties carry sixteen figure strings, visibility
 * flags, index numbers, brushes and font settings for the user interface to bind to. Refference
 * creates the instance lazily under a lock, and UpdateDataStart starts one background thread for
 * it. That thread runs DisplayData, which calls RequestUtility.GetClientPosDetails about once a
 * second and copies the sixteen string fields of each result onto the instance through the
 * application's dispatcher. Dispose sets the instance's stop flag and clears the shared reference,
 * so a later Refference read yields a fresh instance whose refresh needs UpdateDataStart again.
 */
using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class DynamicRpt : DependencyObject
    {
        /// <summary>
        /// The constructor is private, so Refference is the only way code outside this class gets
        /// an instance.
        /// </summary>
        private DynamicRpt()
        { }

        /// <summary>
        /// Guards both the creation inside Refference and the clearing inside Dispose, so the two
        /// never interleave on the shared field.
        /// </summary>
        private static readonly object Refferencelocker = new object();
        /// <summary>
        /// The shared instance, null before the first Refference read and again after each Dispose
        /// call.
        /// </summary>
        private static DynamicRpt _dynamicrpt;
        /// <summary>
        /// Assigned once by UpdateDataStart and never reset, so each instance starts at most one
        /// refresh thread, even if UpdateDataStart is called repeatedly from the same thread.
        /// </summary>
        private Thread t;
        /// <summary>
        /// Volatile so that the worker thread's loop test sees the value Dispose writes on another
        /// thread without relying on a lock.
        /// </summary>
        private volatile bool stopRequested;

        /// <summary>
        /// Each field below pairs with a same-named wrapper property further down that only calls
        /// GetValue or SetValue, so bindings and code see the same stored value, and the metadata
        /// default is what appears until something sets it.
        /// </summary>
        public static readonly DependencyProperty BtnLeftVisibilityProperty =
           DependencyProperty.Register("BtnLeftVisibility", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// BtnLeftVisibility and BtnRightVisibility start Collapsed, while every other Visibility
        /// property here starts Visible.
        /// </summary>
        public static readonly DependencyProperty BtnRightVisibilityProperty =
            DependencyProperty.Register("BtnRightVisibility", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty CashLmtProperty =
           DependencyProperty.Register("CashLmt", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CommLmtProperty =
            DependencyProperty.Register("CommLmt", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CurrLmtProperty =
            DependencyProperty.Register("CurrLmt", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CashbplProperty =
           DependencyProperty.Register("Cashbpl", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FnobplProperty =
            DependencyProperty.Register("Fnobpl", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CommbplProperty =
            DependencyProperty.Register("Commbpl", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CurrbplProperty =
            DependencyProperty.Register("Currbpl", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MtmCashProperty =
          DependencyProperty.Register("MtmCash", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MtmFnoProperty =
            DependencyProperty.Register("MtmFno", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MtmCommProperty =
            DependencyProperty.Register("MtmComm", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MtmCurrProperty =
            DependencyProperty.Register("MtmCurr", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OpsCashProperty =
         DependencyProperty.Register("OpsCash", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OpsFnoProperty =
            DependencyProperty.Register("OpsFno", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OpsCommProperty =
            DependencyProperty.Register("OpsComm", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OpsCurrProperty =
            DependencyProperty.Register("OpsCurr", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TBCashProperty =
          DependencyProperty.Register("TBCash", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TBFOProperty =
             DependencyProperty.Register("TBFO", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TBCommProperty =
            DependencyProperty.Register("TBComm", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TBCurrProperty =
            DependencyProperty.Register("TBCurr", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TBOpsProperty =
            DependencyProperty.Register("TBOps", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        //The Index properties
        public static readonly DependencyProperty CashIndexProperty =
            DependencyProperty.Register("CashIndex", typeof(int), typeof(DynamicRpt), new UIPropertyMetadata(0));

        /// <summary>
        /// The four index properties start at 0, 1, 2 and 3 for Cash, Comm, Fo and Curr, so the
        /// defaults give each a distinct position.
        /// </summary>
        public static readonly DependencyProperty CommIndexProperty =
            DependencyProperty.Register("CommIndex", typeof(int), typeof(DynamicRpt), new UIPropertyMetadata(1));

        public static readonly DependencyProperty FoIndexProperty =
            DependencyProperty.Register("FoIndex", typeof(int), typeof(DynamicRpt), new UIPropertyMetadata(2));

        public static readonly DependencyProperty CurrIndexProperty =
            DependencyProperty.Register("CurrIndex", typeof(int), typeof(DynamicRpt), new UIPropertyMetadata(3));

        /// <summary>
        /// Both brushes default to Transparent, and nothing in this class changes them.
        /// </summary>
        public static readonly DependencyProperty DynamicDownColorBrushProperty =
            DependencyProperty.Register("DynamicDownColorBrush", typeof(Brush), typeof(DynamicRpt), new UIPropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty DynamicUpColorBrushProperty =
            DependencyProperty.Register("DynamicUpColorBrush", typeof(Brush), typeof(DynamicRpt), new UIPropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// The sixteen string properties from here to COMOPOS all default to five dashes, which
        /// stay on screen until DisplayData applies a snapshot whose CNCLIMIT is not null.
        /// </summary>
        public static readonly DependencyProperty CASHLIMITProperty =
            DependencyProperty.Register("CASHLIMIT", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty EMFLIMITProperty =
           DependencyProperty.Register("EMFLIMIT", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty COMMLIMITProperty =
          DependencyProperty.Register("COMMLIMIT", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty CNCLIMITProperty =
          DependencyProperty.Register("CNCLIMIT", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty CASHBPLProperty =
           DependencyProperty.Register("CASHBPL", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty FNOBPLProperty =
          DependencyProperty.Register("FNOBPL", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty COMBPLProperty =
          DependencyProperty.Register("COMBPL", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty NCCURRBPLProperty =
          DependencyProperty.Register("NCCURRBPL", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty CASHMTMProperty =
         DependencyProperty.Register("CASHMTM", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty FNOMTMProperty =
          DependencyProperty.Register("FNOMTM", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty COMMTMProperty =
          DependencyProperty.Register("COMMTM", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty NCCURRMTMProperty =
          DependencyProperty.Register("NCCURRMTM", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty CASHOPOSProperty =
         DependencyProperty.Register("CASHOPOS", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty NCCURROPOSProperty =
          DependencyProperty.Register("NCCURROPOS", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty FNOOPOSProperty =
          DependencyProperty.Register("FNOOPOS", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        public static readonly DependencyProperty COMOPOSProperty =
          DependencyProperty.Register("COMOPOS", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata("-----"));

        /// <summary>
        /// Registered on DynamicRpt itself, so this property is separate from the framework's own
        /// FontWeight and only affects elements that bind to it; FontStyle, FontFamily and FontSize
        /// below follow the same pattern.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty =
            DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(DynamicRpt), new UIPropertyMetadata(FontWeights.Bold));

        public static readonly DependencyProperty FontStyleProperty =
     DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(DynamicRpt), new UIPropertyMetadata(FontStyles.Normal));

        /// <summary>
        /// This default is evaluated once, when the type is initialised. It falls back to Arial
        /// only if UserSettings is still null then, and later settings changes do not alter it. A
        /// non-null UserSettings is expected to carry DynamicTextFont.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
                    DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(DynamicRpt), new UIPropertyMetadata(new FontFamily(Pelralix.TradeTiger.Global.Constants.UserSettings == null ? "Arial" : Global.Constants.UserSettings.DynamicTextFont.FontFamily.Name)));

        /// <summary>
        /// As with FontFamilyProperty, this default is fixed when the type is initialised, falling
        /// back to 11 only if UserSettings is null at that moment.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
           DependencyProperty.Register("FontSize", typeof(float), typeof(DynamicRpt), new UIPropertyMetadata(Global.Constants.UserSettings == null ? 11f : Global.Constants.UserSettings.DynamicTextFont.Size));

        /// <summary>
        /// Must be called on an instance obtained from Refference; after Dispose the new instance
        /// has a null thread field, so this must be called again to start its refresh.
        /// </summary>
        public void UpdateDataStart()
        {
            // This check is not locked, so the once-per-instance guarantee holds only when callers
            // do not race here from several threads.
            if (t == null)
            {
                // The thread is bound to this instance's DisplayData, and it ends after Dispose
                // marks this instance as stopped.
                t = new Thread(DisplayData);
                t.Name = "DynamicRptThread";
                // A background thread does not keep the process alive, so the application can exit
                // without this loop being stopped first.
                t.IsBackground = true;
                // Culture-sensitive formatting or parsing done on this thread then follows the
                // application's culture setting rather than the operating system's default.
                t.CurrentCulture = Pelralix.TradeTiger.Global.Constants.AppCulterInfo;
                t.Start();
            }
        }
        /// <summary>
        /// Each pass requests a snapshot, hands it to the UI thread, then sleeps one second; the
        /// loop ends when Dispose sets the stop flag or when no WPF Application exists.
        /// </summary>
        private void DisplayData()
        {
            // The flag is read once per pass. For example, if Dispose sets it 300 ms into a 1000
            // ms sleep, the loop notices about 700 ms later and the thread ends without making
            // another request.
            while (!stopRequested)
            {
                try
                {
                    // The snapshot is built on the worker thread and captured by the lambda, so
                    // every field in one pass comes from the same RepGlobalEnum value.
                    RepGlobalEnum repGlobal = RequestUtility.GetClientPosDetails();
                    // Application.Current is null when no WPF Application object exists. The break
                    // still runs the finally block, so the thread sleeps once more before it ends.
                    if (Application.Current == null)
                        break;
                    // Invoke is synchronous, so the worker waits until the UI thread has copied
                    // every value before it sleeps, and passes never pile up in the dispatcher
                    // queue. The properties must be set through this dispatcher because a
                    // DependencyObject can only be changed on the thread that created it; this
                    // works when Refference is first read on the application's UI thread.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Action)(() =>
                    {
                        // A null CNCLIMIT makes the whole pass skip, and all sixteen properties
                        // keep their previous values. Only CNCLIMIT is checked, so a null in any
                        // other field is copied as it stands.
                        if (repGlobal.CNCLIMIT == null)
                            return;

                        // The snapshot is applied field by field. Each assignment goes through a
                        // wrapper setter and so raises its own property change for bound elements.
                        CASHLIMIT = repGlobal.CASHLIMIT;
                        EMFLIMIT = repGlobal.EMFLIMIT;
                        COMMLIMIT = repGlobal.COMMLIMIT;
                        CNCLIMIT = repGlobal.CNCLIMIT;
                        CASHBPL = repGlobal.CASHBPL;
                        FNOBPL = repGlobal.FNOBPL;
                        COMBPL = repGlobal.COMBPL;
                        NCCURRBPL = repGlobal.NCCURRBPL;
                        CASHMTM = repGlobal.CASHMTM;
                        FNOMTM = repGlobal.FNOMTM;
                        COMMTM = repGlobal.COMMTM;
                        NCCURRMTM = repGlobal.NCCURRMTM;
                        CASHOPOS = repGlobal.CASHOPOS;
                        NCCURROPOS = repGlobal.NCCURROPOS;
                        FNOOPOS = repGlobal.FNOOPOS;
                        COMOPOS = repGlobal.COMOPOS;
                    }));
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Aborts are logged with this instance as the source, apart from the general
                    // error log below, and the finally block still runs.
                    GeneralEvents.Reference.WriteLog(this, "DynamicRpt::DynamicRptData Call!!");
                }
                catch (Exception ex)
                {
                    // Any other failure during the request or the dispatched copy is logged, and
                    // the loop carries on with the next pass after the sleep.
                    GeneralEvents.Reference.WriteLog("DynamicRpt Call at Loop Execution ************************************", ex);
                }
                finally
                {
                    // This runs after every outcome: a normal pass, the early return on a null
                    // CNCLIMIT, a logged exception and the break. It sets the period to one second
                    // plus the request time and keeps a failing request from spinning the loop.
                    System.Threading.Thread.Sleep(1000); //milliseconds
                }
            }
        }

        /// <summary>
        /// Uses double-checked locking. The outer test skips the lock once an instance exists, and
        /// the inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static DynamicRpt Refference
        {
            get
            {
                // This also fires again after Dispose has cleared the field, which is how a
                // replacement instance comes into being.
                if (_dynamicrpt == null)
                {
                    lock (Refferencelocker)
                    {
                        if (_dynamicrpt == null)
                        {
                            _dynamicrpt = new DynamicRpt();
                        }
                    }
                }
                // The thread that first reads this property becomes the owner of the instance's
                // dependency properties, so only that thread can change them directly.
                return _dynamicrpt;
            }
        }

        /// <summary>
        /// The Visibility wrappers from here to TBOps only store and read values. Nothing in this
        /// class sets them, so they hold their registered defaults until other code changes them.
        /// </summary>
        public Visibility BtnLeftVisibility
        {
            get { return (Visibility)GetValue(BtnLeftVisibilityProperty); }
            set { SetValue(BtnLeftVisibilityProperty, value); }
        }

        public Visibility BtnRightVisibility
        {
            get { return (Visibility)GetValue(BtnRightVisibilityProperty); }
            set { SetValue(BtnRightVisibilityProperty, value); }
        }

        public Visibility CashLmt
        {
            get { return (Visibility)GetValue(CashLmtProperty); }
            set { SetValue(CashLmtProperty, value); }
        }

        public Visibility CommLmt
        {
            get { return (Visibility)GetValue(CommLmtProperty); }
            set { SetValue(CommLmtProperty, value); }
        }

        public Visibility CurrLmt
        {
            get { return (Visibility)GetValue(CurrLmtProperty); }
            set { SetValue(CurrLmtProperty, value); }
        }

        public Visibility Cashbpl
        {
            get { return (Visibility)GetValue(CashbplProperty); }
            set { SetValue(CashbplProperty, value); }
        }

        public Visibility Fnobpl
        {
            get { return (Visibility)GetValue(FnobplProperty); }
            set { SetValue(FnobplProperty, value); }
        }

        public Visibility Commbpl
        {
            get { return (Visibility)GetValue(CommbplProperty); }
            set { SetValue(CommbplProperty, value); }
        }

        public Visibility Currbpl
        {
            get { return (Visibility)GetValue(CurrbplProperty); }
            set { SetValue(CurrbplProperty, value); }
        }

        public Visibility MtmCash
        {
            get { return (Visibility)GetValue(MtmCashProperty); }
            set { SetValue(MtmCashProperty, value); }
        }

        public Visibility MtmFno
        {
            get { return (Visibility)GetValue(MtmFnoProperty); }
            set { SetValue(MtmFnoProperty, value); }
        }

        public Visibility MtmComm
        {
            get { return (Visibility)GetValue(MtmCommProperty); }
            set { SetValue(MtmCommProperty, value); }
        }

        public Visibility MtmCurr
        {
            get { return (Visibility)GetValue(MtmCurrProperty); }
            set { SetValue(MtmCurrProperty, value); }
        }

        public Visibility OpsCash
        {
            get { return (Visibility)GetValue(OpsCashProperty); }
            set { SetValue(OpsCashProperty, value); }
        }

        public Visibility OpsFno
        {
            get { return (Visibility)GetValue(OpsFnoProperty); }
            set { SetValue(OpsFnoProperty, value); }
        }

        public Visibility OpsComm
        {
            get { return (Visibility)GetValue(OpsCommProperty); }
            set { SetValue(OpsCommProperty, value); }
        }

        public Visibility OpsCurr
        {
            get { return (Visibility)GetValue(OpsCurrProperty); }
            set { SetValue(OpsCurrProperty, value); }
        }

        public Visibility TBCash
        {
            get { return (Visibility)GetValue(TBCashProperty); }
            set { SetValue(TBCashProperty, value); }
        }

        public Visibility TBFO
        {
            get { return (Visibility)GetValue(TBFOProperty); }
            set { SetValue(TBFOProperty, value); }
        }

        public Visibility TBComm
        {
            get { return (Visibility)GetValue(TBCommProperty); }
            set { SetValue(TBCommProperty, value); }
        }

        public Visibility TBCurr
        {
            get { return (Visibility)GetValue(TBCurrProperty); }
            set { SetValue(TBCurrProperty, value); }
        }

        public Visibility TBOps
        {
            get { return (Visibility)GetValue(TBOpsProperty); }
            set { SetValue(TBOpsProperty, value); }
        }

        /// <summary>
        /// The index values are stored and returned unchanged, and nothing here checks them for
        /// range or uniqueness.
        /// </summary>
        public int CashIndex
        {
            get { return (int)GetValue(CashIndexProperty); }
            set { SetValue(CashIndexProperty, value); }
        }

        public int CommIndex
        {
            get { return (int)GetValue(CommIndexProperty); }
            set { SetValue(CommIndexProperty, value); }
        }

        public int FoIndex
        {
            get { return (int)GetValue(FoIndexProperty); }
            set { SetValue(FoIndexProperty, value); }
        }

        public int CurrIndex
        {
            get { return (int)GetValue(CurrIndexProperty); }
            set { SetValue(CurrIndexProperty, value); }
        }

        public Brush DynamicDownColorBrush
        {
            get { return (Brush)GetValue(DynamicDownColorBrushProperty); }
            set { SetValue(DynamicDownColorBrushProperty, value); }
        }

        public Brush DynamicUpColorBrush
        {
            get { return (Brush)GetValue(DynamicUpColorBrushProperty); }
            set { SetValue(DynamicUpColorBrushProperty, value); }
        }

        /// <summary>
        /// DisplayData writes the sixteen string wrappers from here to COMOPOS through the
        /// dispatcher. Code outside this class that sets them must also run on the owning thread.
        /// </summary>
        public string CASHLIMIT
        {
            get { return (string)GetValue(CASHLIMITProperty); }
            set { SetValue(CASHLIMITProperty, value); }
        }

        public string EMFLIMIT
        {
            get { return (string)GetValue(EMFLIMITProperty); }
            set { SetValue(EMFLIMITProperty, value); }
        }

        public string COMMLIMIT
        {
            get { return (string)GetValue(COMMLIMITProperty); }
            set { SetValue(COMMLIMITProperty, value); }
        }

        public string CNCLIMIT
        {
            get { return (string)GetValue(CNCLIMITProperty); }
            set { SetValue(CNCLIMITProperty, value); }
        }

        public string CASHBPL
        {
            get { return (string)GetValue(CASHBPLProperty); }
            set { SetValue(CASHBPLProperty, value); }
        }

        public string FNOBPL
        {
            get { return (string)GetValue(FNOBPLProperty); }
            set { SetValue(FNOBPLProperty, value); }
        }

        public string COMBPL
        {
            get { return (string)GetValue(COMBPLProperty); }
            set { SetValue(COMBPLProperty, value); }
        }

        public string NCCURRBPL
        {
            get { return (string)GetValue(NCCURRBPLProperty); }
            set { SetValue(NCCURRBPLProperty, value); }
        }

        public string CASHMTM
        {
            get { return (string)GetValue(CASHMTMProperty); }
            set { SetValue(CASHMTMProperty, value); }
        }

        public string FNOMTM
        {
            get { return (string)GetValue(FNOMTMProperty); }
            set { SetValue(FNOMTMProperty, value); }
        }

        public string COMMTM
        {
            get { return (string)GetValue(COMMTMProperty); }
            set { SetValue(COMMTMProperty, value); }
        }

        public string NCCURRMTM
        {
            get { return (string)GetValue(NCCURRMTMProperty); }
            set { SetValue(NCCURRMTMProperty, value); }
        }

        public string CASHOPOS
        {
            get { return (string)GetValue(CASHOPOSProperty); }
            set { SetValue(CASHOPOSProperty, value); }
        }

        public string NCCURROPOS
        {
            get { return (string)GetValue(NCCURROPOSProperty); }
            set { SetValue(NCCURROPOSProperty, value); }
        }

        public string FNOOPOS
        {
            get { return (string)GetValue(FNOOPOSProperty); }
            set { SetValue(FNOOPOSProperty, value); }
        }

        public string COMOPOS
        {
            get { return (string)GetValue(COMOPOSProperty); }
            set { SetValue(COMOPOSProperty, value); }
        }

        /// <summary>
        /// The font wrappers hold values of the exact type each property was registered with.
        /// SetValue rejects a value of another type with an exception, and the casts in the getters
        /// rely on that.
        /// </summary>
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// The value type is float, matching the registration, so a double has to be converted
        /// before it is assigned here.
        /// </summary>
        public float FontSize
        {
            get { return (float)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// This drops the shared reference. A thread already started ends after its current pass,
        /// and the next Refference access builds a new instance whose
        /// refresh has not started.
        /// </summary>
        public static void Dispose()
        {
            // Taking the same lock as Refference keeps a concurrent first read from creating an
            // instance that this call then misses or half-clears.
            lock (Refferencelocker)
            {
                // Only the stop flag of the current instance is set. Its thread, if one was
                // started, finishes its current pass and exits, while the instance itself stays
                // reachable only through existing references.
                if (_dynamicrpt != null)
                    _dynamicrpt.stopRequested = true;
                // Clearing the field means the next Refference read builds a new instance.
                // Elements still bound to the old instance keep showing its last values.
                _dynamicrpt = null;
            }
        }

    }
}
