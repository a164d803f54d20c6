/*
 * Starts an asynchronous web client download of one file to a local path and forwards its progress
 * and completion to subscribers. DownloadFile takes the parent folder from the destination path,
 * creates it, starts the transfer and returns at once. Progress percentages go to
 * OnDownloadPercentage, and completion reports true unless the download was cancelled. Errors go
 * to the shared exception handler, with a message taken from the string table.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.IO;
using Pelralix.TradeTiger.Global;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Downloader
{
    public class FileDownloader : IDisposable  
    {

        #region |  Properties  |

        /// <summary>
        /// Backing delegates for the two events. The explicit add/remove accessors combine handlers
        /// into these fields, and the web client callbacks invoke them.
        /// </summary>
        private Action<int> m_OnDownloadPercentage;
        private Action<bool> m_OnDownloadCompleted;

        public event Action<int> OnDownloadPercentage
        {
            add { m_OnDownloadPercentage += value; }
            remove { m_OnDownloadPercentage -= value; }
        }

        public event Action<bool> OnDownloadCompleted
        {
            add { m_OnDownloadCompleted += value; }
            remove { m_OnDownloadCompleted -= value; }
        }
        #endregion


        #region |  Private  |

        public void DownloadFile(string source, string destinationFile)
        {
            try
            {
                string _ParentDirPath;
                // Expects a backslash-separated path, e.g. C:\Data\a.zip gives C:\Data. A path
                // with no backslash makes LastIndexOf return -1, so Substring throws and control
                // lands in the catch.
                _ParentDirPath = destinationFile.Substring(0, destinationFile.LastIndexOf('\\'));

                if (!Utility.IsDirectoryExists(_ParentDirPath))
                {
                    System.IO.DirectoryInfo _DirInfo = Utility.GetDirectoryInfo(_ParentDirPath);
                }

                Utility.CreateDirectory(_ParentDirPath);

                using (WebClient _Client = Utility.GetWebClient())
                {
                    _Client.DownloadFileCompleted += FileDownloadCompleted;
                    _Client.DownloadProgressChanged += FileDownloadProgressChanged;
                    string _DestinationFile = destinationFile;

                    // Returns without waiting for the transfer. Results arrive later through the
                    // two handlers attached above.
                    _Client.DownloadFileAsync(new Uri(source), _DestinationFile);
                }
            }
            catch (Exception _Ex)
            {
                GeneralEvents.Reference.FireExceptionHandler(StringTable.Get(3994), _Ex);
            }
        }

        #endregion

        #region |  Events  |

        private void FileDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (m_OnDownloadPercentage != null)
                m_OnDownloadPercentage(e.ProgressPercentage);
        }

        /// <summary>
        /// Completion is signalled before any error is reported. Its flag reflects only
        /// cancellation, so a download that failed with e.Error set still reports true.
        /// </summary>
        private void FileDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (m_OnDownloadCompleted != null)
                m_OnDownloadCompleted(!e.Cancelled);
            if (e.Error != null)
                GeneralEvents.Reference.FireExceptionHandler(StringTable.Get(4075), e.Error);
        }


        #endregion


        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion
    }
}
