/*
 * Exposes part of the chart container's surface: a locked method that records positive integers
 * into a collection without duplicates, public events whose handlers are kept in private delegate
 * fields, and plain properties over the backing fields declared at the top. Instance properties
 * store and return values as given, with no validation or change notification. The three static
 * members are shared by every container in the process, so a value set through one instance is
 * seen through all of them. Only ChartMode has a side effect: each assignment first moves the
 * current mode into PrevChartMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        // Backing fields of the properties below, under the names their accessors read.
        private string avn; // TimeInSec
        private bool avy; // isCandleStickPatternStudy
        private string avz; // StudyFromSmartSearch
        private float avp; // MoveFactor
        private float avq; // NoteMoveFactor
        private float avr; // NewsMoveFactor
        private int avs; // Currentdate
        private WinFormChartConstant.Mode awl; // PrevChartMode
        private WinFormChartConstant.Mode awm; // ChartMode
        private int awn; // IgType
        // Static backing fields of ScripInputPR, ComparativeInputPR and RecentlyOpenedGraph below, shared by every
        // instance; the list is created here, since its getter hands out the list itself for callers to fill.
        private static string awc; // ScripInputPR
        private static string awd; // ComparativeInputPR
        private static List<string> awk = new List<string>(); // RecentlyOpenedGraph


        /// <summary>
        /// Adds val to the aub collection while holding a lock on that same collection, so the
        /// update is serialized against any other code that locks on it; zero, negative values and
        /// values already present are skipped, e.g. calls with 5, 5 and 0 leave a single entry of
        /// 5.
        /// </summary>
        public void AddIchimukoDummyCount(int val)
        {
            Object configuration;
            bool lockTaken;

            configuration = this.aub;
            lockTaken = false;
            try
            {
                // This form of Monitor.Enter sets lockTaken only once the lock is held, so the
                // finally block exits only a lock that was actually acquired, even if an exception
                // interrupts the entry.
                Monitor.Enter(configuration, ref lockTaken);
                // The Contains check and the Add both run inside the lock, so two threads adding
                // the same value cannot both pass the check.
                if (!this.aub.Contains(val) && (val > 0))
                {
                    this.aub.Add(val);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(configuration);
                }
            }
        }

        public string TimeInSec
        {
            get
            {
                return this.avn;
            }
            set
            {
                this.avn = value;
            }
        }

        /// <summary>
        /// Static, so one value is shared by all GraphContainer instances, and reads and writes
        /// take no lock.
        /// </summary>
        public static string ScripInputPR
        {
            get
            {
                return GraphContainer.awc;
            }
            set
            {
                GraphContainer.awc = value;
            }
        }

        /// <summary>
        /// Each event below combines or removes the handler on a private delegate field; removing a
        /// handler that was never added leaves the field unchanged, and the field becomes null once
        /// its last handler is removed.
        /// </summary>
        public event OnXltOptGenerateCallHandler OnXltOptGenerateCall
        {
            add { this.onXltOptGenerateCall += value; }
            remove { this.onXltOptGenerateCall -= value; }
        }

        public event OnOpenAddScripHandler OnOpenAddScrip
        {
            add { this.onOpenAddScrip += value; }
            remove { this.onOpenAddScrip -= value; }
        }

        public event OnSingleScripDragedHanlder OnSingleScripDragged
        {
            add { this.onSingleScripDraged += value; }
            remove { this.onSingleScripDraged -= value; }
        }

        public event OnOpenGraphSettingsHandler OnOpenGraphSettings
        {
            add { this.onOpenGraphSettings += value; }
            remove { this.onOpenGraphSettings -= value; }
        }

        public event OnRefreshGraphHandler OnRefreshGraph
        {
            add { this.onRefreshGraph += value; }
            remove { this.onRefreshGraph -= value; }
        }

        public event OnInvokeMarketDepthHandler OnMarketDepth
        {
            add { this.onInvokeMarketDepth += value; }
            remove { this.onInvokeMarketDepth -= value; }
        }

        public event OnGraphLinkPeriodChangedHandler OnGraphLinkPeriodChanged
        {
            add { this.onGraphLinkPeriodChanged += value; }
            remove { this.onGraphLinkPeriodChanged -= value; }
        }

        public event OnGraphSettingsClickHandler OnGraphSettingsClick
        {
            add { this.onGraphSettingsClick += value; }
            remove { this.onGraphSettingsClick -= value; }
        }

        public event OnMultiGraphToolsDrawHandler OnMultiGraphToolsDraw
        {
            add { this.onMultiGraphToolsDraw += value; }
            remove { this.onMultiGraphToolsDraw -= value; }
        }

        public event OnBuySellHanlder OnBuySell
        {
            add { this.onBuySell += value; }
            remove { this.onBuySell -= value; }
        }

        /// <summary>
        /// Kept in its own field, apart from OnBuySell, so each of the two events has its own
        /// handler list.
        /// </summary>
        public event OnBuySellHanlderNew OnBuySellNew
        {
            add { this.onBuySellNew += value; }
            remove { this.onBuySellNew -= value; }
        }

        public event OnIntervalChangeHandler OnIntervalChange
        {
            add { this.onIntervalChange += value; }
            remove { this.onIntervalChange -= value; }
        }

        public event OnEntryLineHandler OnEntryLine
        {
            add { this.onEntryLine += value; }
            remove { this.onEntryLine -= value; }
        }

        public event OnAlert2GraphReqHandler OnAlert2GraphReq
        {
            add { this.onAlert2GraphReq += value; }
            remove { this.onAlert2GraphReq -= value; }
        }

        public event OnDeleteAllAlertListHandler OnDeleteAllAlertList
        {
            add { this.onDeleteAllAlertList += value; }
            remove { this.onDeleteAllAlertList -= value; }
        }

        public event OnDeleteAlertHandler OnDeleteAlert
        {
            add { this.onDeleteAlert += value; }
            remove { this.onDeleteAlert -= value; }
        }

        public event OnModifyAlertHandler OnModifyAlert
        {
            add { this.onModifyAlert += value; }
            remove { this.onModifyAlert -= value; }
        }

        public event OnModifyAlertCompletedHandler OnModifyAlertCompleted
        {
            add { this.onModifyAlertCompleted += value; }
            remove { this.onModifyAlertCompleted -= value; }
        }

        public bool isCandleStickPatternStudy
        {
            get
            {
                return this.avy;
            }
            set
            {
                this.avy = value;
            }
        }

        public string StudyFromSmartSearch
        {
            get
            {
                return this.avz;
            }
            set
            {
                this.avz = value;
            }
        }

        public static string ComparativeInputPR
        {
            get
            {
                return GraphContainer.awd;
            }
            set
            {
                GraphContainer.awd = value;
            }
        }

        /// <summary>
        /// Get-only, but it returns the shared list itself rather than a copy, so callers add and
        /// remove entries directly and every instance sees the change.
        /// </summary>
        public static List<string> RecentlyOpenedGraph
        {
            get
            {
                return GraphContainer.awk;
            }
        }

        /// <summary>
        /// MoveFactor, NoteMoveFactor and NewsMoveFactor are independent; setting one does not
        /// change the others, and any float, including zero or a negative value, is accepted.
        /// </summary>
        public float MoveFactor
        {
            get
            {
                return this.avp;
            }
            set
            {
                this.avp = value;
            }
        }

        public float NoteMoveFactor
        {
            get
            {
                return this.avq;
            }
            set
            {
                this.avq = value;
            }
        }

        public float NewsMoveFactor
        {
            get
            {
                return this.avr;
            }
            set
            {
                this.avr = value;
            }
        }

        public int Currentdate
        {
            get
            {
                return this.avs;
            }
            set
            {
                this.avs = value;
            }
        }

        /// <summary>
        /// Writes the previous mode directly without touching ChartMode; the next ChartMode
        /// assignment overwrites it again.
        /// </summary>
        public WinFormChartConstant.Mode PrevChartMode
        {
            get
            {
                return this.awl;
            }
            set
            {
                this.awl = value;
            }
        }

        public WinFormChartConstant.Mode ChartMode
        {
            get
            {
                return this.awm;
            }
            set
            {
                // The old mode is copied before awm is replaced. Example: with ChartMode A,
                // assigning B leaves PrevChartMode A and ChartMode B; assigning B again makes
                // PrevChartMode B too, since old and new are not compared.
                this.awl = this.awm;
                this.awm = value;
            }
        }

        /// <summary>
        /// Stored as a raw int, with no check against a set of allowed values.
        /// </summary>
        public int IgType
        {
            get
            {
                return this.awn;
            }
            set
            {
                this.awn = value;
            }
        }
    }
}
