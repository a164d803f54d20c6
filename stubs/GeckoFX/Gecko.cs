// Plain stand-in for GeckoFX (Gecko.*), the Gecko browser control: a renderer that is not here, so the control draws nothing, a navigation only records its address and reports itself done, and no engine event is ever raised.
using System;
using System.Collections.Generic;
using Gecko.Certificates;
using Gecko.Events;
using Gecko.IO;

namespace Gecko
{
    public enum GeckoLoadFlags
    {
        None,
        BypassCache
    }

    public interface nsISupports
    {
    }

    public interface nsIPrintSettings
    {
        void SetPrinterNameAttribute(nsAString printerName);

        void SetPrintSilentAttribute(bool printSilent);

        void SetShowPrintProgressAttribute(bool showPrintProgress);
    }

    public interface nsIWebBrowserPrint
    {
        nsIPrintSettings GetGlobalPrintSettingsAttribute();

        void Print(nsIPrintSettings printSettings, object progressListener);
    }

    public interface nsILocalFileWin
    {
        void InitWithPath(nsAString filePath);
    }

    public sealed class nsAString : IDisposable
    {
        public nsAString(string value)
        {
        }

        public void Dispose()
        {
        }
    }

    public static class Xpcom
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>There is no engine to start here; only the state is kept.</summary>
        public static void Initialize(string binDirectory) => IsInitialized = true;

        public static T QueryInterface<T>(object instance) where T : class => instance as T;

        public static T CreateInstance<T>(string contractId) => throw new NotSupportedException("There is no Gecko engine to make " + contractId);
    }

    public static class GeckoPreferences
    {
        /// <summary>The user preferences, kept for this process only.</summary>
        public static Dictionary<string, object> User { get; } = new Dictionary<string, object>();
    }

    public class GeckoWindow
    {
        /// <summary>Null: no page is ever loaded.</summary>
        public nsISupports DomWindow => null;
    }

    public class GeckoWebBrowser : System.Windows.Forms.Control
    {
        public event EventHandler<GeckoNSSErrorEventArgs> NSSError;

        public event EventHandler<DomMouseEventArgs> DomClick;

        public event EventHandler<GeckoContextMenuEventArgs> ShowContextMenu;

        public event EventHandler<GeckoNavigatedEventArgs> Navigated;

        public Uri Url { get; private set; }

        public bool AllowPlugins { get; set; }

        public GeckoWindow Window { get; } = new GeckoWindow();

        public void Navigate(string url) => Navigate(url, GeckoLoadFlags.None, null, null);

        /// <summary>Takes the address as the current one and reports the navigation finished; nothing is fetched or drawn.</summary>
        public bool Navigate(string url, GeckoLoadFlags loadFlags, string referrer, MimeInputStream postData)
        {
            Url = new Uri(url);
            Navigated?.Invoke(this, new GeckoNavigatedEventArgs());
            return true;
        }
    }

    public class CertOverrideService
    {
        private static readonly CertOverrideService service = new CertOverrideService();

        public static CertOverrideService GetService() => service;

        public event EventHandler<CertOverrideEventArgs> ValidityOverride;

        /// <summary>Nothing checks certificates here, so there is nothing to override.</summary>
        public void RememberValidityOverride(Uri uri, Certificate certificate, CertOverride flags, bool temporary)
        {
        }
    }

    public class LauncherDialogEvent : EventArgs
    {
        public string Filename { get; set; }

        public HelperAppLauncher HelperAppLauncher { get; set; }
    }

    public class HelperAppLauncher
    {
        public void SaveToDisk(nsILocalFileWin file, bool rememberThisPreference)
        {
        }
    }

    public static class LauncherDialog
    {
        public static event EventHandler<LauncherDialogEvent> Download;
    }
}

namespace Gecko.Events
{
    public class GeckoNavigatedEventArgs : EventArgs
    {
    }

    public class GeckoContextMenuEventArgs : EventArgs
    {
    }

    public class DomMouseEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class CertOverrideEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class GeckoNSSErrorEventArgs : EventArgs
    {
        public Uri Uri { get; set; }

        public string Message { get; set; }

        public Certificate Certificate { get; set; }

        public bool Handled { get; set; }
    }
}

namespace Gecko.Certificates
{
    [Flags]
    public enum CertOverride
    {
        Untrusted = 1,
        Mismatch = 2,
        Time = 4
    }

    public class CertificateValidity
    {
        public DateTime NotBeforeLocalTime { get; set; }

        public DateTime NotAfterLocalTime { get; set; }
    }

    public class Certificate
    {
        public string IssuerName { get; set; }

        public string CommonName { get; set; }

        public string Organization { get; set; }

        public CertificateValidity Validity { get; set; } = new CertificateValidity();
    }
}

namespace Gecko.IO
{
    /// <summary>The body and headers of a post; nothing is sent here.</summary>
    public class MimeInputStream
    {
        public static MimeInputStream Create() => new MimeInputStream();

        public void SetData(string data)
        {
        }

        public void AddHeader(string name, string value)
        {
        }
    }
}
