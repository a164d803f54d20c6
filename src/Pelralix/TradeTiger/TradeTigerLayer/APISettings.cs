/*
 * Keeps one shared settings object and stores it in "settings.bin" with DataContractSerializer.
 * Reference exposes that instance. GetTData replaces the instance with the file's contents when
 * the file loads, and otherwise sets a few defaults on the existing instance. SaveTData writes the
 * current instance, overwriting the file. Until GetTData runs, only the field initializers apply.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    [Serializable()]
    internal class APISettings
    {
        #region APISettings       
        /// <summary>
        /// The private constructor keeps other code from creating instances, so Reference is the
        /// one shared object. Deserialization does not run field initializers, so a loaded object
        /// takes all instance fields from the file.
        /// </summary>
        private APISettings()
        {
        }
        /// <summary>
        /// This is a relative name, so it resolves against the process's current directory at each
        /// save or load.
        /// </summary>
        public static string filename ="settings.bin";
        public bool IsSimple;
        public bool IsOrder;
        public bool IsReport;
        public bool IsDetail;
        public bool IsFeed;
        public bool IsGeneral;
        public Int32 MaxValue =10;
        public string APIBrowHistoryPath = Constants.LogFileFolder;
        
        private static APISettings obj = new APISettings();  
        public static APISettings Reference
        {
            get
            {
                return obj;
            }
            
        }        
        /// <summary>
        /// FileMode.Create truncates an existing file. If serialization throws, the finally block
        /// closes the stream and the exception reaches the caller.
        /// </summary>
        public static void SaveTData()
        {
            System.IO.Stream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);

            try
            {
                DataContractSerializer formatters = new DataContractSerializer(typeof(APISettings));
                formatters.WriteObject(fs, obj);
                fs.Close();

            }
            finally
            {
                if(fs!=null)
                    fs.Close();
            }
        }

        public static APISettings GetTData()
        {
            if (File.Exists(filename))
            {
                try
                {
                    System.IO.Stream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    try
                    {
                        DataContractSerializer formatters = new DataContractSerializer(typeof(APISettings));
                        obj = (APISettings)formatters.ReadObject(fs);
                        fs.Close();
                        return obj;

                    }
                    finally
                    {
                        if(fs!=null)
                            fs.Close();
                    }
                }
                catch(Exception Ex)
                {

                    // A missing, locked or unreadable file is reported through GeneralEvents and
                    // not rethrown, and control falls through to the defaults below.
                    GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), Ex);
                }
       
            }
            // Only these three fields are reset, on whichever instance is current. Other fields
            // keep the values they already had.
            APISettings.Reference.IsSimple = true;
            APISettings.Reference.IsOrder = true;
            APISettings.Reference.MaxValue =10;
           
            return obj;
        }

        #endregion

    }

 }
