/*
 * Keeps an in-memory map of strategy records and mirrors it into XML files under
 * FoldersPath.Reference.SheruAmiStgyMasterFolderPath: StrategyMaster.xml for live records,
 * StrategyMasterDeleted.xml for removed ones, and one SignalHistory file per strategy id for its
 * signals. LoadFromXML fills kStgyidvStrategyMaster from StrategyMaster.xml. It keeps only records
 * whose customer id matches a logged-in client and whose token is listed in the scrip master for
 * its exchange, and gives each kept id an empty signal list in the static dicStgyIDvSignalHistory.
 * LoadAmiBrokerSignalsFromXML must run after that, because it reads signal files only for ids
 * already in that map. checkForExpiryStgy later drops records whose tokens are no longer listed.
 * Each file method catches its own exceptions and passes them to Utilities.ExceptionLog, so a
 * caller sees no failure, only a file that is unchanged or partly changed.
 */
using CalroVia;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Holds the loaded strategy records and writes, edits and deletes their XML copies. Reference
    /// hands out one shared instance, but the constructor is public. Any other instance gets its
    /// own kStgyidvStrategyMaster and bExpiryStgyCalculated, while every instance shares the static
    /// dicStgyIDvSignalHistory.
    /// </summary>
    public class CAmiStgyHolder
    {

        /// <summary>
        /// Loaded strategy records keyed by StgyMasterId. LoadFromXML adds each record under its
        /// own StgyMasterId, so a key always equals the id of the record it holds. LoadFromXML
        /// clears the map before refilling it. checkForExpiryStgy removes entries under a lock on
        /// this map. CreateStgyXMl writes every value back to StrategyMaster.xml.
        /// </summary>
        public Dictionary<long, CAmiStrategyMaster> kStgyidvStrategyMaster = new Dictionary<long, CAmiStrategyMaster>();

        /// <summary>
        /// Set once checkForExpiryStgy has finished a full sweep without an exception. Later calls
        /// then skip the sweep for the life of this instance. Nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool bExpiryStgyCalculated;

        /// <summary>
        /// Does nothing itself; both instance fields get their values from their initializers
        /// before this body runs.
        /// </summary>
        public CAmiStgyHolder()
        {

        }

        /// <summary>
        /// Signal lists per strategy id, shared by every instance because the field is static.
        /// LoadFromXML puts a fresh empty list here for each strategy it keeps.
        /// LoadAmiBrokerSignalsFromXML then fills those lists from the SignalHistory files. Because
        /// these are BindingLists, every Add raises a ListChanged event for anything bound to them.
        /// </summary>
        public static Dictionary<long, BindingList<SignalRequest>> dicStgyIDvSignalHistory = new Dictionary<long, BindingList<SignalRequest>>();

        /// <summary>
        /// Backing field for Reference; it stays null until Reference is first read.
        /// </summary>
        private static CAmiStgyHolder mobjCAmiStgyHolder = null;

        /// <summary>
        /// Returns the shared instance, creating it on the first read and returning the same object
        /// on every read after that.
        /// </summary>
        public static CAmiStgyHolder Reference
        {
            get
            {
                // The first read finds null and builds the instance. Later reads skip the branch
                // and get the stored object.
                if (mobjCAmiStgyHolder == null)
                {
                    mobjCAmiStgyHolder = new CAmiStgyHolder();
                }
                return mobjCAmiStgyHolder;
            }
        }

        /// <summary>
        /// Rewrites StrategyMaster.xml from scratch using the records now in
        /// kStgyidvStrategyMaster, so records on disk but not in the map are lost. An empty map
        /// saves a bare StrategyMasterContainer root with no records. Any exception, such as a
        /// missing folder, is logged and leaves the old file as it was.
        /// </summary>
        public void CreateStgyXMl()
        {
            try
            {
                // The query is enumerated as the root element is built, giving one StragyMaster
                // element per map value in dictionary order, with the same child layout AddStgyXml
                // and CreateDeletedStgyXMl use. IsActive is written as false whatever the record
                // holds, and CreateDateTime is stamped with the current time for every record.
                // Both bool and enum values are written as text: bools as true or false, and enums
                // by their names. LoadFromXML reads those names back with Enum.Parse.
                new XDocument(new XElement("StrategyMasterContainer", from bill in kStgyidvStrategyMaster.Values
                                                                      select new XElement("StragyMaster",
                                                                         new XElement("customerid", bill.customerid),
                                                                         new XElement("customer", bill.customer),
                                                                         new XElement("StgyMasterId", bill.StgyMasterId),
                                                                         new XElement("StgyName", bill.StgyName),
                                                                         new XElement("Token", bill.Token),
                                                                         new XElement("ScripName", bill.ScripName),
                                                                         new XElement("Depth", bill.Depth),
                                                                         new XElement("OrderQuantity", bill.OrderQuantity),
                                                                         new XElement("MaxQuantity", bill.MaxQuantity),
                                                                         new XElement("BSIndicator", bill.BSIndicator.ToString()),
                                                                         new XElement("ExistingQty", bill.ExistingQty),
                                                                         new XElement("BlockedQty", bill.BlockedQty),
                                                                         new XElement("BlockedSqOffQty", bill.BlockedSqOffQty),
                                                                         new XElement("AvgPrice", Utilities.RoundOffDecimal(ref bill.AvgPrice)),
                                                                         new XElement("OrderTol", Utilities.RoundOffDecimal(ref bill.OrderTol)),
                                                                         new XElement("LotSize", bill.LotSize),
                                                                         new XElement("Exchange", bill.Exchange),
                                                                         new XElement("AmiBrokerModel", bill.AmiBrokerModel),
                                                                         new XElement("StrategyType", bill.StrategyType),
                                                                         new XElement("ExecutionType", bill.ExecutionType),
                                                                         new XElement("TakeNewOrderOnSquareoff", bill.TakeNewOrderOnSquareoff),
                                                                         new XElement("isNewOrderAllowed", bill.isNewOrderAllowed),
                                                                         new XElement("isSqOffAllowed", bill.isSqOffAllowed),
                                                                         new XElement("isStoplossAllowed", bill.isStoplossAllowed),
                                                                         new XElement("NewOrderby", bill.NewOrderby),
                                                                         new XElement("NewOrdervalue", bill.NewOrdervalue),
                                                                         new XElement("Sqoffby", bill.Sqoffby),
                                                                         new XElement("SqOffValue", bill.SqOffValue),
                                                                         new XElement("Stoplossby", bill.Stoplossby),
                                                                         new XElement("StoplossValue", bill.StoplossValue),
                                                                         new XElement("PL", Utilities.RoundOffDecimal(ref bill.PL)),
                                                                         new XElement("IsActive", false),
                                                                         new XElement("Nooftries", bill.Nooftries),
                                                                         new XElement("M2M", bill.M2M),
                                                                         new XElement("CreateDateTime", Utilities.ToStringDateTime(DateTime.Now)),
                                                                         new XElement("Remarks", bill.Remarks),
                                                                         new XElement("IsRMSRejection", bill.IsRMSRejection),
                                                                         new XElement("IsStoplossHit", bill.IsStoplossHit),
                                                                         new XElement("AmiSymName", bill.AmiSymName),
                                                                         new XElement("PendingQtyNew", bill.PendingQtyNew),
                                                                         new XElement("ExchangeShortName", bill.ExchangeShortName),
                                                                         new XElement("BSIndicatorLast", bill.BSIndicatorLast.ToString()),
                                                                         new XElement("PendingQty", bill.PendingQty),
                                                                         new XElement("TradeType", bill.TradeType.ToString()),
                                                                         new XElement("IsIntraday", bill.IsIntraday),
                                                                         new XElement("IntraUpDate", bill.IntraUpDate))))
                                                                         .Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");
            }
            catch (Exception ex1) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex1); }
        }

        /// <summary>
        /// Appends one record to StrategyMaster.xml, or creates the file holding only that record
        /// when it is absent. It doesn't look for an existing record with the same StgyMasterId, so
        /// a duplicate can be written. UpdateXMLRecord and DeleteXMLRecord then act only on the
        /// first match in document order.
        /// </summary>
        public void AddStgyXml(CAmiStrategyMaster stgymaster)
        {
            // Declared outside the try so both branches can assign it before the single Save at
            // the end.
            XDocument xmldoc = null;
            try
            {
                // Picks between appending to the file on disk and building a new document.
                if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml"))
                {
                    xmldoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");

                    // The root must be named StrategyMasterContainer. With any other root this is
                    // null, the Add below throws, and the catch logs it without saving, so the
                    // file stays as it was.
                    XElement root = xmldoc.Element("StrategyMasterContainer");

                    // Same child layout as CreateStgyXMl. IsActive is always written as false and
                    // CreateDateTime is the current time. LoadFromXML requires every child here
                    // except IsIntraday and IntraUpDate, so the two layouts must change together.
                    root.Add(new XElement("StragyMaster",
                                                                         new XElement("customerid", stgymaster.customerid),
                                                                         new XElement("customer", stgymaster.customer),
                                                                         new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                                         new XElement("StgyName", stgymaster.StgyName),
                                                                         new XElement("Token", stgymaster.Token),
                                                                         new XElement("ScripName", stgymaster.ScripName),
                                                                         new XElement("Depth", stgymaster.Depth),
                                                                         new XElement("OrderQuantity", stgymaster.OrderQuantity),
                                                                         new XElement("MaxQuantity", stgymaster.MaxQuantity),
                                                                         new XElement("BSIndicator", stgymaster.BSIndicator.ToString()),
                                                                         new XElement("ExistingQty", stgymaster.ExistingQty),
                                                                         new XElement("BlockedQty", stgymaster.BlockedQty),
                                                                         new XElement("BlockedSqOffQty", stgymaster.BlockedSqOffQty),
                                                                         new XElement("AvgPrice", Utilities.RoundOffDecimal(ref stgymaster.AvgPrice)),
                                                                         new XElement("OrderTol", Utilities.RoundOffDecimal(ref stgymaster.OrderTol)),
                                                                         new XElement("LotSize", stgymaster.LotSize),
                                                                         new XElement("Exchange", stgymaster.Exchange),
                                                                         new XElement("AmiBrokerModel", stgymaster.AmiBrokerModel),
                                                                         new XElement("StrategyType", stgymaster.StrategyType),
                                                                         new XElement("ExecutionType", stgymaster.ExecutionType),
                                                                         new XElement("TakeNewOrderOnSquareoff", stgymaster.TakeNewOrderOnSquareoff),
                                                                         new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                                         new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                                         new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                                         new XElement("NewOrderby", stgymaster.NewOrderby),
                                                                         new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                                         new XElement("Sqoffby", stgymaster.Sqoffby),
                                                                         new XElement("SqOffValue", stgymaster.SqOffValue),
                                                                         new XElement("Stoplossby", stgymaster.Stoplossby),
                                                                         new XElement("StoplossValue", stgymaster.StoplossValue),
                                                                         new XElement("PL", Utilities.RoundOffDecimal(ref stgymaster.PL)),
                                                                         new XElement("IsActive", false),
                                                                         new XElement("Nooftries", stgymaster.Nooftries),
                                                                         new XElement("M2M", stgymaster.M2M),
                                                                         new XElement("CreateDateTime", Utilities.ToStringDateTime(DateTime.Now)),
                                                                         new XElement("Remarks", stgymaster.Remarks),
                                                                         new XElement("IsRMSRejection", stgymaster.IsRMSRejection),
                                                                         new XElement("IsStoplossHit", stgymaster.IsStoplossHit),
                                                                         new XElement("AmiSymName", stgymaster.AmiSymName),
                                                                         new XElement("PendingQtyNew", stgymaster.PendingQtyNew),
                                                                         new XElement("ExchangeShortName", stgymaster.ExchangeShortName),
                                                                         new XElement("BSIndicatorLast", stgymaster.BSIndicatorLast.ToString()),
                                                                         new XElement("PendingQty", stgymaster.PendingQty),
                                                                         new XElement("TradeType", stgymaster.TradeType.ToString()),
                                                                         new XElement("IsIntraday", stgymaster.IsIntraday),
                                                                         new XElement("IntraUpDate", stgymaster.IntraUpDate)
                                                                         ));
                }
                else
                {
                    // No file yet, so a new document is built with the container root and this one
                    // record as its only child.
                    xmldoc = new XDocument(new XElement("StrategyMasterContainer",
                                new XElement("StragyMaster",
                                                                         new XElement("customerid", stgymaster.customerid),
                                                                         new XElement("customer", stgymaster.customer),
                                                                         new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                                         new XElement("StgyName", stgymaster.StgyName),
                                                                         new XElement("Token", stgymaster.Token),
                                                                         new XElement("ScripName", stgymaster.ScripName),
                                                                         new XElement("Depth", stgymaster.Depth),
                                                                         new XElement("OrderQuantity", stgymaster.OrderQuantity),
                                                                         new XElement("MaxQuantity", stgymaster.MaxQuantity),
                                                                         new XElement("BSIndicator", stgymaster.BSIndicator.ToString()),
                                                                         new XElement("ExistingQty", stgymaster.ExistingQty),
                                                                         new XElement("BlockedQty", stgymaster.BlockedQty),
                                                                         new XElement("BlockedSqOffQty", stgymaster.BlockedSqOffQty),
                                                                         new XElement("AvgPrice", Utilities.RoundOffDecimal(ref stgymaster.AvgPrice)),
                                                                         new XElement("OrderTol", Utilities.RoundOffDecimal(ref stgymaster.OrderTol)),
                                                                         new XElement("LotSize", stgymaster.LotSize),
                                                                         new XElement("Exchange", stgymaster.Exchange),
                                                                         new XElement("AmiBrokerModel", stgymaster.AmiBrokerModel),
                                                                         new XElement("StrategyType", stgymaster.StrategyType),
                                                                         new XElement("ExecutionType", stgymaster.ExecutionType),
                                                                         new XElement("TakeNewOrderOnSquareoff", stgymaster.TakeNewOrderOnSquareoff),
                                                                         new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                                         new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                                         new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                                         new XElement("NewOrderby", stgymaster.NewOrderby),
                                                                         new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                                         new XElement("Sqoffby", stgymaster.Sqoffby),
                                                                         new XElement("SqOffValue", stgymaster.SqOffValue),
                                                                         new XElement("Stoplossby", stgymaster.Stoplossby),
                                                                         new XElement("StoplossValue", stgymaster.StoplossValue),
                                                                         new XElement("PL", Utilities.RoundOffDecimal(ref stgymaster.PL)),
                                                                         new XElement("IsActive", false),
                                                                         new XElement("Nooftries", stgymaster.Nooftries),
                                                                         new XElement("M2M", stgymaster.M2M),
                                                                         new XElement("CreateDateTime", Utilities.ToStringDateTime(DateTime.Now)),
                                                                         new XElement("Remarks", stgymaster.Remarks),
                                                                         new XElement("IsRMSRejection", stgymaster.IsRMSRejection),
                                                                         new XElement("IsStoplossHit", stgymaster.IsStoplossHit),
                                                                         new XElement("AmiSymName", stgymaster.AmiSymName),
                                                                         new XElement("PendingQtyNew", stgymaster.PendingQtyNew),
                                                                         new XElement("ExchangeShortName", stgymaster.ExchangeShortName),
                                                                         new XElement("BSIndicatorLast", stgymaster.BSIndicatorLast.ToString()),
                                                                         new XElement("PendingQty", stgymaster.PendingQty),
                                                                         new XElement("TradeType", stgymaster.TradeType.ToString()),
                                                                         new XElement("IsIntraday", stgymaster.IsIntraday),
                                                                         new XElement("IntraUpDate", stgymaster.IntraUpDate))
                                                                         ));
                }
                // Writes the changed or new document. The file is replaced only once the full
                // document has been built in memory.
                xmldoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");
            }
            catch (Exception ex1) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex1); }
        }

        /// <summary>
        /// Finds the record whose StgyMasterId text equals the given id and overwrites its
        /// changeable children in place. If the file is missing, XDocument.Load throws and the
        /// failure is only logged. If no record matches, nothing is saved.
        /// </summary>
        public void UpdateXMLRecord(CAmiStrategyMaster stgymaster)
        {
            try
            {
                // The whole file is read into memory each call; the change reaches disk only
                // through the Save inside the match branch.
                XDocument xmldoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");
                //Get the element which we want to update
                XElement stgyele = xmldoc.Descendants("StragyMaster").Where(xml => xml.Element("StgyMasterId").Value == stgymaster.StgyMasterId.ToString()).FirstOrDefault();

                // A record that lacks any child element this block assigns makes Element return
                // null, so the assignment throws. The catch then logs it before the Save, and the
                // file keeps its old content.
                if (stgyele != null)
                {

                    // Only quantities, prices, flags, order and stop-loss settings, P and L, and
                    // status fields are rewritten. Identity fields such as customerid, StgyName,
                    // Token, ScripName, LotSize, Exchange, StrategyType, ExecutionType,
                    // AmiSymName, ExchangeShortName and TradeType keep the values written when the
                    // record was first added.
                    stgyele.Element("Depth").Value = Utilities.ToString(ref stgymaster.Depth);
                    stgyele.Element("OrderQuantity").Value = Utilities.ToString(ref stgymaster.OrderQuantity);
                    stgyele.Element("MaxQuantity").Value = Utilities.ToString(ref stgymaster.MaxQuantity);
                    stgyele.Element("BSIndicator").Value = stgymaster.BSIndicator.ToString();
                    stgyele.Element("ExistingQty").Value = Utilities.ToString(ref stgymaster.ExistingQty);
                    stgyele.Element("BlockedQty").Value = Utilities.ToString(ref stgymaster.BlockedQty);
                    stgyele.Element("BlockedSqOffQty").Value = Utilities.ToString(ref stgymaster.BlockedSqOffQty);
                    stgyele.Element("AvgPrice").Value = Utilities.RoundOffDecimal(ref stgymaster.AvgPrice);
                    stgyele.Element("OrderTol").Value = Utilities.RoundOffDecimal(ref stgymaster.OrderTol);
                    stgyele.Element("TakeNewOrderOnSquareoff").Value = Utilities.ToString(ref stgymaster.TakeNewOrderOnSquareoff);
                    stgyele.Element("isNewOrderAllowed").Value = Utilities.ToString(ref stgymaster.isNewOrderAllowed);
                    stgyele.Element("isSqOffAllowed").Value = Utilities.ToString(ref stgymaster.isSqOffAllowed);
                    stgyele.Element("isStoplossAllowed").Value = Utilities.ToString(ref stgymaster.isStoplossAllowed);
                    stgyele.Element("NewOrderby").Value = Utilities.ToString(ref stgymaster.NewOrderby);
                    stgyele.Element("NewOrdervalue").Value = Utilities.RoundOffDecimal(ref stgymaster.NewOrdervalue);
                    // Sqoffby and Stoplossby go through the ToString overload without ref, unlike
                    // the neighbouring fields.
                    stgyele.Element("Sqoffby").Value = Utilities.ToString(stgymaster.Sqoffby);
                    stgyele.Element("SqOffValue").Value = Utilities.RoundOffDecimal(ref stgymaster.SqOffValue);
                    stgyele.Element("Stoplossby").Value = Utilities.ToString(stgymaster.Stoplossby);
                    stgyele.Element("StoplossValue").Value = Utilities.RoundOffDecimal(ref stgymaster.StoplossValue);
                    stgyele.Element("PL").Value = Utilities.RoundOffDecimal(ref stgymaster.PL);
                    // Unlike the add and create methods, which always write false, this writes the
                    // record's own isActive value, so the stored flag reflects the last update.
                    stgyele.Element("IsActive").Value = Utilities.ToString(ref stgymaster.isActive);
                    stgyele.Element("Nooftries").Value = Utilities.ToString(ref stgymaster.Nooftries);
                    stgyele.Element("M2M").Value = Utilities.RoundOffDecimal(ref stgymaster.M2M);
                    // CreateDateTime is stamped with the current time on each update, so after the
                    // first update it holds the time of the latest write rather than the time of
                    // creation.
                    stgyele.Element("CreateDateTime").Value = Utilities.ToStringDateTime(DateTime.Now);
                    stgyele.Element("Remarks").Value = Utilities.ToString(stgymaster.Remarks);
                    stgyele.Element("IsRMSRejection").Value = Utilities.ToString(ref stgymaster.IsRMSRejection);
                    stgyele.Element("IsStoplossHit").Value = Utilities.ToString(ref stgymaster.IsStoplossHit);
                    stgyele.Element("PendingQtyNew").Value = Utilities.ToString(ref stgymaster.PendingQtyNew);
                    stgyele.Element("BSIndicatorLast").Value = stgymaster.BSIndicatorLast.ToString();
                    stgyele.Element("PendingQty").Value = Utilities.ToString(ref stgymaster.PendingQty);

                    // When both IsIntraday and IntraUpDate are missing, they are appended at the
                    // end of the record. If only one of them is missing, the else branch reads a
                    // null element and throws, and the catch logs it without saving.
                    if (stgyele.Element("IsIntraday") == null && stgyele.Element("IntraUpDate") == null)
                    {
                        XElement nxty = new XElement("IsIntraday", Utilities.ToString(ref stgymaster.IsIntraday));
                        XElement nxty1 = new XElement("IntraUpDate", Utilities.ToString(stgymaster.IntraUpDate));
                        stgyele.Add(nxty);
                        stgyele.Add(nxty1);
                    }
                    else
                    {
                        // Both elements exist, so their text is overwritten like the other fields.
                        stgyele.Element("IsIntraday").Value = Utilities.ToString(ref stgymaster.IsIntraday);
                        stgyele.Element("IntraUpDate").Value = Utilities.ToString(stgymaster.IntraUpDate);
                    }

                    // Saved only when a matching record was found and every assignment above
                    // succeeded.
                    xmldoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");
                }
            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }

        /// <summary>
        /// Removes the first StrategyMaster.xml record whose StgyMasterId text equals stgy_id. It
        /// then deletes that strategy's SignalHistory file; for id 42 that is SignalHistory42.xml
        /// in the same folder. If StrategyMaster.xml is missing, Load throws, the catch logs it,
        /// and the signal file is not deleted either.
        /// </summary>
        public void DeleteXMLRecord(long stgy_id)
        {
            try
            {
                //Load xml
                XDocument xdoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");

                if (xdoc != null)
                {
                    lock (xdoc)
                    {
                        // A record without a StgyMasterId child makes Element return null inside
                        // the predicate, which throws and ends the method through the catch.
                        XElement book = xdoc.Descendants("StragyMaster").Where(xml => xml.Element("StgyMasterId").Value == stgy_id.ToString()).FirstOrDefault();

                        if (book != null)
                        {
                            book.Remove();
                        }

                        // Saved whether or not a record was removed, so a call with an unknown id
                        // still rewrites the file with the same content.
                        xdoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml");

                        GC.SuppressFinalize(xdoc);
                    }
                }

                // The signal file is deleted only when it exists, so a strategy that never
                // received a signal causes no error here.
                if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id + ".xml"))
                {
                    FileOperations.DeleteFile(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id + ".xml");
                }

            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }

        /// <summary>
        /// Appends a copy of the record to StrategyMasterDeleted.xml, creating that file when it is
        /// absent. The copy uses the same layout as StrategyMaster.xml, IsActive is set to false
        /// and CreateDateTime is the time of the call. Nothing here reads that file back or removes
        /// the record from the live file or the map.
        /// </summary>
        public void CreateDeletedStgyXMl(CAmiStrategyMaster stgymaster)
        {
            try
            {
                XDocument xmldoc = null;
                // Same append-or-create choice as AddStgyXml, but against the separate
                // deleted-records file.
                if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMasterDeleted.xml"))
                {
                    xmldoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMasterDeleted.xml");

                    XElement root = xmldoc.Element("StrategyMasterContainer");

                    // A root named other than StrategyMasterContainer gives null here, so Add
                    // throws and the catch logs it without saving.
                    root.Add(new XElement("StragyMaster",
                                                                         new XElement("customerid", stgymaster.customerid),
                                                                         new XElement("customer", stgymaster.customer),
                                                                         new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                                         new XElement("StgyName", stgymaster.StgyName),
                                                                         new XElement("Token", stgymaster.Token),
                                                                         new XElement("ScripName", stgymaster.ScripName),
                                                                         new XElement("Depth", stgymaster.Depth),
                                                                         new XElement("OrderQuantity", stgymaster.OrderQuantity),
                                                                         new XElement("MaxQuantity", stgymaster.MaxQuantity),
                                                                         new XElement("BSIndicator", stgymaster.BSIndicator.ToString()),
                                                                         new XElement("ExistingQty", stgymaster.ExistingQty),
                                                                         new XElement("BlockedQty", stgymaster.BlockedQty),
                                                                         new XElement("BlockedSqOffQty", stgymaster.BlockedSqOffQty),
                                                                         new XElement("AvgPrice", Utilities.RoundOffDecimal(ref stgymaster.AvgPrice)),
                                                                         new XElement("OrderTol", Utilities.RoundOffDecimal(ref stgymaster.OrderTol)),
                                                                         new XElement("LotSize", stgymaster.LotSize),
                                                                         new XElement("Exchange", stgymaster.Exchange),
                                                                         new XElement("AmiBrokerModel", stgymaster.AmiBrokerModel),
                                                                         new XElement("StrategyType", stgymaster.StrategyType),
                                                                         new XElement("ExecutionType", stgymaster.ExecutionType),
                                                                         new XElement("TakeNewOrderOnSquareoff", stgymaster.TakeNewOrderOnSquareoff),
                                                                         new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                                         new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                                         new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                                         new XElement("NewOrderby", stgymaster.NewOrderby),
                                                                         new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                                         new XElement("Sqoffby", stgymaster.Sqoffby),
                                                                         new XElement("SqOffValue", stgymaster.SqOffValue),
                                                                         new XElement("Stoplossby", stgymaster.Stoplossby),
                                                                         new XElement("StoplossValue", stgymaster.StoplossValue),
                                                                         new XElement("PL", Utilities.RoundOffDecimal(ref stgymaster.PL)),
                                                                         new XElement("IsActive", false),
                                                                         new XElement("Nooftries", stgymaster.Nooftries),
                                                                         new XElement("M2M", stgymaster.M2M),
                                                                         new XElement("CreateDateTime", Utilities.ToStringDateTime(DateTime.Now)),
                                                                         new XElement("Remarks", stgymaster.Remarks),
                                                                         new XElement("IsRMSRejection", stgymaster.IsRMSRejection),
                                                                         new XElement("IsStoplossHit", stgymaster.IsStoplossHit),
                                                                         new XElement("AmiSymName", stgymaster.AmiSymName),
                                                                         new XElement("PendingQtyNew", stgymaster.PendingQtyNew),
                                                                         new XElement("ExchangeShortName", stgymaster.ExchangeShortName),
                                                                         new XElement("BSIndicatorLast", stgymaster.BSIndicatorLast.ToString()),
                                                                         new XElement("PendingQty", stgymaster.PendingQty),
                                                                         new XElement("TradeType", stgymaster.TradeType.ToString()),
                                                                         new XElement("IsIntraday", stgymaster.IsIntraday),
                                                                         new XElement("IntraUpDate", stgymaster.IntraUpDate))
                                    );
                }
                else
                {
                    // First deletion, so a new document is created whose container holds only this
                    // record.
                    xmldoc = new XDocument(new XElement("StrategyMasterContainer",

                                new XElement("StragyMaster",
                                                                         new XElement("customerid", stgymaster.customerid),
                                                                         new XElement("customer", stgymaster.customer),
                                                                         new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                                         new XElement("StgyName", stgymaster.StgyName),
                                                                         new XElement("Token", stgymaster.Token),
                                                                         new XElement("ScripName", stgymaster.ScripName),
                                                                         new XElement("Depth", stgymaster.Depth),
                                                                         new XElement("OrderQuantity", stgymaster.OrderQuantity),
                                                                         new XElement("MaxQuantity", stgymaster.MaxQuantity),
                                                                         new XElement("BSIndicator", stgymaster.BSIndicator.ToString()),
                                                                         new XElement("ExistingQty", stgymaster.ExistingQty),
                                                                         new XElement("BlockedQty", stgymaster.BlockedQty),
                                                                         new XElement("BlockedSqOffQty", stgymaster.BlockedSqOffQty),
                                                                         new XElement("AvgPrice", Utilities.RoundOffDecimal(ref stgymaster.AvgPrice)),
                                                                         new XElement("OrderTol", Utilities.RoundOffDecimal(ref stgymaster.OrderTol)),
                                                                         new XElement("LotSize", stgymaster.LotSize),
                                                                         new XElement("Exchange", stgymaster.Exchange),
                                                                         new XElement("AmiBrokerModel", stgymaster.AmiBrokerModel),
                                                                         new XElement("StrategyType", stgymaster.StrategyType),
                                                                         new XElement("ExecutionType", stgymaster.ExecutionType),
                                                                         new XElement("TakeNewOrderOnSquareoff", stgymaster.TakeNewOrderOnSquareoff),
                                                                         new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                                         new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                                         new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                                         new XElement("NewOrderby", stgymaster.NewOrderby),
                                                                         new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                                         new XElement("Sqoffby", stgymaster.Sqoffby),
                                                                         new XElement("SqOffValue", stgymaster.SqOffValue),
                                                                         new XElement("Stoplossby", stgymaster.Stoplossby),
                                                                         new XElement("StoplossValue", stgymaster.StoplossValue),
                                                                         new XElement("PL", Utilities.RoundOffDecimal(ref stgymaster.PL)),
                                                                         new XElement("IsActive", false),
                                                                         new XElement("Nooftries", stgymaster.Nooftries),
                                                                         new XElement("M2M", stgymaster.M2M),
                                                                         new XElement("CreateDateTime", Utilities.ToStringDateTime(DateTime.Now)),
                                                                         new XElement("Remarks", stgymaster.Remarks),
                                                                         new XElement("IsRMSRejection", stgymaster.IsRMSRejection),
                                                                         new XElement("IsStoplossHit", stgymaster.IsStoplossHit),
                                                                         new XElement("AmiSymName", stgymaster.AmiSymName),
                                                                         new XElement("PendingQtyNew", stgymaster.PendingQtyNew),
                                                                         new XElement("ExchangeShortName", stgymaster.ExchangeShortName),
                                                                         new XElement("BSIndicatorLast", stgymaster.BSIndicatorLast.ToString()),
                                                                         new XElement("PendingQty", stgymaster.PendingQty),
                                                                         new XElement("TradeType", stgymaster.TradeType.ToString()),
                                                                         new XElement("IsIntraday", stgymaster.IsIntraday),
                                                                         new XElement("IntraUpDate", stgymaster.IntraUpDate))


                                ));
                }

                // Replaces the deleted-records file with the document built in memory.
                xmldoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMasterDeleted.xml");
            }
            catch (Exception ex1) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex1); }
        }

        /// <summary>
        /// LoadFromXML() loads the strategies saved in StrategyMaster.xml
        /// </summary>
        public void LoadFromXML()
        {
            try
            {
                if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml"))
                {
                    // XDocument.Load runs at once and reads the whole file, but the Select is
                    // lazy. Each record is converted only as the foreach below pulls it. Every
                    // child must be present and parse except IsIntraday and IntraUpDate, which
                    // default to false and empty. Convert.ToBoolean accepts the true and false
                    // text written by the add methods.
                    IEnumerable<CAmiStrategyMaster> strategymasterweb = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml").Elements("StrategyMasterContainer").Elements("StragyMaster").Select(x =>
                        new CAmiStrategyMaster()
                        {
                            customerid = Convert.ToInt32(x.Element("customerid").Value),
                            customer = x.Element("customer").Value,
                            StgyMasterId = Convert.ToInt64(x.Element("StgyMasterId").Value),
                            StgyName = x.Element("StgyName").Value,
                            Token = Convert.ToInt32(x.Element("Token").Value),
                            ScripName = x.Element("ScripName").Value,
                            Depth = Convert.ToInt32(x.Element("Depth").Value),
                            OrderQuantity = Convert.ToInt32(x.Element("OrderQuantity").Value),
                            MaxQuantity = Convert.ToInt32(x.Element("MaxQuantity").Value),
                            BSIndicator = (Pelralix.TradeTiger.Global.Constants.OrderTradeType)Enum.Parse(typeof(Pelralix.TradeTiger.Global.Constants.OrderTradeType), x.Element("BSIndicator").Value),
                            ExistingQty = Convert.ToInt32(x.Element("ExistingQty").Value),
                            BlockedQty = Convert.ToInt32(x.Element("BlockedQty").Value),
                            BlockedSqOffQty = Convert.ToInt32(x.Element("BlockedSqOffQty").Value),
                            AvgPrice = Convert.ToDecimal(x.Element("AvgPrice").Value),
                            OrderTol = Convert.ToDecimal(x.Element("OrderTol").Value),
                            LotSize = Convert.ToInt32(x.Element("LotSize").Value),
                            Exchange = x.Element("Exchange").Value,
                            AmiBrokerModel = x.Element("AmiBrokerModel").Value,
                            StrategyType = AmiBrokerConstants.ParseEnum<AmiBrokerConstants.StrategyType>(x.Element("StrategyType").Value),
                            ExecutionType = x.Element("ExecutionType").Value,
                            TakeNewOrderOnSquareoff = Convert.ToBoolean(x.Element("TakeNewOrderOnSquareoff").Value),
                            isNewOrderAllowed = Convert.ToBoolean(x.Element("isNewOrderAllowed").Value),
                            isSqOffAllowed = Convert.ToBoolean(x.Element("isSqOffAllowed").Value),
                            isStoplossAllowed = Convert.ToBoolean(x.Element("isStoplossAllowed").Value),
                            NewOrderby = Convert.ToInt32(x.Element("NewOrderby").Value),
                            NewOrdervalue = Convert.ToDecimal(x.Element("NewOrdervalue").Value),
                            Sqoffby = x.Element("Sqoffby").Value,
                            SqOffValue = Convert.ToDecimal(x.Element("SqOffValue").Value),
                            Stoplossby = x.Element("Stoplossby").Value,
                            StoplossValue = Convert.ToDecimal(x.Element("StoplossValue").Value),
                            PL = Convert.ToDecimal(x.Element("PL").Value),
                            isActive = Convert.ToBoolean(x.Element("IsActive").Value),
                            Nooftries = Convert.ToInt32(x.Element("Nooftries").Value),
                            M2M = Convert.ToDecimal(x.Element("M2M").Value),
                            Remarks = Utilities.ToString(x.Element("Remarks").Value),
                            IsRMSRejection = Convert.ToBoolean(x.Element("IsRMSRejection").Value),
                            IsStoplossHit = Convert.ToBoolean(x.Element("IsStoplossHit").Value),
                            PendingQtyNew = Convert.ToInt32(x.Element("PendingQtyNew").Value),
                            ExchangeShortName = x.Element("ExchangeShortName").Value,
                            BSIndicatorLast = (Pelralix.TradeTiger.Global.Constants.OrderTradeType)Enum.Parse(typeof(Pelralix.TradeTiger.Global.Constants.OrderTradeType), x.Element("BSIndicatorLast").Value),
                            PendingQty = Convert.ToInt32(x.Element("PendingQty").Value),
                            TradeType = AmiBrokerConstants.ParseEnum<AmiBrokerConstants.TradeType>(x.Element("TradeType").Value),
                            IsIntraday = (x.Element("IsIntraday") == null) ? false : Convert.ToBoolean(x.Element("IsIntraday").Value),
                            IntraUpDate = (x.Element("IntraUpDate") == null) ? string.Empty : Convert.ToString(x.Element("IntraUpDate").Value)


                        });
                    // The map is emptied before the lazy records are converted. If a record fails
                    // to parse, the exception leaves the foreach and reaches the outer catch. The
                    // map then holds only the records read before the bad one. For example, with
                    // records 1, 2 and 3 where 2 has text in Depth, only 1 stays loaded.
                    kStgyidvStrategyMaster.Clear();
                    foreach (CAmiStrategyMaster stgy in strategymasterweb)
                    {
                        // Reset for each record but not for each client, so once a record's token
                        // is found it stays valid for the rest of the client loop.
                        bool bValidToken = false;

                        // Holds the client list's lock for the whole check of this record,
                        // including the scrip master lookups, so other code locking the same list
                        // waits until it ends.
                        lock (UserInfo.ClientList)
                        {
                            // With at least one client, a record is kept when its customerid
                            // equals any client's LoginID. With no clients, it is compared only
                            // with UserInfo.LoginID in the else branch below.
                            if (UserInfo.ClientList.Count > 0)
                            {
                                foreach (AdminUserInfo client in UserInfo.ClientList)
                                {
                                    try
                                    {
                                        // LoginID is converted for each comparison inside the
                                        // per-client try. A LoginID that isn't an integer is
                                        // logged and the loop moves on to the next client.
                                        if (stgy.customerid == Convert.ToInt32(client.LoginID))
                                        {
                                            // A new id goes through the token check. An id seen
                                            // earlier in this load goes straight to the
                                            // replacement branch.
                                            if (!kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                                            {
                                                // In this branch the NFO, MCXO, RMF and NCM
                                                // exchanges are checked.
                                                if (stgy.Exchange.Equals(Constants.bNFO))  //FNO
                                                {
                                                    // Tokens are looked up as strings in the exchange's
                                                    // scrip master. An empty scrip master, or an
                                                    // exchange not named in these branches, leaves
                                                    // bValidToken false, so the record is dropped from
                                                    // the map for this load although it stays in the
                                                    // file.
                                                    if (MarketData.NFScripmaster.Count > 0)
                                                    {
                                                        if (MarketData.NFScripmaster.ContainsKey(stgy.Token.ToString()))
                                                        {
                                                            bValidToken = true;
                                                        }
                                                    }
                                                }
                                                else if (stgy.Exchange.Equals(Constants.bMCXO))  //MCXO
                                                {
                                                    if (MarketData.MXScripmaster.Count > 0)
                                                    {
                                                        if (MarketData.MXScripmaster.ContainsKey(stgy.Token.ToString()))
                                                        {
                                                            bValidToken = true;
                                                        }
                                                    }
                                                }
                                                else if (stgy.Exchange.Equals(Constants.bRMF))
                                                {
                                                    if (MarketData.NRScripmaster.Count > 0)
                                                    {
                                                        if (MarketData.NRScripmaster.ContainsKey(stgy.Token.ToString()))
                                                        {
                                                            bValidToken = true;
                                                        }
                                                    }
                                                }
                                                else if (stgy.Exchange.Equals(Constants.bNCM))
                                                {
                                                    if (MarketData.NCScripmaster.Count > 0)
                                                    {
                                                        if (MarketData.NCScripmaster.ContainsKey(stgy.Token.ToString()))
                                                        {
                                                            bValidToken = true;
                                                        }
                                                    }
                                                }

                                                // For example, an NFO record whose token 1234 is a
                                                // key of NFScripmaster is added under its
                                                // StgyMasterId. If the key is missing, the record is
                                                // skipped and gets no signal list.
                                                if (bValidToken)
                                                {
                                                    // dicStgyIDvSignalHistory is set through its
                                                    // indexer on a map that this method never clears. An
                                                    // id that already has an entry from an earlier load
                                                    // gets a fresh empty list.
                                                    kStgyidvStrategyMaster.Add(stgy.StgyMasterId, stgy);

                                                    //Refresh signal history 
                                                    dicStgyIDvSignalHistory[stgy.StgyMasterId] = new BindingList<SignalRequest>();
                                                }

                                            }
                                            else
                                            {
                                                // A second record with an id already in the map
                                                // replaces the first without a token check, and its
                                                // signal list is left as it is. With two records for
                                                // id 7, the map keeps the later one.
                                                kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                                            }
                                        }
                                    }
                                    catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
                                }
                            }
                            else if (stgy.customerid == Convert.ToInt32(UserInfo.LoginID))
                            {
                                // Same token rules as the client branch: a new id is kept only if
                                // its token is in its exchange's scrip master.
                                if (!kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                                {
                                    if (stgy.Exchange.Equals(Constants.bNFO))  //FNO
                                    {
                                        if (MarketData.NFScripmaster.Count > 0)
                                        {
                                            if (MarketData.NFScripmaster.ContainsKey(stgy.Token.ToString()))
                                            {
                                                bValidToken = true;
                                            }
                                        }
                                    }
                                    else if (stgy.Exchange.Equals(Constants.bMCXO))  //MCXO
                                    {
                                        if (MarketData.MXScripmaster.Count > 0)
                                        {
                                            if (MarketData.MXScripmaster.ContainsKey(stgy.Token.ToString()))
                                            {
                                                bValidToken = true;
                                            }
                                        }
                                    }
                                    else if (stgy.Exchange.Equals(Constants.bRMF))
                                    {
                                        if (MarketData.NRScripmaster.Count > 0)
                                        {
                                            if (MarketData.NRScripmaster.ContainsKey(stgy.Token.ToString()))
                                            {
                                                bValidToken = true;
                                            }
                                        }
                                    }
                                    else if (stgy.Exchange.Equals(Constants.bNCM))
                                    {
                                        if (MarketData.NCScripmaster.Count > 0)
                                        {
                                            if (MarketData.NCScripmaster.ContainsKey(stgy.Token.ToString()))
                                            {
                                                bValidToken = true;
                                            }
                                        }
                                    }

                                    // Here dicStgyIDvSignalHistory is also set through its
                                    // indexer, so an id from an earlier load gets a fresh empty
                                    // list.
                                    if (bValidToken)
                                    {
                                        kStgyidvStrategyMaster.Add(stgy.StgyMasterId, stgy);

                                        //Refresh signal history 
                                        dicStgyIDvSignalHistory[stgy.StgyMasterId] = new BindingList<SignalRequest>();
                                    }

                                }
                                else
                                {
                                    // As in the client branch, a repeated id replaces the stored
                                    // record without a token check.
                                    kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }


        /// <summary>
        /// Removes the strategies whose symbols have expired from the scrip masters.
        /// This method does its work only once.
        /// </summary>
        public void checkForExpiryStgy()
        {
            // Runs the sweep once per instance. Records whose token no longer appears in a
            // non-empty scrip master have their XML record and signal file deleted and are removed
            // from the map.
            try
            {
                // Ids are gathered first and removed after the loop, because removing entries from
                // a Dictionary while enumerating its Values throws InvalidOperationException.
                List<long> stgyToRemoveFromStrategyMaster = new List<long>();
                // After one complete sweep the flag makes every later call a no-op. An exception
                // before the flag is set leaves it false, so the next call runs the sweep again.
                if (!bExpiryStgyCalculated)
                {
                    // Only NFO, MCXO and RMF are checked. Records on any other exchange, NCM
                    // included, are never removed by this sweep.
                    foreach (CAmiStrategyMaster _item in kStgyidvStrategyMaster.Values)
                    {
                        if (_item.Exchange.Equals(Constants.bNFO))  //FNO
                        {
                            // An empty scrip master removes nothing. If the sweep runs before a
                            // scrip master is filled, its records are kept, and because the flag
                            // is set anyway they are not checked again.
                            if (MarketData.NFScripmaster.Count > 0)
                            {
                                if (MarketData.NFScripmaster.ContainsKey(_item.Token.ToString()))
                                {

                                }
                                else
                                {
                                    // For example, an NFO record with token 5678 is queued for
                                    // removal when NFScripmaster is non-empty but has no key 5678.
                                    stgyToRemoveFromStrategyMaster.Add(_item.StgyMasterId);
                                }

                            }
                        }
                        else if (_item.Exchange.Equals(Constants.bMCXO))  //MCXO
                        {
                            if (MarketData.MXScripmaster.Count > 0)
                            {
                                if (MarketData.MXScripmaster.ContainsKey(_item.Token.ToString()))
                                {

                                }
                                else
                                {
                                    stgyToRemoveFromStrategyMaster.Add(_item.StgyMasterId);
                                }

                            }
                        }
                        else if (_item.Exchange.Equals(Constants.bRMF)) //RM market
                        {
                            // In this sweep, RMF tokens are checked against NRScripmaster, as
                            // LoadFromXML does.
                            if (MarketData.NRScripmaster.Count > 0)
                            {
                                if (MarketData.NRScripmaster.ContainsKey(_item.Token.ToString()))
                                {

                                }
                                else
                                {
                                    stgyToRemoveFromStrategyMaster.Add(_item.StgyMasterId);
                                }

                            }
                        }
                    }

                    // Nothing queued means no file is touched, though the flag below is still set.
                    if (stgyToRemoveFromStrategyMaster.Count > 0)
                    {
                        foreach (long _item in stgyToRemoveFromStrategyMaster)
                        {
                            // Each removal rewrites StrategyMaster.xml and deletes that strategy's
                            // SignalHistory file. A failure inside DeleteXMLRecord is logged there
                            // and the loop goes on to the next id.
                            DeleteXMLRecord(_item);

                            // The map entry is removed under the map's own lock even when the XML
                            // delete has failed, so memory and file can disagree until the next
                            // load.
                            lock (kStgyidvStrategyMaster)
                            {
                                // The matching entry in dicStgyIDvSignalHistory is left in place,
                                // so LoadAmiBrokerSignalsFromXML still visits the id and simply
                                // finds no file.
                                kStgyidvStrategyMaster.Remove(_item);
                            }
                        }
                    }
                    // Set only after every queued id has been handled without an exception
                    // escaping to the outer catch.
                    bExpiryStgyCalculated = true;
                }
            }

            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }
        /// <summary>
        /// Add or Update ami brokers signals in xml.
        /// </summary>
        /// <param name="signal"></param>
        public void AddUpdateAmiSignalsInXML(SignalRequest signal)
        {
            // Appends one signal to its strategy's SignalHistory file, creating the file when it
            // is absent. It never looks for an existing entry with the same OrderId, so sending a
            // signal twice stores it twice.
            XDocument xmldoc = null;
            try
            {
                // The file name is built from the signal's own StgyMasterId; for id 42 that is
                // SignalHistory42.xml. DeleteSignalsXMLRecord and LoadAmiBrokerSignalsFromXML rely
                // on this name.
                if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + signal.StgyMasterId + ".xml"))
                {
                    xmldoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + signal.StgyMasterId + ".xml");

                    // The root must be named SignalHistoryContainer. Otherwise root is null, Add
                    // throws, and the catch logs it without saving.
                    XElement root = xmldoc.Element("SignalHistoryContainer");

                    // The element named OrderId holds SignalID. LoadAmiBrokerSignalsFromXML reads
                    // OrderId back into SignalID, and DeleteSignalsXMLRecord matches on it.
                    root.Add(new XElement("SignalHistory",
                                                                        new XElement("OrderId", signal.SignalID),
                                                                        new XElement("StgyMasterId", signal.StgyMasterId),
                                                                        new XElement("CustomerID", signal.CID),
                                                                        new XElement("BSIndicator", signal.BS),
                                                                        new XElement("Quantity", signal.Qty),
                                                                        new XElement("Price", signal.Price),
                                                                        new XElement("TimeStampHis", signal.TimeStampHis),
                                                                        new XElement("ExecutionType", signal.ExecutionType),
                                                                        new XElement("Timeframe", signal.Timeframe),
                                                                        new XElement("ScripName", signal.ScripName)
                                                                        ));
                }
                else
                {
                    // No file yet, so a new document is built holding only this signal.
                    xmldoc = new XDocument(new XElement("SignalHistoryContainer",

                                new XElement("SignalHistory",
                                                                        new XElement("OrderId", signal.SignalID),
                                                                        new XElement("StgyMasterId", signal.StgyMasterId),
                                                                        new XElement("CustomerID", signal.CID),
                                                                        new XElement("BSIndicator", signal.BS),
                                                                        new XElement("Quantity", signal.Qty),
                                                                        new XElement("Price", signal.Price),
                                                                        new XElement("TimeStampHis", signal.TimeStampHis),
                                                                        new XElement("ExecutionType", signal.ExecutionType),
                                                                        new XElement("Timeframe", signal.Timeframe),
                                                                        new XElement("ScripName", signal.ScripName)
                                                                        ))
                                );
                }

                //Now finally Save the modified XML Back to the file.
                xmldoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + signal.StgyMasterId + ".xml");

            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }

        /// <summary>
        /// Deletes one loaded signal, or the whole signals xml of the strategy when check is "new"
        /// </summary>
        public void DeleteSignalsXMLRecord(long signal_id, long stgy_id, string check)
        {
            // When check is "new", the strategy's whole signal file is deleted and signal_id is
            // ignored. Any other value removes only the first signal matching both ids. A null
            // check makes Equals throw, and the catch only logs it.
            try
            {
                XDocument xmldoc = null;
                // Equals here is an ordinal, case-sensitive comparison, so "New" or "NEW" takes
                // the single-signal branch instead.
                if (check.Equals("new"))
                {
                    //Delete if file already exists
                    if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id.ToString() + ".xml"))
                    {
                        // Deleted only when it exists, so repeating the call is harmless.
                        FileOperations.DeleteFile(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id.ToString() + ".xml");
                    }

                }
                else
                {

                    // Without a file, xmldoc stays null and nothing is saved below.
                    if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id.ToString() + ".xml"))
                    {
                        //Load xml
                        xmldoc = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id.ToString() + ".xml");

                        //Get the element which we want to remove
                        XElement prodelem = xmldoc.Element("SignalHistoryContainer").Elements("SignalHistory").ToList().Where(prod => prod.Element("OrderId").Value.ToString() == signal_id.ToString() && prod.Element("StgyMasterId").Value.ToString() == stgy_id.ToString()).FirstOrDefault();

                        //Remove that element
                        if (prodelem != null)
                        {
                            // Only the first signal whose OrderId and StgyMasterId texts equal the
                            // given ids is removed. Later duplicates written by
                            // AddUpdateAmiSignalsInXML remain.
                            prodelem.Remove();
                        }

                    }



                    // Saved whenever the file was loaded, even when no signal matched, so an
                    // unmatched call rewrites the same content.
                    if (xmldoc != null)
                        xmldoc.Save(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + stgy_id.ToString() + ".xml");
                }


            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }

        /// <summary>
        /// Method to load signal files
        /// </summary>
        public void LoadAmiBrokerSignalsFromXML()
        {
            // Adds signals from each strategy's SignalHistory file to that strategy's list in
            // dicStgyIDvSignalHistory. It adds to whatever the lists already hold, so a second
            // call without LoadFromXML in between appends every signal again.
            try
            {
                // Only ids already in the map are visited. LoadFromXML puts them there, so it has
                // to run first, and files for ids that aren't loaded are ignored.
                foreach (KeyValuePair<long, BindingList<SignalRequest>> row in dicStgyIDvSignalHistory)
                {
                    // A strategy with no signal file keeps its list unchanged.
                    if (FileOperations.FileExists(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + row.Key + ".xml"))
                    {
                        // As in LoadFromXML, Load runs at once and each signal is converted as the
                        // foreach pulls it. Quantity and Price may be missing and default to zero;
                        // every other child is required. StgyMasterId is parsed as a 32-bit
                        // integer, so an id above 2147483647 throws OverflowException. One try
                        // wraps the whole loop, so any such failure stops loading for this
                        // strategy and every strategy after it.
                        IEnumerable<SignalRequest> signalrequestweb = XDocument.Load(FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory" + row.Key + ".xml").Elements("SignalHistoryContainer").Elements("SignalHistory").Select(x => new SignalRequest()
                        {
                            SignalID = Convert.ToInt32(x.Element("OrderId").Value),
                            StgyMasterId = Convert.ToInt32(x.Element("StgyMasterId").Value),
                            CID = Convert.ToInt32(x.Element("CustomerID").Value),
                            BS = Utilities.ToString(x.Element("BSIndicator").Value),
                            Qty = (x.Element("Quantity") == null) ? 0 : Convert.ToInt32(x.Element("Quantity").Value),
                            Price = (x.Element("Price") == null) ? decimal.Zero : decimal.Parse(x.Element("Price").Value),
                            TimeStampHis = Utilities.ToString(x.Element("TimeStampHis").Value),
                            ExecutionType = Utilities.ToString(x.Element("ExecutionType").Value),
                            Timeframe = Utilities.ToString(x.Element("Timeframe").Value),
                            ScripName = Utilities.ToString(x.Element("ScripName").Value)
                        });

                        // Signals are added in document order, which is the order
                        // AddUpdateAmiSignalsInXML appended them.
                        foreach (SignalRequest signal in signalrequestweb)
                        {

                            // The indexer only reads the list stored for the key and doesn't
                            // change the dictionary, so adding to the list here doesn't disturb
                            // the enumeration of the dictionary. Each Add raises one ListChanged
                            // event on the list.
                            dicStgyIDvSignalHistory[row.Key].Add(signal);
                        }
                    }
                }
            }
            catch (Exception ex) { Utilities.ExceptionLog(MethodBase.GetCurrentMethod().Name, this.GetType().Name, ex); }
        }
    }
}
