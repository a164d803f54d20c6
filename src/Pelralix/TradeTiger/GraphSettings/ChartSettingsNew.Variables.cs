using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphicSettings;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using FontFamily = System.Drawing.FontFamily;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : Window
    {
        #region Variables

        /// <summary>
        /// A single static Random is shared by every dialog instance.
        /// </summary>
        private static Random rnd = new Random();
        public DataListingStyle dataListingStyle = new DataListingStyle();
        private bool isMenuTab = true;
        System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
        System.Windows.Forms.FontDialog fontDialogCaption = new System.Windows.Forms.FontDialog();

        public event GraphObjectAppearenceHandler OnObjectAppearenceChanged
        {
            add
            {
                // Event accessors use a compare-exchange loop, so handlers added or removed at the
                // same time from different threads are never lost. The loop retries until the
                // field is still the value it read.
                GraphObjectAppearenceHandler taskAppearence = graphObjectAppearenceHandler;
                GraphObjectAppearenceHandler newAppearence;
                do
                {
                    newAppearence = taskAppearence;
                    GraphObjectAppearenceHandler value2 = (GraphObjectAppearenceHandler)Delegate.Combine(newAppearence, value);
                    taskAppearence = Interlocked.CompareExchange<GraphObjectAppearenceHandler>(ref graphObjectAppearenceHandler, value2, newAppearence);
                }
                while ((object)taskAppearence != (object)newAppearence);
            }
            remove
            {
                GraphObjectAppearenceHandler taskAppearence = graphObjectAppearenceHandler;
                GraphObjectAppearenceHandler newAppearence;
                do
                {
                    newAppearence = taskAppearence;
                    GraphObjectAppearenceHandler value2 = (GraphObjectAppearenceHandler)Delegate.Remove(newAppearence, value);
                    taskAppearence = Interlocked.CompareExchange<GraphObjectAppearenceHandler>(ref graphObjectAppearenceHandler, value2, newAppearence);
                }
                while ((object)taskAppearence != (object)newAppearence);
            }
        }
        public event GraphSettingsSavedHandler OnGraphSettingsSaved
        {
            add
            {
                GraphSettingsSavedHandler taskSettingsSaved = graphSettingsSavedHandler;
                GraphSettingsSavedHandler newSettingsSaved;
                do
                {
                    newSettingsSaved = taskSettingsSaved;
                    GraphSettingsSavedHandler value2 = (GraphSettingsSavedHandler)Delegate.Combine(newSettingsSaved, value);
                    taskSettingsSaved = Interlocked.CompareExchange<GraphSettingsSavedHandler>(ref graphSettingsSavedHandler, value2, newSettingsSaved);
                }
                while ((object)taskSettingsSaved != (object)newSettingsSaved);
            }
            remove
            {
                GraphSettingsSavedHandler taskSettingsSaved = graphSettingsSavedHandler;
                GraphSettingsSavedHandler newSettingsSaved;
                do
                {
                    newSettingsSaved = taskSettingsSaved;
                    GraphSettingsSavedHandler value2 = (GraphSettingsSavedHandler)Delegate.Remove(newSettingsSaved, value);
                    taskSettingsSaved = Interlocked.CompareExchange<GraphSettingsSavedHandler>(ref graphSettingsSavedHandler, value2, newSettingsSaved);
                }
                while ((object)taskSettingsSaved != (object)newSettingsSaved);
            }
        }
        public event PivotLineHandler OnPivotLine
        {
            add
            {
                PivotLineHandler taskPivotLine = pivotLineHandler;
                PivotLineHandler newPivotLine;
                do
                {
                    newPivotLine = taskPivotLine;
                    PivotLineHandler value2 = (PivotLineHandler)Delegate.Combine(newPivotLine, value);
                    taskPivotLine = Interlocked.CompareExchange<PivotLineHandler>(ref pivotLineHandler, value2, newPivotLine);
                }
                while ((object)taskPivotLine != (object)newPivotLine);
            }
            remove
            {
                PivotLineHandler taskPivotLine = pivotLineHandler;
                PivotLineHandler newPivotLine;
                do
                {
                    newPivotLine = taskPivotLine;
                    PivotLineHandler value2 = (PivotLineHandler)Delegate.Remove(newPivotLine, value);
                    taskPivotLine = Interlocked.CompareExchange<PivotLineHandler>(ref pivotLineHandler, value2, newPivotLine);
                }
                while ((object)taskPivotLine != (object)newPivotLine);
            }
        }
        public event HLineModifyAlert OnHLineModifyAlert
        {
            add
            {
                HLineModifyAlert taskModifyAlert = hLineModifyAlert;
                HLineModifyAlert newModifyAlert;
                do
                {
                    newModifyAlert = taskModifyAlert;
                    HLineModifyAlert value2 = (HLineModifyAlert)Delegate.Combine(newModifyAlert, value);
                    taskModifyAlert = Interlocked.CompareExchange<HLineModifyAlert>(ref hLineModifyAlert, value2, newModifyAlert);
                }
                while ((object)taskModifyAlert != (object)newModifyAlert);
            }
            remove
            {
                HLineModifyAlert taskModifyAlert = hLineModifyAlert;
                HLineModifyAlert newModifyAlert;
                do
                {
                    newModifyAlert = taskModifyAlert;
                    HLineModifyAlert value2 = (HLineModifyAlert)Delegate.Remove(newModifyAlert, value);
                    taskModifyAlert = Interlocked.CompareExchange<HLineModifyAlert>(ref hLineModifyAlert, value2, newModifyAlert);
                }
                while ((object)taskModifyAlert != (object)newModifyAlert);
            }
        }

        public ObservableCollection<PFLevelData> LstLevels
        {
            get { return pivotLevels; }
            set { pivotLevels = value; }
        }

        public string ChartBookExchange
        {
            get { return chartBookExchange; }
            set { chartBookExchange = value; }
        }

        public string ChartBookSubSelection
        {
            get { return chartBookSubSelection; }
            set { chartBookSubSelection = value; }
        }

        public string ChartBookMainSelection
        {
            get { return chartBookMainSelection; }
            set { chartBookMainSelection = value; }
        }

        public DoubleCollection DashStyle
        {
            get { return dashPattern; }
        }
        private ObservableCollectionEx<AlertList> _TradeAlertList = new ObservableCollectionEx<AlertList>();
        public ObservableCollection<ChartBooklet> octmpChartBooks = new ObservableCollection<ChartBooklet>();
        public ObservableCollection<ChartPage> octmpChartPages = new ObservableCollection<ChartPage>();
        public List<FontFamily> lstFont
        {
            get { return installedFonts; }
            set { installedFonts = value; }
        }
        private List<string> liOptionTypes = new List<string>();

        public GraphicSettings.ColorPicker clrPicker = new GraphicSettings.ColorPicker();

        private string stkRowObj = "-1";
        private string stkRowObjCaption = "-1";
        public object SelectedObject
        {
            get { return stateObject1; }
            set { stateObject1 = value; }
        }
        public object senderobj
        {
            get { return stateObject2; }
            set { stateObject2 = value; }
        }
        private CQueue<string[]> atoMessageQueue = new CQueue<string[]>("AlertTradeOrderMessageQueue");
        public List<AlertList> liDeleteAlert = new List<AlertList>();
        public List<AlertList> liAddAlert = new List<AlertList>();
        public List<string> liFuncType = new List<string>();
        private static string ReqId { set; get; }
        private ObservableCollection<ChartBooklet> octmpChartBks = new ObservableCollection<ChartBooklet>();
        private List<ChartPage> octmpChartPgs = new List<ChartPage>();

        private ObservableCollection<ToolMenus> _tbOCToolMenuItems = new ObservableCollection<ToolMenus>();

        public ObservableCollection<ToolMenus> tbOCToolMenuItems
        {
            get { return _tbOCToolMenuItems; }
            set { _tbOCToolMenuItems = value; }
        }

        private ObservableCollection<ToolMenus> _TbOcPreview = new ObservableCollection<ToolMenus>();

        public ObservableCollection<ToolMenus> TbOcPreview
        {
            get { return _TbOcPreview; }
            set { _TbOcPreview = value; }
        }

        #endregion
        static List<string> strIdentifier = new List<string>();
        public event SaveAlertHandler OnSaveAlert
        {
            add
            {
                SaveAlertHandler taskSaveAlert = saveAlertHandler;
                SaveAlertHandler newSaveAlert;
                do
                {
                    newSaveAlert = taskSaveAlert;
                    SaveAlertHandler value2 = (SaveAlertHandler)Delegate.Combine(newSaveAlert, value);
                    taskSaveAlert = Interlocked.CompareExchange<SaveAlertHandler>(ref saveAlertHandler, value2, newSaveAlert);
                }
                while ((object)taskSaveAlert != (object)newSaveAlert);

            }
            remove
            {
                SaveAlertHandler taskSaveAlert = saveAlertHandler;
                SaveAlertHandler newSaveAlert;
                do
                {
                    newSaveAlert = taskSaveAlert;
                    SaveAlertHandler value2 = (SaveAlertHandler)Delegate.Remove(newSaveAlert, value);
                    taskSaveAlert = Interlocked.CompareExchange<SaveAlertHandler>(ref saveAlertHandler, value2, newSaveAlert);
                }
                while ((object)taskSaveAlert != (object)newSaveAlert);

            }
        }
        public event DeleteAlertHandler OnDeleteAlert
        {
            add
            {
                DeleteAlertHandler taskDeleteAlert = deleteAlertHandler;
                DeleteAlertHandler newDeleteAlert;
                do
                {
                    newDeleteAlert = taskDeleteAlert;
                    DeleteAlertHandler value2 = (DeleteAlertHandler)Delegate.Combine(newDeleteAlert, value);
                    taskDeleteAlert = Interlocked.CompareExchange<DeleteAlertHandler>(ref deleteAlertHandler, value2, newDeleteAlert);
                }
                while ((object)taskDeleteAlert != (object)newDeleteAlert);
            }
            remove
            {
                DeleteAlertHandler taskDeleteAlert = deleteAlertHandler;
                DeleteAlertHandler newDeleteAlert;
                do
                {
                    newDeleteAlert = taskDeleteAlert;
                    DeleteAlertHandler value2 = (DeleteAlertHandler)Delegate.Remove(newDeleteAlert, value);
                    taskDeleteAlert = Interlocked.CompareExchange<DeleteAlertHandler>(ref deleteAlertHandler, value2, newDeleteAlert);
                }
                while ((object)taskDeleteAlert != (object)newDeleteAlert);
            }
        }
        public event OnAlertToTradeHandler OnAlertToTrade
        {
            add
            {
                OnAlertToTradeHandler taskAlertTrade = onAlertToTradeHandler;
                OnAlertToTradeHandler newAlertTrade;
                do
                {
                    newAlertTrade = taskAlertTrade;
                    OnAlertToTradeHandler value2 = (OnAlertToTradeHandler)Delegate.Combine(newAlertTrade, value);
                    taskAlertTrade = Interlocked.CompareExchange<OnAlertToTradeHandler>(ref onAlertToTradeHandler, value2, newAlertTrade);
                }
                while ((object)taskAlertTrade != (object)newAlertTrade);
            }
            remove
            {
                OnAlertToTradeHandler taskAlertTrade = onAlertToTradeHandler;
                OnAlertToTradeHandler newAlertTrade;
                do
                {
                    newAlertTrade = taskAlertTrade;
                    OnAlertToTradeHandler value2 = (OnAlertToTradeHandler)Delegate.Remove(newAlertTrade, value);
                    taskAlertTrade = Interlocked.CompareExchange<OnAlertToTradeHandler>(ref onAlertToTradeHandler, value2, newAlertTrade);
                }
                while ((object)taskAlertTrade != (object)newAlertTrade);
            }
        }
    }
}
