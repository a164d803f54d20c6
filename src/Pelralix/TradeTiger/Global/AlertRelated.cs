/*
 * Holds the data types passed between the trading screens and a messaging server: a bindable alert
 * row, a request serialised from a header and a body of key/value entries, a shared connection
 * setting saved to a file, and two holders of MF authentication values. MessageAlertTrade raises
 * PropertyChanged for each stored property and also for the display properties derived from it, so
 * bound views refresh both. A request's ToString calls MessengerHeader.ToString, which writes the
 * OrderReportHeader text and then its own Key=Value; pairs. The request then appends its body
 * pairs and the </End> terminator. MessengerConnection and MFAuthHolder each expose one static
 * instance that callers share.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public partial class MessageAlertTrade : INotifyPropertyChanged
    {
        #region Automatic Property Change Member

        /// <summary>
        /// Property Notify member.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Alert Datasource Property

        /// <summary>
        /// Backing fields for the bound properties below. Each setter writes its field and then
        /// raises PropertyChanged, so assign through the property rather than the field whenever a
        /// view must refresh.
        /// </summary>
        private string scripName;

        private string condition;

        private string toolCondition;

        private int count;

        private string toolkey;

        private int remindMe;
        /// <summary>
        /// Holds text of the form number, one space, unit (for example "5 Min(s)"), which the
        /// Interval getter parses into milliseconds.
        /// </summary>
        private string displayInterval;

        private string alertEvent;

        private string scripCode;

        private string exchangeShortName;

        private string soundFileName;

        #endregion

        #region Datasource Properties

        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; Notify("ScripName"); }
        }

        public string Condition
        {
            get { return condition; }
            // DisplayCondition is built from condition, so its change is announced too; a view
            // bound only to DisplayCondition would otherwise keep showing the old text.
            set { condition = value; Notify("Condition"); Notify("DisplayCondition"); }
        }

        public string ToolCondition
        {
            get { return toolCondition; }
            // Same reason as Condition: toolCondition is the middle part of DisplayCondition.
            set { toolCondition = value; Notify("ToolCondition"); Notify("DisplayCondition"); }
        }

        public string DisplayCondition
        {
            // string.Concat treats a null part as empty, so both separating spaces are always
            // present: parts "a", null, "c" give "a  c", and three null parts give two spaces.
            get { return string.Concat(condition, " ", toolCondition, " ", toolkey); }
        }

        public int Count
        {
            get { return count; }
            // DisplayCount has no setter and no field of its own, so its change is announced here
            // together with Count.
            set { count = value; Notify("Count"); Notify("DisplayCount"); }
        }

        public int DisplayCount
        {
            get { return Count; }
        }

        public string Toolkey
        {
            get { return toolkey; }
            // DisplayCondition reads toolkey, so it is notified here as well.
            set { toolkey = value; Notify("Toolkey"); Notify("DisplayCondition"); }
        }

        public int RemindMe
        {
            get { return remindMe; }
            set { remindMe = value; Notify("RemindMe"); }
        }

        public string DisplayInterval
        {
            get { return displayInterval; }
            // Interval is computed from displayInterval and has no setter, so this setter is the
            // only place its change is announced.
            set { displayInterval = value; Notify("DisplayInterval"); Notify("Interval"); }
        }

        public string AlertEvent
        {
            get { return alertEvent; }
            set { alertEvent = value; Notify("AlertEvent"); }
        }

        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; Notify("ScripCode"); }
        }

        public string ExchangeShortName
        {
            get { return exchangeShortName; }
            set { exchangeShortName = value; Notify("ExchangeShortName"); }
        }

        // sound file to display in UI
        public string SoundFileName
        {
            get { return soundFileName; }
            set { soundFileName = value; Notify("SoundFileName"); }
        }

        #endregion

        #region Non datasource Properties

        /// <summary>
        /// Nullable, so AlertDate may be cleared; assigning null raises the notification like any
        /// other value.
        /// </summary>
        private DateTime? alertDate;
        private bool isAlertPlaying;

        /// <summary>
        /// Converts DisplayInterval to milliseconds. Null gives 0. Otherwise the text is split on
        /// single spaces, the first piece must parse as an integer, and the second piece must be
        /// exactly Sec(s), Min(s) or Hr(s).
        /// </summary>
        public int Interval
        {
            get
            {
                if (displayInterval == null)
                    return 0;

                // StringSplitOptions.None keeps empty pieces, so "5  Min(s)" with two spaces
                // yields an empty second piece, falls to the default case and returns 0. Pieces
                // after the second are ignored.
                string[] intervaLeft = displayInterval.Split(new string[] { " " }, StringSplitOptions.None);

                // Convert.ToInt32 throws FormatException when the first piece is not an integer.
                // Text with no space has no second piece, so reading index 1 throws
                // IndexOutOfRangeException. The getter catches neither exception.
                int left = Convert.ToInt32(intervaLeft[0]);
                string right = intervaLeft[1];

                switch (right)
                {
                    case "Sec(s)":
                        // Example: "30 Sec(s)" gives 30 * 1000 = 30000.
                        return left * 1000;
                    case "Min(s)":
                        // Example: "5 Min(s)" gives 5 * 60 * 1000 = 300000.
                        return left * 60 * 1000;
                    case "Hr(s)":
                        // Computed in int: "2 Hr(s)" gives 7200000. 596 is the largest hour count
                        // whose product, 2145600000, still fits in an int.
                        return left * 60 * 60 * 1000;
                    default:
                        // Any other unit text returns 0, including a different letter case such as
                        // "min(s)", because the switch compares strings exactly.
                        return 0;
                }
            }
        }

        public DateTime? AlertDate
        {
            get { return alertDate; }
            set { alertDate = value; Notify("AlertDate"); }
        }
        #endregion

        #region New Properties

        public bool IsAlertPlaying
        {
            get { return isAlertPlaying; }
            set { this.isAlertPlaying = value; Notify("IsAlertPlaying"); }
        }
        #endregion

        /// <summary>
        /// Generic method to notify change in a property.
        /// </summary>
        /// <param name="propertyName"></param>
        public void Notify(string propertyName)
        {
            // With no subscribers PropertyChanged is null and the call is skipped, so setters can
            // run before any view binds.
            if (this.PropertyChanged != null)
            {
                // The sender is this instance and the name is passed as given. Every name string
                // used in the setters above must match a property name exactly for bindings to
                // react.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Request whose body is a dictionary of named entries, written after its Header by ToString.
    /// The body starts with only the LoginId entry.
    /// </summary>
    public class MessagingServerRequest
    {
        #region Private Declaration

        /// <summary>
        /// Body entries keyed by name. The constructor adds LoginId, so the LoginId property never
        /// misses its key.
        /// </summary>
        Dictionary<String, String> objBodyDictionary;        
        private MessengerHeader objHeader;

        #endregion


        #region Constructor

        public MessagingServerRequest()
        {
            objBodyDictionary = new Dictionary<String, String>();
            // Adding the entry here keeps the LoginId getter from throwing KeyNotFoundException.
            // It also makes ToString emit LoginId=; even before a value is set.
            objBodyDictionary.Add("LoginId", string.Empty);
        }

        #endregion

        #region Properties

        public MessengerHeader Header
        {
            get { return objHeader; }
            // The constructor does not create a header, so Header must be assigned before
            // ToString. Otherwise the NullReferenceException is caught and an empty string is
            // returned.
            set { objHeader = value; }
        }

        public string LoginId
        {
            get { return objBodyDictionary["LoginId"]; }
            // The indexer setter replaces the existing entry, so the body never holds LoginId
            // twice.
            set { objBodyDictionary["LoginId"] = value; }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Output is the header text, then one Key=Value; pair per body entry, then &lt;/End&gt;.
        /// Example: header text H and LoginId "u1" give H followed by "LoginId=u1;&lt;/End&gt;".
        /// </summary>
        public override string ToString()
        {
            string outputString = string.Empty;
            StringBuilder objOutputStringBuilder = new StringBuilder();
            try
            {
                
                // MessengerHeader.ToString returns an empty string instead of throwing when its
                // report header is missing. In that case this output starts directly with the body
                // pairs.
                objOutputStringBuilder.Append(this.Header.ToString());
                foreach (KeyValuePair<string, string> keyvalue in objBodyDictionary)
                {
                    // Keys and values are appended without escaping, so a value containing = or ;
                    // is written exactly as it is.
                    objOutputStringBuilder.Append(keyvalue.Key).Append("=").Append(keyvalue.Value).Append(";");
                }
                objOutputStringBuilder.Append("</End>");
                outputString = objOutputStringBuilder.ToString();     
                objOutputStringBuilder.Remove(0, objOutputStringBuilder.Length);
            }
            catch (Exception exception)
            {

                // The exception is passed to GeneralEvents.Reference.OnEventRaised. outputString
                // keeps its empty initial value, because it is assigned only after the whole build
                // succeeds.
                GeneralEvents.Reference.OnEventRaised(this, exception.ToString());
            }
            return outputString;
        }
        #endregion

    }

    /// <summary>
    /// Messenger connection settings, shared through the one static instance returned by GetRef and
    /// saved with Constants.CONFIGURATION_SERIALIZER.
    /// </summary>
    [Serializable]
    public sealed class MessengerConnection
    {
        [NonSerialized]
        public string kadavusol;

        /// <summary>
        /// Created during type initialization, so GetRef always returns the same non-null object.
        /// SaveConfiguration always writes this instance.
        /// </summary>
        static MessengerConnection msgrCon = new MessengerConnection();

        /// <summary>
        /// Defaults to true for a new instance. LoadConfiguration overwrites it only when the file
        /// exists and deserializes.
        /// </summary>
        private bool isDirectConnect = true;
            
        public bool IsDirectConnect
        {
            get { return isDirectConnect; }
            set { isDirectConnect = value; }
        }
        public string ServerName { get; set; }
        public string Port { get; set; }
        public string UserID { get; set; }
        public string CompressPassword { get; set; }

        /// <summary>
        /// Returns the shared instance; callers that change it and then call SaveConfiguration
        /// persist those changes.
        /// </summary>
        public static MessengerConnection GetRef()
        {
            return msgrCon;
        }

        #region Serialization

        /// <summary>
        /// Fills this instance by deserializing a second MessengerConnection from the settings file
        /// and copying ServerName, UserID, Port, CompressPassword and the direct-connect flag;
        /// other members keep their values. A missing file leaves every value unchanged and reports
        /// nothing.
        /// </summary>
        public void LoadConfiguration()
        {
            System.IO.FileStream objStreamData = null;
            try
            {
                if (System.IO.File.Exists(Path.Combine(Constants.APP_CONFIG_PATH, Constants.FILE_MSGR_CONNECTION)))
                {
                    objStreamData = System.IO.File.Open(Path.Combine(Constants.APP_CONFIG_PATH, Constants.FILE_MSGR_CONNECTION), System.IO.FileMode.Open);
                    // The cast throws InvalidCastException if the file holds another type. The
                    // general handler below catches it.
                    MessengerConnection objMsgrCon = (MessengerConnection)Constants.CONFIGURATION_SERIALIZER.Deserialize(objStreamData);
                    this.ServerName = objMsgrCon.ServerName;
                    this.UserID = objMsgrCon.UserID;
                    this.Port = objMsgrCon.Port;
                    this.CompressPassword = objMsgrCon.CompressPassword;
                    // Reads the loaded copy's private field directly. The IsDirectConnect setter
                    // only assigns the field, so the result is the same as reading the property.
                    this.IsDirectConnect = objMsgrCon.isDirectConnect;
                }
            }
            catch (System.Runtime.Serialization.SerializationException serializationEx)
            {
                // Each handler reports the exception text and does not rethrow, so that report is
                // the caller's only sign of a failed load.
                GeneralEvents.Reference.OnEventRaised(this, serializationEx.ToString());
            }
            catch (UnauthorizedAccessException unAuthorizedExcep)
            {
                GeneralEvents.Reference.OnEventRaised(this, unAuthorizedExcep.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEventRaised(this, ex.ToString());
            }
            finally
            {
                // Runs on success and on every caught failure. objStreamData stays null when the
                // file was never opened, so Close is called only on an opened stream.
                if (objStreamData != null)
                    objStreamData.Close();
            }
        }

        /// <summary>
        /// Writes the shared instance to the settings file. Returns true only when Serialize
        /// completes; on any exception it reports it and returns false.
        /// </summary>
        public static bool SaveConfiguration()
        {
            System.IO.FileStream objStreamData = null;
            bool status = false;
            try
            {
                // FileMode.Create replaces any earlier contents of the file, or creates the file
                // when it does not exist.
                objStreamData = System.IO.File.Open(Path.Combine(Constants.APP_CONFIG_PATH, Constants.FILE_MSGR_CONNECTION), System.IO.FileMode.Create);
                Constants.CONFIGURATION_SERIALIZER.Serialize(objStreamData, msgrCon);
                status = true;
            }

            catch (System.Exception ex)
            {
                // Unlike LoadConfiguration, this handler passes the exception object itself, with
                // a text label as the sender.
                GeneralEvents.Reference.OnEventRaised("Exception ", ex);
                status = false;
            }
            finally
            {
                if (objStreamData != null)
                    objStreamData.Close();
            }
            return status;
        }

        #endregion


    }



    /// <summary>
    /// Header of a messenger message, stored as named string entries and written after an
    /// OrderReportHeader. Both constructors set fourteen fixed entries. Every other entry exists
    /// only after it is first set.
    /// </summary>
    public class MessengerHeader
    {
        #region Private Declaration

        /// <summary>
        /// ToString writes this first. Neither constructor creates it, so it must be assigned
        /// through Header before ToString produces output.
        /// </summary>
        private OrderReportHeader objOrderReportHeader;
        Dictionary<String, String> objHeaderDictionary;
        private bool isParsed;

        #endregion

        #region Constructor

        /// <summary>
        /// Seeds the fourteen fixed entries with empty strings, so their getters never throw and
        /// ToString writes each one as, for example, Channel=;.
        /// </summary>
        public MessengerHeader()
        {
            this.objHeaderDictionary = new Dictionary<string, string>();
            this.objHeaderDictionary.Add("Channel", string.Empty);
            this.objHeaderDictionary.Add("TransCode", string.Empty);
            this.objHeaderDictionary.Add("MsgUniqueId", string.Empty);
            this.objHeaderDictionary.Add("Compression", string.Empty);
            this.objHeaderDictionary.Add("NoOfRec", string.Empty);
            this.objHeaderDictionary.Add("TotNoOfRec", string.Empty);
            this.objHeaderDictionary.Add("Error", string.Empty);
            this.objHeaderDictionary.Add("ISP", string.Empty);
            this.objHeaderDictionary.Add("UsrCatg", string.Empty);
            this.objHeaderDictionary.Add("ServerCatg", string.Empty);
            this.objHeaderDictionary.Add("AckReq", string.Empty);
            this.objHeaderDictionary.Add("RepeatFlag", string.Empty);
            this.objHeaderDictionary.Add("TimeInterval", string.Empty);
            this.objHeaderDictionary.Add("MaxTime", string.Empty);
        }

        /// <summary>
        /// Parses a split header record. param[0] is skipped, and param[1] through param[14] fill
        /// the fixed entries in the order listed, each one trimmed. Example: the element " 12 " at
        /// index 2 is stored as TransCode "12".
        /// </summary>
        public MessengerHeader(string[] param)
        {
            isParsed = false;
            try
            {
                // Needs at least 15 elements; extra elements are ignored. A shorter array leaves
                // the dictionary uncreated and IsParsed false. Any property access then throws
                // NullReferenceException, so check IsParsed before use.
                if (param.Length > 14)
                {
                    if (objHeaderDictionary == null)
                        this.objHeaderDictionary = new Dictionary<string, string>();

                    this.objHeaderDictionary.Add("Channel", param[1].Trim());
                    this.objHeaderDictionary.Add("TransCode", param[2].Trim());
                    this.objHeaderDictionary.Add("MsgUniqueId", param[3].Trim());
                    this.objHeaderDictionary.Add("Compression", param[4].Trim());
                    this.objHeaderDictionary.Add("NoOfRec", param[5].Trim());
                    this.objHeaderDictionary.Add("TotNoOfRec", param[6].Trim());
                    this.objHeaderDictionary.Add("Error", param[7].Trim());
                    this.objHeaderDictionary.Add("ISP", param[8].Trim());
                    this.objHeaderDictionary.Add("UsrCatg", param[9].Trim());
                    this.objHeaderDictionary.Add("ServerCatg", param[10].Trim());
                    this.objHeaderDictionary.Add("AckReq", param[11].Trim());
                    this.objHeaderDictionary.Add("RepeatFlag", param[12].Trim());
                    this.objHeaderDictionary.Add("TimeInterval", param[13].Trim());
                    this.objHeaderDictionary.Add("MaxTime", param[14].Trim());
                    // Set only after all fourteen entries are stored.
                    isParsed = true;
                }
            }
            catch (Exception)
            {
                // A null array or a null element makes Length or Trim throw. The exception is
                // swallowed and IsParsed stays false. Entries added before the failure remain, and
                // the later fixed getters throw KeyNotFoundException.
                isParsed = false;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Held as given; ToString calls its ToString before writing any entry.
        /// </summary>
        public OrderReportHeader Header
        {
            get { return objOrderReportHeader; }
            set { objOrderReportHeader = value; }
        }

        /// <summary>
        /// True only after the parsing constructor stores all fourteen entries. The default
        /// constructor leaves it false even though all its entries are present.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }
        /// <summary>
        /// Channel
        /// </summary>
        public string Channel
        {
            // The fixed entries use the plain indexer. The getter throws KeyNotFoundException only
            // when the entry was never added, which happens after a partial parse.
            get { return objHeaderDictionary["Channel"]; }
            set { objHeaderDictionary["Channel"] = value; }
        }

        /// <summary>
        /// TransCode
        /// </summary>
        public string TransCode
        {
            get { return objHeaderDictionary["TransCode"]; }
            set { objHeaderDictionary["TransCode"] = value; }
        }

        /// <summary>
        /// MsgUniqueId
        /// </summary>
        public string MsgUniqueId
        {
            get { return objHeaderDictionary["MsgUniqueId"]; }
            set { objHeaderDictionary["MsgUniqueId"] = value; }
        }

        /// <summary>
        /// Compression
        /// </summary>
        public string Compression
        {
            get { return objHeaderDictionary["Compression"]; }
            set { objHeaderDictionary["Compression"] = value; }
        }
        /// <summary>
        /// NoOfRec
        /// </summary>
        public string NoOfRec
        {
            get { return objHeaderDictionary["NoOfRec"]; }
            set { objHeaderDictionary["NoOfRec"] = value; }
        }
        /// <summary>
        /// TotNoOfRec
        /// </summary>
        public string TotNoOfRec
        {
            get { return objHeaderDictionary["TotNoOfRec"]; }
            set { objHeaderDictionary["TotNoOfRec"] = value; }
        }
        /// <summary>
        /// Error
        /// </summary>
        public string Error
        {
            get { return objHeaderDictionary["Error"]; }
            set { objHeaderDictionary["Error"] = value; }
        }
        /// <summary>
        /// ISP
        /// </summary>
        public string ISP
        {
            get { return objHeaderDictionary["ISP"]; }
            set { objHeaderDictionary["ISP"] = value; }
        }
        /// <summary>
        /// UsrCatg
        /// </summary>
        public string UsrCatg
        {
            get { return objHeaderDictionary["UsrCatg"]; }
            set { objHeaderDictionary["UsrCatg"] = value; }
        }
        /// <summary>
        /// ServerCatg
        /// </summary>
        public string ServerCatg
        {
            get { return objHeaderDictionary["ServerCatg"]; }
            set { objHeaderDictionary["ServerCatg"] = value; }
        }
        /// <summary>
        /// AckReq
        /// </summary>
        public string AckReq
        {
            get { return objHeaderDictionary["AckReq"]; }
            set { objHeaderDictionary["AckReq"] = value; }
        }

        /// <summary>
        /// RepeatFlag
        /// </summary>
        public string RepeatFlag
        {
            get { return objHeaderDictionary["RepeatFlag"]; }
            set { objHeaderDictionary["RepeatFlag"] = value; }
        }
        /// <summary>
        /// TimeInterval
        /// </summary>
        public string TimeInterval
        {
            get { return objHeaderDictionary["TimeInterval"]; }
            set { objHeaderDictionary["TimeInterval"] = value; }
        }
        /// <summary>
        /// MaxTime
        /// </summary>
        public string MaxTime
        {
            get { return objHeaderDictionary["MaxTime"]; }
            set { objHeaderDictionary["MaxTime"] = value; }
        }

        // The routing entries of a request TradeHunter sends through the messenger; each is kept
        // under its own name beside the header's other entries, once set.
        public string SourceType
        {
            // Optional entries are read with TryGetValue and return an empty string until set. The
            // first set adds the entry, and ToString includes it from then on.
            get { string value; return objHeaderDictionary.TryGetValue("SourceType", out value) ? value : string.Empty; }
            // The setter stores a null value as null, unlike the Set methods below. ToString then
            // writes the key and = and ; with nothing between them.
            set { objHeaderDictionary["SourceType"] = value; }
        }
        public string SourceQueue
        {
            get { string value; return objHeaderDictionary.TryGetValue("SourceQueue", out value) ? value : string.Empty; }
            set { objHeaderDictionary["SourceQueue"] = value; }
        }
        public string LoginID
        {
            get { string value; return objHeaderDictionary.TryGetValue("LoginID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["LoginID"] = value; }
        }
        public string DestType
        {
            get { string value; return objHeaderDictionary.TryGetValue("DestType", out value) ? value : string.Empty; }
            set { objHeaderDictionary["DestType"] = value; }
        }
        public string TargetDestinationDefination
        {
            get { string value; return objHeaderDictionary.TryGetValue("TargetDestinationDefination", out value) ? value : string.Empty; }
            // The key text is written into the output exactly as spelled here, so a receiver must
            // match that spelling.
            set { objHeaderDictionary["TargetDestinationDefination"] = value; }
        }
        public string DestQueue
        {
            get { string value; return objHeaderDictionary.TryGetValue("DestQueue", out value) ? value : string.Empty; }
            set { objHeaderDictionary["DestQueue"] = value; }
        }
        public string SourceUnits
        {
            get { string value; return objHeaderDictionary.TryGetValue("SourceUnits", out value) ? value : string.Empty; }
            set { objHeaderDictionary["SourceUnits"] = value; }
        }
        public string DestUnits
        {
            get { string value; return objHeaderDictionary.TryGetValue("DestUnits", out value) ? value : string.Empty; }
            set { objHeaderDictionary["DestUnits"] = value; }
        }
        public string PacketNumber
        {
            get { string value; return objHeaderDictionary.TryGetValue("PacketNumber", out value) ? value : string.Empty; }
            set { objHeaderDictionary["PacketNumber"] = value; }
        }
        public string NoOfPackets
        {
            get { string value; return objHeaderDictionary.TryGetValue("NoOfPackets", out value) ? value : string.Empty; }
            set { objHeaderDictionary["NoOfPackets"] = value; }
        }

        // The entries of the Ignite trade performance request (TradePerformanceRpt), kept the same way.
        public string Date
        {
            // Stored as the caller's text with no formatting, unlike SetMessageDateTime.
            get { string value; return objHeaderDictionary.TryGetValue("Date", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Date"] = value; }
        }
        public string Time
        {
            get { string value; return objHeaderDictionary.TryGetValue("Time", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Time"] = value; }
        }
        public string AdapterID
        {
            get { string value; return objHeaderDictionary.TryGetValue("AdapterID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["AdapterID"] = value; }
        }
        public string RouterID
        {
            get { string value; return objHeaderDictionary.TryGetValue("RouterID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["RouterID"] = value; }
        }
        public string BranchID
        {
            get { string value; return objHeaderDictionary.TryGetValue("BranchID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["BranchID"] = value; }
        }
        public string RemoteID
        {
            get { string value; return objHeaderDictionary.TryGetValue("RemoteID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["RemoteID"] = value; }
        }
        public string FileNumber
        {
            get { string value; return objHeaderDictionary.TryGetValue("FileNumber", out value) ? value : string.Empty; }
            set { objHeaderDictionary["FileNumber"] = value; }
        }
        public string Reserved1
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved1", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved1"] = value; }
        }
        public string Reserved2
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved2", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved2"] = value; }
        }
        public string Reserved3
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved3", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved3"] = value; }
        }
        public string Reserved4
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved4", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved4"] = value; }
        }
        public string Reserved5
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved5", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved5"] = value; }
        }
        public string Reserved6
        {
            get { string value; return objHeaderDictionary.TryGetValue("Reserved6", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Reserved6"] = value; }
        }

        // The entries of the Ignite client summary request (IgniteClientSummary), kept the same way.
        public string MessageType
        {
            get { string value; return objHeaderDictionary.TryGetValue("MessageType", out value) ? value : string.Empty; }
            set { objHeaderDictionary["MessageType"] = value; }
        }
        public string LogID
        {
            get { string value; return objHeaderDictionary.TryGetValue("LogID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["LogID"] = value; }
        }
        public string MsgSeq
        {
            get { string value; return objHeaderDictionary.TryGetValue("MsgSeq", out value) ? value : string.Empty; }
            set { objHeaderDictionary["MsgSeq"] = value; }
        }
        public string ToUserID
        {
            get { string value; return objHeaderDictionary.TryGetValue("ToUserID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ToUserID"] = value; }
        }
        public string ExchangeOrderID
        {
            get { string value; return objHeaderDictionary.TryGetValue("ExchangeOrderID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ExchangeOrderID"] = value; }
        }
        public string OrderID
        {
            get { string value; return objHeaderDictionary.TryGetValue("OrderID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["OrderID"] = value; }
        }
        public string RequestID
        {
            get { string value; return objHeaderDictionary.TryGetValue("RequestID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["RequestID"] = value; }
        }
        public string ScripCode
        {
            get { string value; return objHeaderDictionary.TryGetValue("ScripCode", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ScripCode"] = value; }
        }
        public string FromDate
        {
            get { string value; return objHeaderDictionary.TryGetValue("FromDate", out value) ? value : string.Empty; }
            set { objHeaderDictionary["FromDate"] = value; }
        }
        public string FromTime
        {
            get { string value; return objHeaderDictionary.TryGetValue("FromTime", out value) ? value : string.Empty; }
            set { objHeaderDictionary["FromTime"] = value; }
        }
        public string ToDate
        {
            get { string value; return objHeaderDictionary.TryGetValue("ToDate", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ToDate"] = value; }
        }
        public string ToTime
        {
            get { string value; return objHeaderDictionary.TryGetValue("ToTime", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ToTime"] = value; }
        }
        public string ChartFlag
        {
            get { string value; return objHeaderDictionary.TryGetValue("ChartFlag", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ChartFlag"] = value; }
        }
        public string ScripGroup
        {
            get { string value; return objHeaderDictionary.TryGetValue("ScripGroup", out value) ? value : string.Empty; }
            set { objHeaderDictionary["ScripGroup"] = value; }
        }

        // The entries of the login request XltOption sends through the messenger, kept the same way.
        public string UserType
        {
            get { string value; return objHeaderDictionary.TryGetValue("UserType", out value) ? value : string.Empty; }
            set { objHeaderDictionary["UserType"] = value; }
        }
        /// <summary>
        /// A header entry written into the request text; it is unrelated to
        /// MessengerConnection.UserID.
        /// </summary>
        public string UserID
        {
            get { string value; return objHeaderDictionary.TryGetValue("UserID", out value) ? value : string.Empty; }
            set { objHeaderDictionary["UserID"] = value; }
        }
        public string Password
        {
            get { string value; return objHeaderDictionary.TryGetValue("Password", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Password"] = value; }
        }
        public string NewPassword
        {
            get { string value; return objHeaderDictionary.TryGetValue("NewPassword", out value) ? value : string.Empty; }
            set { objHeaderDictionary["NewPassword"] = value; }
        }
        public string SecPassword
        {
            get { string value; return objHeaderDictionary.TryGetValue("SecPassword", out value) ? value : string.Empty; }
            set { objHeaderDictionary["SecPassword"] = value; }
        }
        public string MediaType
        {
            get { string value; return objHeaderDictionary.TryGetValue("MediaType", out value) ? value : string.Empty; }
            set { objHeaderDictionary["MediaType"] = value; }
        }
        public string NetType
        {
            get { string value; return objHeaderDictionary.TryGetValue("NetType", out value) ? value : string.Empty; }
            set { objHeaderDictionary["NetType"] = value; }
        }
        public string RemoteAddress
        {
            get { string value; return objHeaderDictionary.TryGetValue("RemoteAddress", out value) ? value : string.Empty; }
            set { objHeaderDictionary["RemoteAddress"] = value; }
        }
        public string Segment
        {
            get { string value; return objHeaderDictionary.TryGetValue("Segment", out value) ? value : string.Empty; }
            set { objHeaderDictionary["Segment"] = value; }
        }
        public string LocalSysIP
        {
            get { string value; return objHeaderDictionary.TryGetValue("LocalSysIP", out value) ? value : string.Empty; }
            set { objHeaderDictionary["LocalSysIP"] = value; }
        }

        // The entries of the mentor report request Ignite sends, kept the same way.
        public string DataObject_TypeName
        {
            get { string value; return objHeaderDictionary.TryGetValue("DataObject_TypeName", out value) ? value : string.Empty; }
            set { objHeaderDictionary["DataObject_TypeName"] = value; }
        }
        /// <summary>
        /// These write-only methods store null as an empty string. They have no getters, so their
        /// values appear only in ToString output.
        /// </summary>
        public void SetStatusFlags(string value) { objHeaderDictionary["StatusFlags"] = value ?? string.Empty; }
        public void SetStatusFlagMessage(string value) { objHeaderDictionary["StatusFlagMessage"] = value ?? string.Empty; }
        public void SetAppStatusCode(string value) { objHeaderDictionary["AppStatusCode"] = value ?? string.Empty; }
        public void SetAppStatusCodeStausMessage(string value) { objHeaderDictionary["AppStatusCodeStausMessage"] = value ?? string.Empty; }
        public void SetMessage(string value) { objHeaderDictionary["Message"] = value ?? string.Empty; }
        public void SetIP(string value) { objHeaderDictionary["IP"] = value ?? string.Empty; }
        public void SetMachineName(string value) { objHeaderDictionary["MachineName"] = value ?? string.Empty; }
        public void SetWorkStationIP(string value) { objHeaderDictionary["WorkStationIP"] = value ?? string.Empty; }
        public void SetMessageID(string value) { objHeaderDictionary["MessageID"] = value ?? string.Empty; }
        public void SetSessionID(string value) { objHeaderDictionary["SessionID"] = value ?? string.Empty; }
        public void SetRequestData(string value) { objHeaderDictionary["RequestData"] = value ?? string.Empty; }
        public void SetResponseData(string value) { objHeaderDictionary["ResponseData"] = value ?? string.Empty; }
        /// <summary>
        /// DateTime.ToString with a format and no IFormatProvider uses the current culture, so
        /// culture-dependent parts of Constants.DateTimeFormat follow the machine's settings.
        /// </summary>
        public void SetMessageDateTime(DateTime value) { objHeaderDictionary["MessageDateTime"] = value.ToString(Constants.DateTimeFormat); }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the OrderReportHeader text and then every entry as Key=Value;, with no
        /// terminator. MessagingServerRequest adds &lt;/End&gt; after its body.
        /// </summary>
        public override string ToString()
        {
            string outputString = string.Empty;
            StringBuilder objOutputStringBuilder = new StringBuilder();
            try
            {
                // A null Header throws here, so no entry is written.
                objOutputStringBuilder.Append(this.objOrderReportHeader.ToString());
                foreach (KeyValuePair<string, string> keyvalue in objHeaderDictionary)
                {
                    objOutputStringBuilder.Append(keyvalue.Key).Append("=").Append(keyvalue.Value).Append(";");
                }
                outputString = objOutputStringBuilder.ToString();           
                objOutputStringBuilder.Remove(0, objOutputStringBuilder.Length);
            }
            catch (Exception exception)
            {
                // Reported with a null sender. The empty result still lets an enclosing
                // MessagingServerRequest write its body and terminator.
                GeneralEvents.Reference.OnEventRaised(null, exception.ToString());
                outputString = string.Empty;
            }
            return outputString;
        }

        #endregion
      
    }

    /// <summary>
    /// Settable holder for the values below. None of its accessors validate or raise notifications.
    /// </summary>
    public class MFAuthentication
    {
        private string _remarks;
        private MFAuthAccepted _isAccepted;
        private MFAccessInvoke _isLastAccessWindow;
        private Constants.MFOrderType _orderType;
        private Constants.MFOrderTradeType _tradeType;

        public string Remarks
        {
            set
            {
                this._remarks = value;
            }
            get
            {
                return this._remarks;
            }
        }


        /// <summary>
        /// this method returns the get and set values assigned to call MF Window when user didnt come from MF Window
        /// </summary>
        public MFAuthAccepted IsAccepted
        {
            set
            {
                this._isAccepted = value;
            }
            get
            {
                return this._isAccepted;
            }
        }


        /// <summary>
        /// this method returns the get and set values assigned to callback to the respective MF window when user was in MF window
        /// </summary>
        public MFAccessInvoke IsLastAccessWindow
        {
            set
            {
                this._isLastAccessWindow = value;
            }
            get
            {
                return this._isLastAccessWindow;
            }
        }


        public Constants.MFOrderType OrderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }

        public Constants.MFOrderTradeType TradeType
        {
            get { return _tradeType; }
            set { _tradeType = value; }
        }
    }

    /// <summary>
    /// Process-wide holder of MFAuthentication entries keyed by string, reached through GetRef.
    /// </summary>
    public class MFAuthHolder
    {
        /// <summary>
        /// A public field, so callers add and remove entries directly. Indexing a key that was
        /// never added throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, MFAuthentication> dicMFAuthHolder;
        public MFAuthHolder()
        {
            dicMFAuthHolder = new Dictionary<string, MFAuthentication>();
        }


        #region Set MF Autentication Types

        /// <summary>
        /// Created during type initialization. The public constructor still allows other instances,
        /// each with its own empty dictionary, so state is shared only through this one.
        /// </summary>
        private static MFAuthHolder _objMFHolding = new MFAuthHolder();
        public static MFAuthHolder GetRef
        {
            get { return _objMFHolding; }
        }

        #endregion

    }
}
