using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;
using NSpring.Logging;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using System.Threading;

namespace Pelralix.TradeTiger
{
    public partial class App : Application
    {
        public static SplashScreenWindow splashWindow;
        static DateTime dt = DateTime.Now;
        private bool _contentLoaded;
        static App()
        {
            
        }

        private StringBuilder dotsCount = new StringBuilder(".");

        public App()
        {
            var logFileName = AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder +  @"\" + Constants.LogFileName + DateTime.Now.ToString("ddMMyyyy") + Constants.LogFileExtension;

            if (Constants.AppID == Constants.AppIDs.FT)
            {
                logFileName = AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder + @"\" + Constants.LogFileNameFt + DateTime.Now.ToString("ddMMyyyy") + Constants.LogFileExtension;
            }
            Logger.Logger.AddFileStream(AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder + @"\" + "Startup/StartupLogs" + DateTime.Now.ToString("ddMMyyyy") + Constants.LogFileExtension, 256);
            Logger.Logger.AddFileStream(logFileName, 256);
            Constants.LogFileName = logFileName;

            GeneralEvents.Reference.OnLogger += new GeneralEvents.OnLoggerHandler(WriteLogger);
            GeneralEvents.Reference.OnActivityLogger += new GeneralEvents.OnActivityLoggerHandler(WriteActivityLogger);

            StrategyMasterLogger.AddFileStream(AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder + @"Strategy/StrategyMasterLogger" + DateTime.Now.ToString("ddMMyyyy") + Constants.LogStrategyFileExtension, 1024);
            AmiStrategyMasterLogger.AddFileStream(AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder + @"Strategy/AmiStrategyMasterLogger" + DateTime.Now.ToString("ddMMyyyy") + Constants.LogStrategyFileExtension, 1024);

            Logger.Logger.Startup("");

            _ = Segregation.IsBracketEnabled;

            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;

            Constants.tradetigerVersion = new Version(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            bool writeAppLog = RegDB.getRegInt3(RegDB.getRegString("IsTradeLogWriteinFiles"), ref Constants.IsTradeLogWriteinFiles);
            bool numberFormatDisable = RegDB.getRegInt3(RegDB.getRegString("IsSnapNumberFormatDisabled"), ref Constants.IsSnapNumberFormatDisabled);
            bool optimumUpdateEnabled = RegDB.getRegInt3(RegDB.getRegString("IsOptimumUpdateEnabled"), ref Constants.IsOptimumUpdateEnabled);
            bool snapColorDisable = RegDB.getRegInt3(RegDB.getRegString("IsSnapColorDisabled"), ref Constants.IsSnapColorDisabled);
            bool verboseLogLineCount = RegDB.getRegInt2(RegDB.getRegString("VerboseLogLineCount"), ref Constants.VerboseLogLineCount);
            String isServerDateTime = RegDB.getRegString("IsServerDateTime");
            if (!String.IsNullOrEmpty(isServerDateTime))
            {
                RegDB.getRegInt3(isServerDateTime, ref Constants.IsServerDateTime);
            }

            splashWindow = new SplashScreenWindow();
            splashWindow.Show();
            Thread.CurrentThread.CurrentCulture = Constants.AppCulterInfo;

            Current.Exit += Current_Exit;
        }

        void WriteActivityLogger(Constants.Server server, OrderReportHeader logData, string displayMessage)
        {
            var filename = BackupOldLoggerFiles.addFileHeader(server, logData, displayMessage);

            if (!String.IsNullOrEmpty(filename))
            {
                Logger.Logger.AddFileStream(server, filename);
            }
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;

            Logger.Logger.WriteLogFile(e);
            if (e.Exception.GetType() == typeof(System.Threading.ThreadAbortException))
                return;

            Logger.Logger.WriteLogFile(e.Exception.Message + " --> Stack Trace = " + e.Exception.StackTrace);
            if (e.Exception.InnerException != null)
                Logger.Logger.WriteLogFile(e.Exception.InnerException.Message + " --> Stack Trace = " + e.Exception.InnerException.StackTrace);
        }

        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            try
            {
                StringBuilder sb = dotsCount.Append(".");
                if (splashWindow != null)
                {
                    splashWindow.txtLoading.Text = dotsCount.ToString();
                }
                if (dotsCount.Length > 45)
                {
                    dotsCount.Clear();
                    dotsCount.Append(".");
                }
            }
            catch(InvalidOperationException invalidOPException)
            {
                Logger.Logger.WriteLogFile("Exception in " + "CurrentDomain_AssemblyLoad", invalidOPException);
            }
            catch (Exception exp)
            {
                Logger.Logger.WriteLogFile(exp);
            }
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Logger.WriteLogFile("Appdelegate Excep = " + Thread.CurrentThread.Name + " App version = "+ sender +" "+ e);
        }

        void Current_Exit(object sender, ExitEventArgs e)
        {
            Logger.Logger.StopFileStream();
            Logger.Logger.CloseStreamWriter(Constants.logWriter);
        }

        void WriteLogger(object o, string message, Level logLevel)
        {
            if (logLevel == Level.Exception)
                Logger.Logger.WriteLogFile(message);

            else if (logLevel == Level.Warning)
                Logger.Logger.WriteToLogWarning(message);

            else if (logLevel == Level.Info)
                Logger.Logger.WriteToLogInfo(message);

            else if (logLevel == Level.Debug)
                Logger.Logger.WriteToLogDebug(message);

            else if (logLevel == Level.Verbose)
                Logger.Logger.WriteToLogVerbose(message);

            else
                Logger.Logger.WriteLogFile(message);

        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/TradeTiger;v2.6.9.6;component/app.xaml", System.UriKind.Relative);


            #line 1 "..\..\..\App.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        [System.STAThreadAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public static void Main() {
            
            TradeTiger.App app = new TradeTiger.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
