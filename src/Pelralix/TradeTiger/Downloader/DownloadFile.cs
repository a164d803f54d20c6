/*
 * Fetches a remote list of over-the-air files, downloads each listed file into the OTA folder with
 * resume and MD5 checking, and records placed files in a local index. DownloadOTAFileInfo is the
 * entry point: it downloads the list, parses it into the shared static lsDownloadFileInfo, deletes
 * local files no longer listed, then calls DownloadFilesFromServer. That method runs
 * DownloadFileFromServer on each entry and retries failed entries once. It then passes the entries
 * marked complete to CreateAndUpdateReportUpdatesIndexFile, which copies or extracts them to their
 * final location and rewrites the index through GenerateIndexFileByListType. Each step filters on
 * DownloadInfo flags set by the step before, so the calls must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

#pragma warning disable 0168, 0219, 1591


namespace Pelralix.TradeTiger.Downloader
{
public static class DownloadFile {
		/// <summary>
		/// Raised with the list type just before that type's index file is rewritten with new
		/// lines.
		/// </summary>
		public static Action < eDownloadFileListType > OnChangeIntimation;

		/// <summary>
		/// Entries parsed from the downloaded list. Each run clears and replaces them, then the
		/// clean-up, download, retry and index steps all read whatever the list holds at that time.
		/// </summary>
		private static List < DownloadInfo > lsDownloadFileInfo = new List < DownloadInfo > ( );
		/// <summary>
		/// Local index of files already placed, kept in the OTA folder under the name in
		/// GeneralMessages.IndexDotTxt. GenerateIndexFileByListType writes it,
		/// IsFileAlreadyDownloaded reads it, and the folder clean-up spares it.
		/// </summary>
		private static string DownloadFilePath {
			get {
				return Path.Combine (FoldersPath.Reference.OtaDownloadFileListFolderPath, GeneralMessages.IndexDotTxt);
			}
		}

		/// <summary>
		/// The object parameter fits a thread-pool or timer callback. A boxed true passed as state
		/// forces every file to be fetched again, skipping the index and checksum shortcuts in
		/// DownloadFileFromServer; anything else, null included, counts as false. Web failures and
		/// other exceptions are reported through GeneralEvents rather than thrown.
		/// </summary>
		public static void DownloadOTAFileInfo (object state) {
			try {
				string downloadfileinfolink = WebLinks.OTADownloadFileInfoLink;
				// The list is emptied before the fetch, so if the fetch or parsing throws, the
				// shared list stays empty for this run.
				lsDownloadFileInfo.Clear ( );
				if (string.IsNullOrEmpty (downloadfileinfolink)) {
					GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadOTAFileInfo__DownloadFileInfoLinkIsEmpty);
				}
				// This setting is process-wide in ServicePointManager, so it also governs every
				// later request, including the per-file requests below.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				using (WebClient wc = new WebClient ( )) {
					wc.Credentials = CredentialCache.DefaultNetworkCredentials;
					// The list is saved to OtaDownloadFileListPath, overwriting the previous run's
					// copy, and ReadDownloadFileInfoFromFile reads that same path.
					wc.DownloadFile (new Uri (downloadfileinfolink), FoldersPath.Reference.OtaDownloadFileListPath);
					GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadOTAFileInfo__DownloadFileInfoFileDownload);
				}
				lsDownloadFileInfo = ReadDownloadFileInfoFromFile ( );
				// This runs after parsing so that files named by the new list survive. With an
				// empty list it deletes every other file in the folder.
				RemoveFilesFromIndexNotAvailableOnServer (FoldersPath.Reference.OtaDownloadFileListFolderPath, FoldersPath.Reference.OtaDownloadFileListPath);
				if (lsDownloadFileInfo.Count > 0) {
					bool? NoOfDownloadFail = state as bool?;
					DownloadFilesFromServer (NoOfDownloadFail != null ? (bool) NoOfDownloadFail : false);
				} else {
					GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadOTAFileInfo__NoFilesAvailableForDownload);
				}
			} catch (WebException webEx) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadOTAFileInfo__WebException, webEx);
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadOTAFileInfo__, ex);
			}
		}

		/// <summary>
		/// Each usable line holds display text, URL and hash separated by '|', and any fields past
		/// the third are ignored. Lines without '|' or with fewer than three fields are skipped. A
		/// missing file yields an empty list. An exception is reported and rethrown, and it ends up
		/// in the general catch of DownloadOTAFileInfo.
		/// </summary>
		private static List < DownloadInfo > ReadDownloadFileInfoFromFile ( ) {
			List < DownloadInfo > lsDownloadInfoInFiles = new List < DownloadInfo > ( );
			try {
				string filepath = FoldersPath.Reference.OtaDownloadFileListPath;
				if (!File.Exists (filepath))
					return lsDownloadInfoInFiles;
				using (StreamReader sr = File.OpenText (filepath)) {
					string strLine;
					while ((strLine = sr.ReadLine ( )) != null) {
						if (strLine.IndexOf ('|') > -1) {
							var arrayLine = strLine.Split ('|');
							if (arrayLine.Length > 2) {
								string fileURL = arrayLine[1];
								if (!string.IsNullOrEmpty (fileURL)) {
									// A URL carrying the GeneralMessages.polhashtagSlash marker
									// holds a placeholder name between the first '<' and the first
									// '>'. Only the loginid name, compared case-insensitively, is
									// replaced by Constants.LoginID; any other name stays in the
									// URL unchanged.
									if (fileURL.Contains (GeneralMessages.polhashtagSlash)) {
										int fileNameIndexStart = fileURL.IndexOf ('<') + 1;
										int fileNameIndexEnd = fileURL.IndexOf ('>');
										string specialPathName = fileURL.Substring (fileNameIndexStart, fileNameIndexEnd - fileNameIndexStart);
										if (string.Compare (specialPathName, eOTASpecialPath.loginid.ToString ( ), true) == 0) {
											fileURL = fileURL.Replace (GeneralMessages.polhashtagSlash + specialPathName + GeneralMessages.polhashtagSlashClose, Convert.ToString (Constants.LoginID));
										}
									}
								}
								DownloadInfo downloadInfoFromFile = new DownloadInfo ( );
								// The local name is the last URL segment after substitution, so
								// two entries whose URLs end in the same name share one local
								// file.
								if (!string.IsNullOrEmpty (fileURL))
									downloadInfoFromFile.LocalSavedLocation = Path.GetFileName (fileURL);
								downloadInfoFromFile.DownloadFileListtype = eDownloadFileListType.OTA;
								downloadInfoFromFile.DisplayFileInformation = arrayLine[0];
								downloadInfoFromFile.DownloadFileURL = fileURL;
								downloadInfoFromFile.LocalSaveFileDirectory = FoldersPath.Reference.OtaDownloadFileListFolderPath;
								// The hash is stored exactly as given. CompareFileChecksum
								// compares it case-sensitively against a lowercase hexadecimal
								// MD5, so only a lowercase value can match.
								downloadInfoFromFile.DownloadFileHashCode = arrayLine[2];
								lsDownloadInfoInFiles.Add (downloadInfoFromFile);
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_ReadDownloadFileInfoFromFile + downloadInfoFromFile.LocalSavedLocation);
							}
						}
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_ReadDownloadFileInfoFromFile__, ex);
				throw;
			}
			return lsDownloadInfoInFiles;
		}

		/// <summary>
		/// Deletes top-level files in the OTA folder whose names match no entry's
		/// LocalSavedLocation; subfolders are left alone. The downloaded list file and the local
		/// index are always kept, matched by exact full-path string. An error stops the loop and is
		/// reported, so later files stay in place.
		/// </summary>
		private static void RemoveFilesFromIndexNotAvailableOnServer (string localFileSavePath, string filePathToSaveReportUpdatesIndex) {
			try {
				DirectoryInfo directoryInfo = new DirectoryInfo (localFileSavePath);
				if (!directoryInfo.Exists)
					return;
				var fileInFolderLocally = directoryInfo.GetFiles ( );
				if (fileInFolderLocally.Length == 0)
					return;
				for (int i = 0; i < fileInFolderLocally.Length; i++) {
					if (fileInFolderLocally[i].FullName == filePathToSaveReportUpdatesIndex) {
						continue;
					}
					if (fileInFolderLocally[i].FullName == DownloadFilePath) {
						continue;
					}
					if (lsDownloadFileInfo.Count > 0) {
						if (lsDownloadFileInfo.FirstOrDefault (downInfo => fileInFolderLocally[i].Name == downInfo.LocalSavedLocation) != null) {
							continue;
						}
						File.Delete (fileInFolderLocally[i].FullName);
						GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__RemoveLocalFileNotAvailableOnServer + fileInFolderLocally[i].Name);
					} else {
						File.Delete (fileInFolderLocally[i].FullName);
						GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__RemoveLocalFileNotAvailableOnServerListEmpty + fileInFolderLocally[i].Name);
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__, ex);
			}
		}

		/// <summary>
		/// The same flag reaches every attempt, the retries included, so a forced run also forces
		/// the second pass. An exception from any step ends the whole sequence and is reported.
		/// </summary>
		private static void DownloadFilesFromServer (bool NoOfDownloadFail) {
			try {
				// First pass: one attempt per entry, in list order, each setting the flags that
				// the filters below read.
				foreach (DownloadInfo downloadInfo in lsDownloadFileInfo) {
					DownloadFileFromServer (downloadInfo, NoOfDownloadFail);
				} {
					// Second pass: each failed entry has its flags cleared and any partial file
					// removed, then it is fetched again once. Entries that fail again are not
					// retried.
					var lsFailedDownload = lsDownloadFileInfo.Where (downloadinfo => downloadinfo.IsFileDownloadFail == true).ToList ( );
					if (lsFailedDownload != null) {
						if (lsFailedDownload.Count > 0) {
							foreach (DownloadInfo downloadinfo in lsFailedDownload) {
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_RemoveFileFailedInSecondAttempt + downloadinfo.LocalSavedLocation);
								downloadinfo.IsFileDownloadFail = false;
								downloadinfo.IsFileDownloadSuccessful = false;
								// The local copy is removed so the retry starts from zero rather
								// than resuming from a partial or mismatched file.
								string filePath = Path.Combine (downloadinfo.LocalSaveFileDirectory, downloadinfo.LocalSavedLocation);
								if (File.Exists (filePath)) {
									File.Delete (filePath);
								}
								DownloadFileFromServer (downloadinfo, NoOfDownloadFail);
							}
						}
					} {
						// Picks entries at 100 percent or more that are not in progress and whose
						// IsFileDownloadSuccessful is still false. The download method sets that
						// flag when it deletes a file after a size or checksum mismatch.
						// IsFileAlreadyDownloaded marks entries in progress, so files already in
						// the index are not placed again.
						var lsErrorDownloadFileInfo = lsDownloadFileInfo.Where (downloadinfo => (!downloadinfo.IsFileDownloadInProgress && downloadinfo.DownloadPercantage >= 100 && !downloadinfo.IsFileDownloadSuccessful)).ToArray ( );
						if (lsErrorDownloadFileInfo != null && lsErrorDownloadFileInfo.Count ( ) > 0) {
							CreateAndUpdateReportUpdatesIndexFile (lsErrorDownloadFileInfo);
						}
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFilesFromServer__, ex);
			}
		}

		/// <summary>
		/// For each OTA entry, puts the downloaded file at its LocalFilePath, extracting it when
		/// its extension equals GeneralMessages.BroadcastZip. It then builds one index line per
		/// entry from exchange time, LocalFilePath and hash, joined with
		/// GeneralMessages.PipeSeparator. An extraction or copy error for an archive is reported
		/// and that entry still gets its line; any other error ends the method.
		/// </summary>
		private static void CreateAndUpdateReportUpdatesIndexFile (DownloadInfo [] arrayToDownloadInfo) {
			try {
				if (arrayToDownloadInfo == null)
					return;
				Dictionary < eDownloadFileListType, string > dictDownloadInfoFileList = new Dictionary < eDownloadFileListType, string > ( );
				StringBuilder sbReport = new StringBuilder ( );
				foreach (DownloadInfo downloadInfo in arrayToDownloadInfo) {
					if (downloadInfo == null || downloadInfo.IsFileDownloadSuccessful)
						return;
					if (downloadInfo.DownloadFileListtype == eDownloadFileListType.OTA) {
						if (!string.IsNullOrEmpty (downloadInfo.LocalSavedLocation)) {
							// The extension test is case-sensitive, so an archive whose extension
							// differs only in case is copied as one file instead of extracted.
							if (string.Compare (Path.GetExtension (downloadInfo.LocalSavedLocation), GeneralMessages.BroadcastZip) == 0) {
								// Extraction goes to a scratch folder under the download
								// directory, and the finally block deletes it whether or not
								// extraction and copying succeed.
								string pathPerFixWithExtract = Path.Combine (downloadInfo.LocalSaveFileDirectory, GeneralMessages.ExtractFolder);
								DirectoryInfo directoryInfo = null;
								if (Directory.Exists (pathPerFixWithExtract))
									directoryInfo = Directory.CreateDirectory (pathPerFixWithExtract);
								try {
									if (GeneralServices.ExtractFileToDirectory (Path.Combine (downloadInfo.LocalSaveFileDirectory, downloadInfo.LocalSavedLocation), pathPerFixWithExtract, string.Empty)) {
										var filesAfterExtra = Directory.GetFiles (pathPerFixWithExtract);
										var dirAfterExtra = Directory.GetDirectories (pathPerFixWithExtract);
										// The destination is the folder that contains the entry's
										// LocalFilePath; it is created if missing.
										string pathToArchivePerFix = Path.GetDirectoryName (downloadInfo.LocalFilePath);
										if (!Directory.Exists (pathToArchivePerFix)) {
											DirectoryInfo directoryInfoCreatedToArchive = Directory.CreateDirectory (pathToArchivePerFix);
										}
										bool isSingleFolderCopied = false;
										// If the archive unpacked to one folder and nothing else,
										// and that folder shares the archive's name without
										// extension, its contents go straight into the
										// destination. For example, archive R holding only R\a.txt
										// yields destination\a.txt rather than
										// destination\R\a.txt.
										if (filesAfterExtra.Length == 0 && dirAfterExtra.Length == 1) {
											if (string.Compare (Path.GetFileName (dirAfterExtra [0]), Path.GetFileNameWithoutExtension (downloadInfo.LocalSavedLocation)) == 0) {
												var fileList = Directory.GetFiles (dirAfterExtra [0]);
												var dirList = Directory.GetDirectories (dirAfterExtra [0]);
												foreach (var doc in fileList) {
													// Files are copied with overwrite. Folders are moved
													// out of the scratch area, and each one fully
													// replaces any same-named folder in the destination.
													File.Copy (doc, Path.Combine (pathToArchivePerFix, Path.GetFileName (doc)), true);
												}
												foreach (var subFolder in dirList) {
													var pathToSubfolder = Path.Combine (pathToArchivePerFix, Path.GetFileName (subFolder));
													if (Directory.Exists (pathToSubfolder))
														Directory.Delete (pathToSubfolder, true);
													Directory.Move (subFolder, pathToSubfolder);
												}
												isSingleFolderCopied = true;
											}
										}
										if (!isSingleFolderCopied) {
											foreach (var doc in filesAfterExtra) {
												File.Copy (doc, Path.Combine (pathToArchivePerFix, Path.GetFileName (doc)), true);
											}
											foreach (var subFolder in dirAfterExtra) {
												var pathToSubfolder = Path.Combine (pathToArchivePerFix, Path.GetFileName (subFolder));
												if (Directory.Exists (pathToSubfolder))
													Directory.Delete (pathToSubfolder, true);
												Directory.Move (subFolder, pathToSubfolder);
											}
										}
									} else {
										GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_CreateAndUpdateReportUpdatesIndexFile__ExtractFailed + downloadInfo.LocalSavedLocation + GeneralMessages.url_Delimiter);
									}
								} catch (Exception ex) {
									GeneralEvents.Reference.InvokeEvents (GeneralMessages._Error_Occured_While_creating_OTA_Archive_Folders, ex);
								} finally {
									if (Directory.Exists (pathPerFixWithExtract))
										Directory.Delete (pathPerFixWithExtract, true);
								}
							} else {
								string filePathToSaveReportUpdatesIndex = Path.GetDirectoryName (downloadInfo.LocalFilePath);
								if (!Directory.Exists (filePathToSaveReportUpdatesIndex)) {
									DirectoryInfo directoryInfoCreated = Directory.CreateDirectory (filePathToSaveReportUpdatesIndex);
								}
								File.Copy (Path.Combine (downloadInfo.LocalSaveFileDirectory, downloadInfo.LocalSavedLocation), downloadInfo.LocalFilePath, true);
							}
							// The builder is refilled with the lines gathered so far before the
							// new line is added, so after three entries the dictionary value holds
							// all three lines.
							sbReport.Clear ( );
							if (dictDownloadInfoFileList.ContainsKey (eDownloadFileListType.OTA))
								sbReport.AppendLine (dictDownloadInfoFileList [eDownloadFileListType.OTA]);
							StringBuilder sbAppendDownload = sbReport.AppendLine (string.Concat (Constants.ExchangeTime.ToString ( ), GeneralMessages.PipeSeparator, downloadInfo.LocalFilePath, GeneralMessages.PipeSeparator, downloadInfo.DownloadFileHashCode));
							dictDownloadInfoFileList [eDownloadFileListType.OTA] = sbReport.ToString ( );
						}
					}
				}
				// Only the OTA key is ever added above, so this loop runs at most once.
				foreach (var keyValue in dictDownloadInfoFileList) {
					OnChangeIntimation.Invoke (keyValue.Key);
					string content = keyValue.Value;
					if (!string.IsNullOrEmpty (content)) {
						GenerateIndexFileByListType (eDownloadFileListType.OTA, content);
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_CreateAndUpdateReportUpdatesIndexFile__, ex);
			}
		}

		/// <summary>
		/// Makes one attempt to bring an entry's file into the OTA folder. Unless forced, it skips
		/// entries found in the local index and keeps an existing file whose MD5 matches. Otherwise
		/// a plain request reads the full remote length: a larger local file is deleted, an equal
		/// one is verified, and a shorter one is resumed with a ranged request. Failures set
		/// IsFileDownloadFail, which drives the retry. A deletion after a size or checksum mismatch
		/// also sets IsFileDownloadSuccessful, which keeps the entry out of the index step.
		/// </summary>
		private static void DownloadFileFromServer (DownloadInfo downloadInfo, bool NoOfDownloadFail) {
			try {
				Stream resStream = null;
				Stream fs = null;
				HttpWebRequest httpWebRequest = null;
				HttpWebResponse httpWebResponse = null;
				try {
					if (!NoOfDownloadFail) {
						if (IsFileAlreadyDownloaded (downloadInfo))
							return;
					}
					string filePath = Path.Combine (downloadInfo.LocalSaveFileDirectory, downloadInfo.LocalSavedLocation);
					// A forced run, or one with no local file, deletes the path first; File.Delete
					// does nothing for a missing file. An existing file with a differing checksum
					// is kept and reopened below in append mode for resuming.
					if (File.Exists (filePath) && !NoOfDownloadFail) {
						if (CompareFileChecksum (filePath, downloadInfo)) {
							downloadInfo.IsFileDownloadInProgress = false;
							downloadInfo.DownloadPercantage = 100;
							GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__FileAlreadyExistsSkipped + downloadInfo.LocalSavedLocation);
							return;
						}
					} else {
						File.Delete (filePath);
					}
					if (!File.Exists (filePath)) {
						fs = new FileStream (filePath, FileMode.Create, FileAccess.Write, FileShare.None);
					} else {
						fs = new FileStream (filePath, FileMode.Append, FileAccess.Write, FileShare.None);
					}
					// This request is kept for the ranged fetch. The second request just below
					// only learns the full remote length.
					httpWebRequest = (HttpWebRequest) HttpWebRequest.Create (downloadInfo.DownloadFileURL);
					// Caching is disabled so the lengths compared below come from the server.
					// Timeout, 60000 ms or one minute, bounds GetResponse but not the later stream
					// reads.
					httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy (System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
					httpWebRequest.Timeout = 60000;
					httpWebRequest.UserAgent = Downloader.UserAgent (httpWebRequest);
					httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
					try {
						HttpWebRequest httpWebRequest1 = (HttpWebRequest) HttpWebRequest.Create (downloadInfo.DownloadFileURL);
						httpWebRequest1.CachePolicy = new System.Net.Cache.RequestCachePolicy (System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
						httpWebRequest1.Timeout = 60000;
						httpWebRequest1.UserAgent = Downloader.UserAgent (httpWebRequest1);
						httpWebRequest1.Credentials = CredentialCache.DefaultCredentials;
						httpWebResponse = (HttpWebResponse) httpWebRequest1.GetResponse ( );
						// With 12,000 bytes on disk and a remote length of 10,000, the local file
						// is deleted and the entry fails. With 10,000 on both sides, the file is
						// checked as complete. With 4,000 on disk, control falls through to a
						// range request starting at byte 4,000.
						if (httpWebResponse.ContentLength < fs.Length) {
							if (httpWebResponse != null)
								httpWebResponse.Close ( );
							if (fs != null)
								fs.Close ( );
							if (File.Exists (filePath)) {
								File.Delete (filePath);
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__CompleteFileDownloadAlreadyCompleteAndDeleted + downloadInfo.LocalSavedLocation);
							}
							downloadInfo.IsFileDownloadFail = true;
							downloadInfo.IsFileDownloadSuccessful = true;
							return;
						} else if (httpWebResponse.ContentLength == fs.Length) {
							fs.Close ( );
							// The write time comes from a response header parsed with a fixed
							// format in the invariant culture. A missing or differently formatted
							// header throws, and the catch below then deletes the file and fails
							// the entry.
							File.SetLastWriteTime (filePath, DateTime.ParseExact (httpWebResponse.Headers [GeneralMessages.ParseMessage],
								GeneralMessages.DateFormatInHeaderResponse, System.Globalization.CultureInfo.InvariantCulture));
							if (CompareFileChecksum (filePath, downloadInfo)) {
								downloadInfo.IsFileDownloadInProgress = false;
								downloadInfo.DownloadPercantage = 100;
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__CompleteFileDownloading + downloadInfo.LocalSavedLocation);
							} else {
								if (fs != null)
									fs.Close ( );
								if (File.Exists (filePath)) {
									File.Delete (filePath);
									GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__CompleteFileDownloadAndDeleted + downloadInfo.LocalSavedLocation);
								}
								downloadInfo.IsFileDownloadFail = true;
								downloadInfo.IsFileDownloadSuccessful = true;
							}
							return;
						}
						if (httpWebResponse != null)
							httpWebResponse.Close ( );
						// AddRange with one value requests everything from that offset to the end,
						// so this response's ContentLength is the remaining byte count.
						httpWebRequest.AddRange (fs.Length);
						httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse ( );
						if (fs.Length >= 0) {
							if (httpWebResponse.ContentLength + fs.Length > fs.Length) {
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.File + downloadInfo.LocalSavedLocation + GeneralMessages.DownloadFile_DownloadFileFromServer__ExpectedSizeNotMatching + httpWebResponse.ContentLength + GeneralMessages.DownloadFile_DownloadFileFromServer__FileSaveSizeIs + fs.Length);
							}
						}
					} catch (Exception exHead) {
						GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer__HeadException, exHead);
						GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__ExceptionOccuredWhileDownloadTheFileOnServerSo + downloadInfo.LocalSavedLocation +
							GeneralMessages.DownloadFile_DownloadFileFromServer__StoredDownloadPercentageIs +
							downloadInfo.TotalFileSizeInMB + GeneralMessages.DownloadFile_DownloadFileFromServer__RemoteFileLengthIs + (fs != null && fs.CanSeek ? fs.Length.ToString ( ) : string.Empty));
						string filepath = Path.Combine (downloadInfo.LocalSaveFileDirectory, downloadInfo.LocalSavedLocation);
						if (httpWebResponse != null)
							httpWebResponse.Close ( );
						if (fs != null)
							fs.Close ( );
						if (File.Exists (filepath)) {
							File.Delete (filepath);
							GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__FileDownloadExceptionFileNAmeDeleted + downloadInfo.LocalSavedLocation);
						}
						downloadInfo.IsFileDownloadFail = true;
						downloadInfo.IsFileDownloadInProgress = false;
						downloadInfo.DownloadPercantage = 0;
						return;
					}
					resStream = httpWebResponse.GetResponseStream ( );
					// Data is copied in 20,480-byte chunks, and the percentage is updated after
					// each write.
					byte [] buffer = new byte [20 * 1024];
					int byteSize = 0;
					// With 4,000 bytes on disk and 6,000 remaining, totalFileSize is 10,000. After
					// 1,000 more bytes, fs.Length is 5,000 and the percentage is 50.
					// TotalFileSizeInMB holds the total divided by 1024 and rounded.
					var TotalBytesDownloaded = (double) fs.Length;
					var totalFileSize = (double) (TotalBytesDownloaded + httpWebResponse.ContentLength);
					downloadInfo.TotalFileSizeInMB = Math.Round (totalFileSize / 1024d);
#pragma warning disable 0168
					int i = 0;
					while (true) {
						try {
							while ((byteSize = resStream.Read (buffer, 0, buffer.Length)) > 0) {
								fs.Write (buffer, 0, byteSize);
								downloadInfo.DownloadPercantage = Convert.ToInt32 (Math.Round (fs.Length / totalFileSize * 100d));
							}
							break;
						} catch (WebException ioEx) {
							GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer___ServerAlsodwnloaded, ioEx);
							if (i < 3) {
								i++;
							} else {
								downloadInfo.IsFileDownloadFail = true;
								break;
							}
						} catch (ThreadAbortException thEx) {
							fs.Close ( );
							httpWebResponse.Close ( );
							downloadInfo.IsFileDownloadFail = true;
							GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer___DownloadProcessAbortException, thEx);
							break;
						} catch (Exception ex) {
							downloadInfo.IsFileDownloadFail = true;
							GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer___DownloadProcessException, ex);
							break;
						}
					}
#pragma warning restore 0168
					// However the loop ended, the bytes on disk must equal the resume offset plus
					// the ranged length. Otherwise the file is deleted, so a broken resume is not
					// kept for the next run.
					if (httpWebResponse.ContentLength + TotalBytesDownloaded != fs.Length) {
						GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.File + filePath + GeneralMessages.DownloadFile_DownloadFileFromServer__ActualRemoteFileSizeNotMatchingWithExpected + httpWebResponse.ContentLength + GeneralMessages.DownloadFile_DownloadFileFromServer__ActualFileSaveSizeIs + fs.Length);
						fs.Close ( );
						File.Delete (filePath);
						downloadInfo.IsFileDownloadFail = true;
						downloadInfo.IsFileDownloadSuccessful = true;
					} else {
						fs.Flush ( );
						fs.Close ( );
						// The write time is set only after the checksum passes. If the header
						// parse fails here, the general catch flags the entry, and the second pass
						// deletes and fetches it again.
						if (CompareFileChecksum (filePath, downloadInfo)) {
							downloadInfo.IsFileDownloadInProgress = false;
							downloadInfo.DownloadPercantage = 100;
							File.SetLastWriteTime (filePath, DateTime.ParseExact (httpWebResponse.Headers [GeneralMessages.ParseMessage],
								GeneralMessages.DateFormatInHeaderResponse, System.Globalization.CultureInfo.InvariantCulture));
							GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__FileDownloadComplete + downloadInfo.LocalSavedLocation);
						} else {
							if (fs != null)
								fs.Close ( );
							if (File.Exists (filePath)) {
								File.Delete (filePath);
								GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_DownloadFileFromServer__FileDownloadChecksumMismatchDeleted + downloadInfo.LocalSavedLocation);
							}
							downloadInfo.IsFileDownloadFail = true;
							downloadInfo.IsFileDownloadSuccessful = true;
						}
					}
				} catch (WebException webEx) {
					GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer__WebException, webEx);
					if (webEx.Status == WebExceptionStatus.ProtocolError) {
						string filepath = Path.Combine (downloadInfo.LocalSaveFileDirectory, downloadInfo.LocalSavedLocation);
						if (File.Exists (filepath)) {
							if (fs != null)
								fs.Close ( );
							File.Delete (filepath);
						}
						downloadInfo.IsFileDownloadFail = true;
						downloadInfo.IsFileDownloadInProgress = false;
						downloadInfo.DownloadPercantage = 0;
					}
				} catch (Exception ex) {
					downloadInfo.IsFileDownloadFail = true;
					GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer__, ex);
				} finally {
					if (httpWebResponse != null)
						httpWebResponse.Close ( );
					if (resStream != null)
						resStream.Close ( );
					if (fs != null)
						fs.Close ( );
				}
			} catch (Exception ex) {
				downloadInfo.IsFileDownloadFail = true;
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_DownloadFileFromServer__, ex);
			}
		}

		/// <summary>
		/// Returns true when any shared entry has IsFileDownloadSuccessful set, which
		/// DownloadFileFromServer does when it deletes a file after a size or checksum mismatch. An
		/// exception while checking also returns true.
		/// </summary>
		private static bool IsAnyDownloadFail ( ) {
			try {
				return lsDownloadFileInfo.Any (downloadinfo => downloadinfo.IsFileDownloadSuccessful == true);
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_IsAnyDownloadFail__, ex);
			}
			return true;
		}

		/// <summary>
		/// Looks in the local index for a line whose second field equals the entry's LocalFilePath
		/// and whose third equals its hash, both compared case-sensitively. A match marks the entry
		/// in progress, which keeps it out of the index step. A null entry, a missing index, a
		/// non-OTA type or a read error all return false.
		/// </summary>
		private static bool IsFileAlreadyDownloaded (DownloadInfo downloadInfo) {
			try {
				if (downloadInfo == null) {
					GeneralEvents.Reference.InvokeEvents (null, GeneralMessages.DownloadFile_IsFileAlreadyDownloaded__DownloadInfoIsNull);
					return false;
				}
				if (downloadInfo.DownloadFileListtype == eDownloadFileListType.OTA) {
					string path = DownloadFilePath;
					if (File.Exists (path)) {
						using (FileStream fs = new FileStream (path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
							using (StreamReader sr = new StreamReader (fs, Encoding.UTF8)) {
								string strLine;
								while ((strLine = sr.ReadLine ( )) != null) {
									// Splitting on each character of GeneralMessages.PipeSeparator
									// matches the separator that
									// CreateAndUpdateReportUpdatesIndexFile uses to build these
									// lines.
									string [] splittedElement = strLine.Split (GeneralMessages.PipeSeparator.ToCharArray ( ));
									if (splittedElement != null && splittedElement.Length > 2) {
										string alreadyDownloadFilePath = splittedElement [1];
										string alreadyDownloadFileHashCode = splittedElement [2];
										if (string.Compare (alreadyDownloadFilePath, downloadInfo.LocalFilePath) == 0) {
											if (string.Compare (alreadyDownloadFileHashCode, downloadInfo.DownloadFileHashCode) == 0) {
												downloadInfo.IsFileDownloadInProgress = true;
												return true;
											}
										}
									}
								}
							}
						}
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_IsFileAlreadyDownloaded__, ex);
			}
			return false;
		}

		/// <summary>
		/// A null checksum from GetFileChecksum never equals a non-null stored hash, so an
		/// unreadable file counts as a mismatch.
		/// </summary>
		private static bool CompareFileChecksum (string downloadedFilePath, DownloadInfo downloadInfo) {
			try {
				return string.Compare (GetFileChecksum (downloadedFilePath), downloadInfo.DownloadFileHashCode) == 0;
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_IsDownloadedFileConatinsInIndexFile__, ex);
			}
			return false;
		}

		/// <summary>
		/// Returns the MD5 of the whole file as 32 lowercase hexadecimal characters, with
		/// BitConverter's dashes removed, or null when the file cannot be opened or read.
		/// </summary>
		private static string GetFileChecksum (string filePath) {
			try {
				using (MD5 md5 = MD5.Create ( )) {
					using (FileStream fileStream = File.OpenRead (filePath)) {
						return BitConverter.ToString (md5.ComputeHash (fileStream)).Replace ("-", "").ToLower ( );
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeEvents (GeneralMessages.DownloadFile_GetIndexFileLocalPath__, ex);
			}
			return null;
		}

		/// <summary>
		/// Merges new index lines into the index file. Old lines whose path field appears in the
		/// new content are dropped, and the rest follow the new content. For example, old lines
		/// (t1, A, h1) and (t1, B, h2) with new line (t2, A, h3) become (t2, A, h3) then (t1, B,
		/// h2). Errors are reported through InvokeErrorEvents.
		/// </summary>
		private static void GenerateIndexFileByListType (eDownloadFileListType eListType, string content) {
			string filePath = GetFilePathByEachListType (eListType);
			try {
				if (File.Exists (filePath)) {
					// The attributes are reset first because each write leaves the file hidden and
					// read-only, and the read-only flag would make the delete below fail.
					File.SetAttributes (filePath, FileAttributes.Normal);
					string [] existingfileContents = File.ReadAllLines (filePath);
					// An index file that exists but has no lines is treated as holding no old
					// lines, and the new content is still written.
					if (existingfileContents == null || existingfileContents.Length == 0)
						existingfileContents = new string [0];
					List < string > lsFileContent = existingfileContents.ToList ( );
					foreach (string eachLine in existingfileContents) {
						if (!string.IsNullOrEmpty (eachLine)) {
							if (eListType == eDownloadFileListType.OTA) {
								string [] splitElementsInEachLine = eachLine.Split (GeneralMessages.PipeSeparator.ToArray ( ));
								if (splitElementsInEachLine.Length > 2) {
									string folderPathInEachLine = splitElementsInEachLine [1];
									// The test is a substring search over the whole new content,
									// not a comparison with a single field.
									if (content.Contains (folderPathInEachLine)) {
										bool isUrlRemoved = lsFileContent.Remove (eachLine);
									}
								}
							}
						}
					}
					StringBuilder sb = new StringBuilder (content);
					foreach (string eachLine in lsFileContent) {
						sb.AppendLine (eachLine);
					}
					content = sb.ToString ( );
					// The file is deleted first because FileMode.CreateNew below throws if the
					// file already exists.
					File.Delete (filePath);
				} 
				{
					using (FileStream fs = new FileStream (filePath, FileMode.CreateNew)) {
						// The content is written as UTF-8, so non-ASCII characters in a path are
						// kept.
						byte[] writableContent = Encoding.UTF8.GetBytes (content);
						fs.Write (writableContent, 0, writableContent.Length);
					}
					File.SetAttributes (filePath, File.GetAttributes (filePath) | FileAttributes.Hidden | FileAttributes.ReadOnly);
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeErrorEvents (null, GeneralMessages.DownloadFile_GenerateIndexFileByListType__ErrorMessage + ex.GetExceptionDetails ( ) + GeneralMessages.StackTrace + ex.GetStackTrace ( ));
			}
		}

		/// <summary>
		/// Only the OTA type has an index path; any other type returns null.
		/// </summary>
		private static string GetFilePathByEachListType (eDownloadFileListType eListType) {
			try {
				if (eListType == eDownloadFileListType.OTA) {
					return DownloadFilePath;
				}
			} catch (Exception ex) {
				GeneralEvents.Reference.InvokeErrorEvents (null, GeneralMessages.DownloadFile_GetFilePathByEachListType__PathWithMessage + ex.GetExceptionDetails ( ) + GeneralMessages.StackTrace + ex.GetStackTrace ( ));
			}
			return null;
		}
	}
}
