/*
 * Keeps a process-wide set of order ids in memory, reached through a lazily created singleton, and
 * can reload that set from the current day's file on disk. Ids are added, checked and removed
 * through a dictionary; Add stores true as each value, and lookups use only the keys.
 * DeSerializeOrderIds replaces the whole set with the stored one, but only when a matching .ok
 * marker file exists, and afterwards deletes the data file. Most methods catch and log their
 * exceptions instead of throwing them, so failures show only in the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;

namespace Pelralix.TradeTiger.Global
{
    public sealed class PbOrders : IDisposable
    {
        private static PbOrders pbOrders;
        /// <summary>
        /// Starts empty and is replaced wholesale by a successful DeSerializeOrderIds, so ids added
        /// before that load are lost.
        /// </summary>
        private Dictionary<string, bool> orderIds = new Dictionary<string, bool>();
        private static object padLock = new object();
        /// <summary>
        /// Used as a folder name rather than a file: each day's data file lives inside a directory
        /// with this name.
        /// </summary>
        string orderCollFile = "ILPBOrderIds.dat";
        /// <summary>
        /// The private constructor on a sealed class leaves Reference as the only way to obtain an
        /// instance.
        /// </summary>
        private PbOrders() { }

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each creating an
        /// instance.
        /// </summary>
        public static PbOrders Reference
        {
            get
            {
                if (pbOrders == null)
                {
                    lock (padLock)
                    {
                        if (pbOrders == null)
                        {
                            pbOrders = new PbOrders();
                        }
                    }
                }
                return pbOrders;
            }
        }

        /// <summary>
        /// A duplicate id is ignored. A null id makes ContainsKey throw ArgumentNullException,
        /// which is caught and logged, so nothing is added and the caller gets no error.
        /// </summary>
        public void AddPBOrderId(string orderId)
        {
            try
            {
                if (orderIds.ContainsKey(orderId))
                {
                    return;
                }
                orderIds.Add(orderId, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Unlike the other members this has no catch, so a null orderId throws to the caller.
        /// </summary>
        public bool IsPBOrder(string orderId)
        {
            return orderIds.ContainsKey(orderId);
        }

        /// <summary>
        /// Removing an id that is absent does nothing.
        /// </summary>
        public void RemovePBOrderId(string orderId)
        {
            try
            {
                if (orderIds.ContainsKey(orderId))
                {
                    orderIds.Remove(orderId);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Loads only when the marker exists; if no .dat file sits beside it, or the .dat has
        /// already been read and deleted, the current set is left as it is.
        /// </summary>
        public void DeSerializeOrderIds()
        {
            try
            {
                // Builds <user base>\Logs\<TradeLogDir>\ILPBOrderIds.dat\<ddMMyyyy>.dat from the
                // exchange time, so each trading date has its own file.
                String CombinedDatFileName = ApplicationSettings.GetUserBasePath() + "\\Logs\\" + ApplicationSettings.TradeLogDir + "\\" + orderCollFile + "\\" + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                // ChangeExtension swaps only the final .dat, so the marker is <ddMMyyyy>.ok in the
                // same folder; without it there is nothing to load.
                if (!File.Exists(Path.ChangeExtension(CombinedDatFileName, ".ok")))
                {
                    return;
                }

                bool ifWindowsSecPerm = GeneralUtilities.Reference.IsReadWriteAccessOnDir(Path.GetDirectoryName(CombinedDatFileName) + ".ok", Path.GetFileName(CombinedDatFileName), string.Empty, "PbOrders");

                //Deserializing DatFiles Given above
                if (File.Exists(CombinedDatFileName))
                {
                    // Opened read-only; the finally block disposes it even if deserialization
                    // throws.
                    System.IO.Stream iStream = System.IO.File.Open(CombinedDatFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    try
                    {
                        BinaryFormatter bFormatter = new BinaryFormatter();
                        // The binder limits what the formatter may create to the dictionary's own
                        // types, so any other type in the file aborts the load.
                        bFormatter.Binder = new OrderIdsBinder();
                        // Replaces the in-memory set outright. If Deserialize or the cast throws,
                        // orderIds keeps its old contents and the file is not deleted.
                        orderIds = (Dictionary<string, bool>)bFormatter.Deserialize(iStream);
                        bFormatter = null;
                        iStream.Close();
                        // The stream is closed first so the file is no longer held open; deleting
                        // it makes the load happen once per file.
                        File.Delete(CombinedDatFileName);
                    }
                    finally
                    {
                        if (iStream != null)
                        {
                            ((IDisposable)iStream).Dispose();
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (SecurityException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Suppresses finalization of this instance after Dispose(true); any exception is logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // To avoid error incase of doubling dispose called.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// With isDisposing true it only calls GC.SuppressFinalize on the order id dictionary; the
        /// ids are not cleared and the singleton stays usable.
        /// </summary>
        public void Dispose(bool isDisposing)
        {
            try
            {
                if(isDisposing)
                {
                    GC.SuppressFinalize(orderIds);
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Deletes TradeLog.dat under the application's base directory, not the user base path used
        /// for the order id file. A missing file is skipped.
        /// </summary>
        public void DeleteTradelog()
        {
            try
            {
                // Path.Combine inserts separators as needed, giving
                // <base>\Logs\<TradeLogDir>\TradeLog.dat.
                String tradeLogFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", ApplicationSettings.TradeLogDir, "TradeLog.dat");
                if (File.Exists(tradeLogFileName))
                {
                    File.Delete(tradeLogFileName);
                }
            }
            catch (ArgumentNullException ex)
            {
                // Each handler, here and below, logs the exception text the same way, so the
                // method never throws for these cases.
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (DirectoryNotFoundException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (PathTooLongException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (IOException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (NotSupportedException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (UnauthorizedAccessException ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        // Only the types making up the stored order id collection may be read back.
        private sealed class OrderIdsBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the name the formatter read from the stream to a type. It returns the type
            /// only if it is one of four: the dictionary, its key/value pair, an array of pairs, or
            /// the runtime type of the default string comparer.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes GetType return null for an unknown name instead of throwing,
                // so unresolvable names reach the exception below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null &&
                    (type == typeof(Dictionary<string, bool>) ||
                     type == typeof(KeyValuePair<string, bool>) ||
                     type == typeof(KeyValuePair<string, bool>[]) ||
                     type == EqualityComparer<string>.Default.GetType()))
                {
                    return type;
                }
                // The SerializationException ends Deserialize; DeSerializeOrderIds catches it in
                // its general handler and logs it.
                throw new SerializationException("Unexpected type in order id file: " + typeName);
            }
        }
    }
}
