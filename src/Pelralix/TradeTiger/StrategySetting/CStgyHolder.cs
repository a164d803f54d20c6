/*
 * Holds one shared table of two-leg strategies keyed by strategy id, and keeps it mirrored to
 * StrategyMaster.xml in the strategy folder. LoadFromXML fills the table from that file and drops
 * records whose scrip dates have passed. AddStgyXml, UpdateXMLRecord and DeleteXMLRecord each load
 * the whole file, change one Strategy element and save it again, while CreateStgyXMl rewrites the
 * file from the table. Removed strategies are appended to DeletedStrategyMaster.xml, and Serialize
 * and DeSerailize save and restore the table itself through a DataContractSerializer snapshot
 * file. checkForExpiryStgy does nothing until the NFO and MCX scrip masters in MarketData hold
 * entries, and after one full pass it never runs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Xml.Linq;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// Built only through Reference, so every caller shares one instance and one strategy table.
    /// </summary>
    public class CStgyHolder
    {
        /// <summary>
        /// Strategy id to strategy. LoadFromXML clears and refills it, DeSerailize replaces the
        /// whole object, and CreateStgyXMl and Serialize write it out. checkForExpiryStgy and
        /// Serialize lock this object while they remove from it or write it; LoadFromXML fills it
        /// without taking that lock.
        /// </summary>
        public Dictionary<long, CStrategyMaster> kStgyidvStrategyMaster = new Dictionary<long, CStrategyMaster>();

        /// <summary>
        /// Set once checkForExpiryStgy has finished a pass, so later calls skip the scan. Nothing
        /// in this class ever resets it.
        /// </summary>
        bool is_expired_strk = false;

        /// <summary>
        /// Private so that the only instance is the one Reference creates.
        /// </summary>
        private CStgyHolder()
        {
        }

        /// <summary>
        /// The single instance. It stays null until Reference is first read.
        /// </summary>
        private static CStgyHolder eq = null;

        /// <summary>
        /// Creates the instance on first read and returns the same object on every later read. The
        /// getter takes no lock.
        /// </summary>
        public static CStgyHolder Reference
        {
            get
            {
                if (eq == null)
                    eq = new CStgyHolder();
                return eq;
            }
        }

        //create xml for Strategy.
        public void CreateStgyXMl()
        {
            try
            {
                // Builds a new document from every entry in the table, so the file on disk is
                // replaced rather than merged. An empty table produces a root element with no
                // Strategy children. isActive is always written as false whatever the object
                // holds. This method writes no isDeleted element, unlike AddStgyXml.
                XDocument xdoc = new XDocument(
               new XElement("Strategys",
                           from X in kStgyidvStrategyMaster.Values
                           select new XElement("Strategy",
                                                new XElement("customerid", X.customerid),
                                                new XElement("customer", X.customer),
                                                new XElement("StgyMasterId", X.StgyMasterId),
                                                new XElement("StgyName", X.StgyName),
                                                new XElement("Token1", X.Token1),
                                                new XElement("Token2", X.Token2),
                                                new XElement("ScripName1", X.ScripName1),
                                                new XElement("ScripName2", X.ScripName2),
                                                new XElement("Scrip1Depth", X.Scrip1Depth),
                                                new XElement("Scrip2Depth", X.Scrip2Depth),
                                                new XElement("Scrip1Maxqty", X.Scrip1Maxqty),
                                                new XElement("Scrip2Maxqty", X.Scrip2Maxqty),
                                                new XElement("Scrip1ExistingQty", X.Scrip1ExistingQty),
                                                new XElement("Scrip1BlockedQty", X.Scrip1BlockedQty),
                                                new XElement("Scrip1BlockedSqOffQty", X.Scrip1BlockedSqOffQty),
                                                new XElement("Scrip2ExistingQty", X.Scrip2ExistingQty),
                                                new XElement("Scrip2BlockedQty", X.Scrip2BlockedQty),
                                                new XElement("Scrip2BlockedSqOffQty", X.Scrip2BlockedSqOffQty),
                                                new XElement("Scrip1AvgPrice", X.Scrip1AvgPrice),
                                                new XElement("Scrip2AvgPrice", X.Scrip2AvgPrice),
                                                new XElement("Scrip1OrderTol", X.Scrip1OrderTol),
                                                new XElement("Scrip2OrderTol", X.Scrip2OrderTol),
                                                new XElement("Scrip1LotSize", X.Scrip1LotSize),
                                                new XElement("Scrip2LotSize", X.Scrip2LotSize),
                                                new XElement("Scrip1MinQty", X.Scrip1MinQty),
                                                new XElement("Scrip2MinQty", X.Scrip2MinQty),
                                                new XElement("Price1Ratio", X.Price1Ratio),
                                                new XElement("Price2Ratio", X.Price2Ratio),
                                                new XElement("IsDiffByRatio", X.IsDiffByRatio),
                                                new XElement("Scrip1Exchange", X.Scrip1Exchange),
                                                new XElement("Scrip2Exchange", X.Scrip2Exchange),
                                                new XElement("OrderType", X.OrderType),
                                                new XElement("ExecutionType", X.ExecutionType),
                                                new XElement("isNewOrderAllowed", X.isNewOrderAllowed),
                                                new XElement("isSqOffAllowed", X.isSqOffAllowed),
                                                new XElement("isStoplossAllowed", X.isStoplossAllowed),
                                                new XElement("NewOrderby", X.NewOrderby),
                                                new XElement("NewOrdervalue", X.NewOrdervalue),
                                                new XElement("Sqoffby", X.Sqoffby),
                                                new XElement("SqOffValue", X.SqOffValue),
                                                new XElement("Stoplossby", X.Stoplossby),
                                                new XElement("StoplossValue", X.StoplossValue),
                                                new XElement("AvgExistingDiff", X.AvgExistingDiff),
                                                new XElement("CurrDiff", X.CurrDiff),
                                                new XElement("PL", X.PL),
                                                new XElement("isActive", false),
                                                new XElement("Nooftries", X.Nooftries),
                                                new XElement("M2M", X.M2M),
                                                new XElement("timestamp", DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt")),
                                                new XElement("Scrip1Remarks", X.Scrip1Remarks),
                                                new XElement("Scrip2Remarks", X.Scrip2Remarks),
                                                new XElement("IsRMSRejection",X.IsRMSRejection),
                                                new XElement("IsStoplossHit", X.IsStoplossHit)
                                               )
                          )
                );
                // Creates the strategy folder when it is missing, so the Save below does not fail.
                // AddStgyXml, UpdateXMLRecord and DeleteXMLRecord do not do this and rely on the
                // folder already existing.
                DirectoryInfo mdir;
                if (!Directory.Exists(FoldersPath.Reference.StgyMasterFolderPath))
                    mdir = Directory.CreateDirectory(FoldersPath.Reference.StgyMasterFolderPath);
                // Overwrites StrategyMaster.xml. Any failure here or in building the document is
                // logged and not rethrown, so the caller cannot tell whether the file was written.
                xdoc.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));

            }
            catch (Exception ex)
            { ExceptionUtility.LogError(ex); }
        }
        /// <summary>
        /// Appends one strategy as a new Strategy element at the end of StrategyMaster.xml. It does
        /// not check whether that StgyMasterId is already in the file. If it is, the file holds two
        /// matches, and UpdateXMLRecord and DeleteXMLRecord, which use Single, then throw and log
        /// instead of changing either record.
        /// </summary>
        public void AddStgyXml(CStrategyMaster stgymaster)
        {
            try
            {
                // With no file yet, the document starts with the container alone.
                string file = Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml");
                // Loads the existing file, or starts a fresh document with only the root when the
                // file is missing.
                XDocument xdoc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("Strategys"));
                // A loaded file whose root is not named Strategys gives null here, and the Add
                // below then throws; the catch logs it and the file is left unchanged.
                XElement xroot = xdoc.Element("Strategys");
                XName nm = "Strategy";
                // Unlike CreateStgyXMl, this writes the object's own isActive value and an
                // isDeleted element. Booleans passed as XElement content are written in lowercase
                // ("true"/"false"). Convert.ToBoolean in LoadFromXML accepts those as well as the
                // "True"/"False" that UpdateXMLRecord writes.
                xroot.Add(new XElement(nm,
                                                new XElement("customerid", stgymaster.customerid),
                                                new XElement("customer", stgymaster.customer),
                                                new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                new XElement("StgyName", stgymaster.StgyName),
                                                new XElement("Token1", stgymaster.Token1),
                                                new XElement("Token2", stgymaster.Token2),
                                                new XElement("ScripName1", stgymaster.ScripName1),
                                                new XElement("ScripName2", stgymaster.ScripName2),
                                                new XElement("Scrip1Depth", stgymaster.Scrip1Depth),
                                                new XElement("Scrip2Depth", stgymaster.Scrip2Depth),
                                                new XElement("Scrip1Maxqty", stgymaster.Scrip1Maxqty),
                                                new XElement("Scrip2Maxqty", stgymaster.Scrip2Maxqty),
                                                new XElement("Scrip1ExistingQty", stgymaster.Scrip1ExistingQty),
                                                new XElement("Scrip1BlockedQty", stgymaster.Scrip1BlockedQty),
                                                new XElement("Scrip1BlockedSqOffQty", stgymaster.Scrip1BlockedSqOffQty),
                                                new XElement("Scrip2ExistingQty", stgymaster.Scrip2ExistingQty),
                                                new XElement("Scrip2BlockedQty", stgymaster.Scrip2BlockedQty),
                                                new XElement("Scrip2BlockedSqOffQty", stgymaster.Scrip2BlockedSqOffQty),
                                                new XElement("Scrip1AvgPrice", stgymaster.Scrip1AvgPrice),
                                                new XElement("Scrip2AvgPrice", stgymaster.Scrip2AvgPrice),
                                                new XElement("Scrip1OrderTol", stgymaster.Scrip1OrderTol),
                                                new XElement("Scrip2OrderTol", stgymaster.Scrip2OrderTol),
                                                new XElement("Scrip1LotSize", stgymaster.Scrip1LotSize),
                                                new XElement("Scrip2LotSize", stgymaster.Scrip2LotSize),
                                                new XElement("Scrip1MinQty", stgymaster.Scrip1MinQty),
                                                new XElement("Scrip2MinQty", stgymaster.Scrip2MinQty),
                                                new XElement("Price1Ratio", stgymaster.Price1Ratio),
                                                new XElement("Price2Ratio", stgymaster.Price2Ratio),
                                                new XElement("IsDiffByRatio", stgymaster.IsDiffByRatio),
                                                new XElement("Scrip1Exchange", stgymaster.Scrip1Exchange),
                                                new XElement("Scrip2Exchange", stgymaster.Scrip2Exchange),
                                                new XElement("OrderType", stgymaster.OrderType),
                                                new XElement("ExecutionType", stgymaster.ExecutionType),
                                                new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                new XElement("NewOrderby", stgymaster.NewOrderby),
                                                new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                new XElement("Sqoffby", stgymaster.Sqoffby),
                                                new XElement("SqOffValue", stgymaster.SqOffValue),
                                                new XElement("Stoplossby", stgymaster.Stoplossby),
                                                new XElement("StoplossValue", stgymaster.StoplossValue),
                                                new XElement("AvgExistingDiff", stgymaster.AvgExistingDiff),
                                                new XElement("CurrDiff", stgymaster.CurrDiff),
                                                new XElement("PL", stgymaster.PL),
                                                new XElement("isActive", stgymaster.isActive),
                                                new XElement("Nooftries", stgymaster.Nooftries),
                                                new XElement("M2M", stgymaster.M2M),
                                                new XElement("isDeleted", stgymaster.isDeleted),
                                                new XElement("timestamp", DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt")),
                                                new XElement("Scrip1Remarks",stgymaster.Scrip1Remarks),
                                                new XElement("Scrip2Remarks",stgymaster.Scrip2Remarks),
                                                new XElement("IsRMSRejection",stgymaster.IsRMSRejection),
                                                new XElement("IsStoplossHit", stgymaster.IsStoplossHit)
                                                  ));

                // Saves the whole document back, rewriting every record and not only the one
                // added.
                xdoc.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
            }

            catch (Exception ex)
            { ExceptionUtility.LogError(ex); }
        }
        /// <summary>
        /// Finds the Strategy element whose StgyMasterId text equals the id and overwrites its
        /// child values in place, so element order and any extra children are kept. The new values
        /// come from the passed object, and the table is not touched.
        /// </summary>
        public void UpdateXMLRecord(CStrategyMaster stgymaster)
        {
            try
            {
                // Throws when the file is missing. The catch logs it and nothing is written.
                XDocument xdoc = XDocument.Load(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
                // Compares text, so the stored id must be exactly the long's decimal form. For
                // example, the id 42 matches only "42", not " 42" or "042". Single throws when
                // there are zero or several matches, which lands in the catch, so nothing is
                // saved.
                var q = (from X in xdoc.Elements().Elements("Strategy")
                         where X.Element("StgyMasterId").Value == stgymaster.StgyMasterId+""
                         select X).Single();
                // Single has already thrown by this point if no record matched.
                if (q != null)
                {
                    // Each assignment needs the child element to exist. A record missing one, for
                    // example a Strategy element written without IsStoplossHit, makes Element
                    // return null and throws, and the save below is skipped.
                    q.Element("customerid").Value = Convert.ToString(stgymaster.customerid);
                    q.Element("customer").Value = stgymaster.customer;
                    q.Element("StgyMasterId").Value = Convert.ToString(stgymaster.StgyMasterId);
                    q.Element("StgyName").Value = stgymaster.StgyName;
                    q.Element("Token1").Value = Convert.ToString(stgymaster.Token1);
                    q.Element("Token2").Value = Convert.ToString(stgymaster.Token2);
                    q.Element("ScripName1").Value = stgymaster.ScripName1;
                    q.Element("ScripName2").Value = stgymaster.ScripName2;
                    q.Element("Scrip1Depth").Value = Convert.ToString(stgymaster.Scrip1Depth);
                    q.Element("Scrip2Depth").Value = Convert.ToString(stgymaster.Scrip2Depth);
                    q.Element("Scrip1Maxqty").Value = Convert.ToString(stgymaster.Scrip1Maxqty);
                    q.Element("Scrip2Maxqty").Value = Convert.ToString(stgymaster.Scrip2Maxqty);
                    q.Element("Scrip1ExistingQty").Value = Convert.ToString(stgymaster.Scrip1ExistingQty);
                    q.Element("Scrip1BlockedQty").Value = Convert.ToString(stgymaster.Scrip1BlockedQty);
                    q.Element("Scrip1BlockedSqOffQty").Value=Convert.ToString(stgymaster.Scrip1BlockedSqOffQty);
                    q.Element("Scrip2ExistingQty").Value=Convert.ToString(stgymaster.Scrip2ExistingQty);
                    q.Element("Scrip2BlockedQty").Value=Convert.ToString(stgymaster.Scrip2BlockedQty);
                    q.Element("Scrip2BlockedSqOffQty").Value=Convert.ToString(stgymaster.Scrip2BlockedSqOffQty);
                    q.Element("Scrip1AvgPrice").Value = Convert.ToString(stgymaster.Scrip1AvgPrice);
                    q.Element("Scrip2AvgPrice").Value = Convert.ToString(stgymaster.Scrip2AvgPrice);
                    q.Element("Scrip1OrderTol").Value = Convert.ToString(stgymaster.Scrip1OrderTol);
                    q.Element("Scrip2OrderTol").Value = Convert.ToString(stgymaster.Scrip2OrderTol);
                    q.Element("Scrip1LotSize").Value=Convert.ToString(stgymaster.Scrip1LotSize);
                    q.Element("Scrip2LotSize").Value=Convert.ToString(stgymaster.Scrip2LotSize);
                    q.Element("Scrip1MinQty").Value=Convert.ToString(stgymaster.Scrip1MinQty);
                    q.Element("Scrip2MinQty").Value=Convert.ToString(stgymaster.Scrip2MinQty);
                    q.Element("Price1Ratio").Value=Convert.ToString(stgymaster.Price1Ratio);
                    q.Element("Price2Ratio").Value = Convert.ToString(stgymaster.Price2Ratio);
                    q.Element("IsDiffByRatio").Value = Convert.ToString(stgymaster.IsDiffByRatio);
                    q.Element("Scrip1Exchange").Value = Convert.ToString(stgymaster.Scrip1Exchange);
                    q.Element("Scrip2Exchange").Value = Convert.ToString(stgymaster.Scrip2Exchange);
                    // OrderType is assigned directly as a string. A null OrderType on the object
                    // would make this assignment throw, so the record would not be saved.
                    q.Element("OrderType").Value=stgymaster.OrderType;
                    q.Element("ExecutionType").Value = Convert.ToString(stgymaster.ExecutionType);
                    q.Element("isNewOrderAllowed").Value = Convert.ToString(stgymaster.isNewOrderAllowed);
                    q.Element("isSqOffAllowed").Value = Convert.ToString(stgymaster.isSqOffAllowed);
                    q.Element("isStoplossAllowed").Value = Convert.ToString(stgymaster.isStoplossAllowed);
                    q.Element("NewOrderby").Value = Convert.ToString(stgymaster.NewOrderby);
                    q.Element("NewOrdervalue").Value = Convert.ToString(stgymaster.NewOrdervalue);
                    q.Element("Sqoffby").Value = Convert.ToString(stgymaster.Sqoffby);
                    q.Element("SqOffValue").Value = Convert.ToString(stgymaster.SqOffValue);
                    q.Element("Stoplossby").Value = Convert.ToString(stgymaster.Stoplossby);
                    q.Element("StoplossValue").Value = Convert.ToString(stgymaster.StoplossValue);
                    q.Element("AvgExistingDiff").Value = Convert.ToString(stgymaster.AvgExistingDiff);
                    q.Element("CurrDiff").Value = Convert.ToString(stgymaster.CurrDiff);
                    q.Element("PL").Value = Convert.ToString(stgymaster.PL);
                    // The object's real isActive is written here, while CreateStgyXMl always
                    // writes false. isDeleted is not updated by this method.
                    q.Element("isActive").Value = Convert.ToString(stgymaster.isActive);
                    q.Element("Nooftries").Value = Convert.ToString(stgymaster.Nooftries);
                    q.Element("M2M").Value = Convert.ToString(stgymaster.M2M);
                    // The timestamp is refreshed on every update, using a 12-hour clock with an
                    // AM/PM marker. LoadFromXML does not read it back.
                    q.Element("timestamp").Value = DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt");
                    q.Element("Scrip1Remarks").Value = Convert.ToString(stgymaster.Scrip1Remarks);
                    q.Element("Scrip2Remarks").Value = Convert.ToString(stgymaster.Scrip2Remarks);
                    q.Element("IsRMSRejection").Value = Convert.ToString(stgymaster.IsRMSRejection);
                    q.Element("IsStoplossHit").Value = Convert.ToString(stgymaster.IsStoplossHit);

                    // Saved only after every field has been set, so a failure partway through
                    // leaves the file as it was.
                    xdoc.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Loads StrategyMaster.xml, removes the one Strategy element whose StgyMasterId text
        /// equals the id, and saves the file. The table itself is not changed.
        /// </summary>
        public void DeleteXMLRecord(long stgy_id)
        {
            try
            {
                XDocument xdoc = XDocument.Load(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
                // As in UpdateXMLRecord, an id that is absent or duplicated makes Single throw;
                // the error is logged and the file is left unchanged.
                var q = (from X in xdoc.Elements().Elements("Strategy")
                         where X.Element("StgyMasterId").Value == stgy_id + ""
                         select X).Single();
                // Remove detaches the element from the loaded document, so the Save below writes
                // the file without it.
                q.Remove();
                xdoc.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Adds a copy of a strategy to DeletedStrategyMaster.xml, which is kept apart from the
        /// main file. Each call adds a new element, so removing the same id twice leaves two
        /// entries.
        /// </summary>
        public void CreateDeletedStgyXMl(CStrategyMaster stgymaster)
        {
            try
            {
                XDocument xdoc;
                // With an existing file the record is appended to its root; otherwise a new file
                // is created holding just this record.
                if(File.Exists(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "DeletedStrategyMaster.xml")))
                {
                    xdoc = XDocument.Load(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "DeletedStrategyMaster.xml"));
                // The root must be named Strategys, the same root name the main file uses. Any
                // other root gives null here, and the failure is logged.
                XElement xroot = xdoc.Element("Strategys");
                // Entries in this file are named DeletedStrategy, so a query for Strategy
                // elements, such as the one in LoadFromXML, would not pick them up.
                XName nm = "DeletedStrategy";
                // isActive is always written as false here, whatever the object holds.
                xroot.Add(new XElement(nm,
                                                new XElement("customerid", stgymaster.customerid),
                                                new XElement("customer", stgymaster.customer),
                                                new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                new XElement("StgyName", stgymaster.StgyName),
                                                new XElement("Token1", stgymaster.Token1),
                                                new XElement("Token2", stgymaster.Token2),
                                                  new XElement("ScripName1", stgymaster.ScripName1),
                                                new XElement("ScripName2", stgymaster.ScripName2),
                                                new XElement("Scrip1Depth", stgymaster.Scrip1Depth),
                                                new XElement("Scrip2Depth", stgymaster.Scrip2Depth),
                                                new XElement("Scrip1Maxqty", stgymaster.Scrip1Maxqty),
                                                new XElement("Scrip2Maxqty", stgymaster.Scrip2Maxqty),
                                                new XElement("Scrip1ExistingQty", stgymaster.Scrip1ExistingQty),
                                                new XElement("Scrip1BlockedQty", stgymaster.Scrip1BlockedQty),
                                                new XElement("Scrip1BlockedSqOffQty", stgymaster.Scrip1BlockedSqOffQty),
                                                new XElement("Scrip2ExistingQty", stgymaster.Scrip2ExistingQty),
                                                new XElement("Scrip2BlockedQty", stgymaster.Scrip2BlockedQty),
                                                new XElement("Scrip2BlockedSqOffQty", stgymaster.Scrip2BlockedSqOffQty),
                                                new XElement("Scrip1AvgPrice", stgymaster.Scrip1AvgPrice),
                                                new XElement("Scrip2AvgPrice", stgymaster.Scrip2AvgPrice),
                                                new XElement("Scrip1OrderTol", stgymaster.Scrip1OrderTol),
                                                new XElement("Scrip2OrderTol", stgymaster.Scrip2OrderTol),
                                                new XElement("Scrip1LotSize", stgymaster.Scrip1LotSize),
                                                new XElement("Scrip2LotSize", stgymaster.Scrip2LotSize),
                                                new XElement("Scrip1MinQty", stgymaster.Scrip1MinQty),
                                                new XElement("Scrip2MinQty", stgymaster.Scrip2MinQty),
                                                new XElement("Price1Ratio", stgymaster.Price1Ratio),
                                                new XElement("Price2Ratio", stgymaster.Price2Ratio),
                                                new XElement("IsDiffByRatio", stgymaster.IsDiffByRatio),
                                                new XElement("Scrip1Exchange", stgymaster.Scrip1Exchange),
                                                new XElement("Scrip2Exchange", stgymaster.Scrip2Exchange),
                                                new XElement("OrderType", stgymaster.OrderType),
                                                new XElement("ExecutionType", stgymaster.ExecutionType),
                                                new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                new XElement("NewOrderby", stgymaster.NewOrderby),
                                                new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                new XElement("Sqoffby", stgymaster.Sqoffby),
                                                new XElement("SqOffValue", stgymaster.SqOffValue),
                                                new XElement("Stoplossby", stgymaster.Stoplossby),
                                                new XElement("StoplossValue", stgymaster.StoplossValue),
                                                new XElement("AvgExistingDiff", stgymaster.AvgExistingDiff),
                                                new XElement("CurrDiff", stgymaster.CurrDiff),
                                                new XElement("PL", stgymaster.PL),
                                                new XElement("isActive",false),
                                                new XElement("Nooftries", stgymaster.Nooftries),
                                                new XElement("M2M", stgymaster.M2M),
                                                new XElement("timestamp", DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt")),
                                                 new XElement("Scrip1Remarks",stgymaster.Scrip1Remarks),
                                                new XElement("Scrip2Remarks",stgymaster.Scrip2Remarks),
                                                new XElement("IsRMSRejection",stgymaster.IsRMSRejection),
                                                new XElement("IsStoplossHit", stgymaster.IsStoplossHit)
                                                   ));
                xdoc.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "DeletedStrategyMaster.xml"));
                }
                else
                {
                    // Creates the first DeletedStrategy record with the same fields as the append
                    // branch above, so the layout matches whichever branch runs.
                    XDocument xdoc1 = new XDocument(
                  new XElement("Strategys",
                                new XElement("DeletedStrategy",
                                                new XElement("customerid", stgymaster.customerid),
                                                new XElement("customer", stgymaster.customer),
                                                new XElement("StgyMasterId", stgymaster.StgyMasterId),
                                                new XElement("StgyName", stgymaster.StgyName),
                                                new XElement("Token1", stgymaster.Token1),
                                                new XElement("Token2", stgymaster.Token2),
                                                new XElement("ScripName1", stgymaster.ScripName1),
                                                new XElement("ScripName2", stgymaster.ScripName2),
                                                new XElement("Scrip1Depth", stgymaster.Scrip1Depth),
                                                new XElement("Scrip2Depth", stgymaster.Scrip2Depth),
                                                new XElement("Scrip1Maxqty", stgymaster.Scrip1Maxqty),
                                                new XElement("Scrip2Maxqty", stgymaster.Scrip2Maxqty),
                                                new XElement("Scrip1ExistingQty", stgymaster.Scrip1ExistingQty),
                                                new XElement("Scrip1BlockedQty", stgymaster.Scrip1BlockedQty),
                                                new XElement("Scrip1BlockedSqOffQty", stgymaster.Scrip1BlockedSqOffQty),
                                                new XElement("Scrip2ExistingQty", stgymaster.Scrip2ExistingQty),
                                                new XElement("Scrip2BlockedQty", stgymaster.Scrip2BlockedQty),
                                                new XElement("Scrip2BlockedSqOffQty", stgymaster.Scrip2BlockedSqOffQty),
                                                new XElement("Scrip1AvgPrice", stgymaster.Scrip1AvgPrice),
                                                new XElement("Scrip2AvgPrice", stgymaster.Scrip2AvgPrice),
                                                new XElement("Scrip1OrderTol", stgymaster.Scrip1OrderTol),
                                                new XElement("Scrip2OrderTol", stgymaster.Scrip2OrderTol),
                                                new XElement("Scrip1LotSize", stgymaster.Scrip1LotSize),
                                                new XElement("Scrip2LotSize", stgymaster.Scrip2LotSize),
                                                new XElement("Scrip1MinQty", stgymaster.Scrip1MinQty),
                                                new XElement("Scrip2MinQty", stgymaster.Scrip2MinQty),
                                                new XElement("Price1Ratio", stgymaster.Price1Ratio),
                                                new XElement("Price2Ratio", stgymaster.Price2Ratio),
                                                new XElement("IsDiffByRatio", stgymaster.IsDiffByRatio),
                                                new XElement("Scrip1Exchange", stgymaster.Scrip1Exchange),
                                                new XElement("Scrip2Exchange", stgymaster.Scrip2Exchange),
                                                new XElement("OrderType", stgymaster.OrderType),
                                                new XElement("ExecutionType", stgymaster.ExecutionType),
                                                new XElement("isNewOrderAllowed", stgymaster.isNewOrderAllowed),
                                                new XElement("isSqOffAllowed", stgymaster.isSqOffAllowed),
                                                new XElement("isStoplossAllowed", stgymaster.isStoplossAllowed),
                                                new XElement("NewOrderby", stgymaster.NewOrderby),
                                                new XElement("NewOrdervalue", stgymaster.NewOrdervalue),
                                                new XElement("Sqoffby", stgymaster.Sqoffby),
                                                new XElement("SqOffValue", stgymaster.SqOffValue),
                                                new XElement("Stoplossby", stgymaster.Stoplossby),
                                                new XElement("StoplossValue", stgymaster.StoplossValue),
                                                new XElement("AvgExistingDiff", stgymaster.AvgExistingDiff),
                                                new XElement("CurrDiff", stgymaster.CurrDiff),
                                                new XElement("PL", stgymaster.PL),
                                                new XElement("isActive", false),
                                                new XElement("Nooftries", stgymaster.Nooftries),
                                                new XElement("M2M", stgymaster.M2M),
                                                new XElement("timestamp", DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt")),
                                                new XElement("Scrip1Remarks", stgymaster.Scrip1Remarks),
                                                new XElement("Scrip2Remarks", stgymaster.Scrip2Remarks),
                                                new XElement("IsRMSRejection", stgymaster.IsRMSRejection),
                                                new XElement("IsStoplossHit", stgymaster.IsStoplossHit)
                                               )
                          )
                    );

                    // This branch does not create the folder, so a missing strategy folder makes
                    // the save throw, and the error is logged.
                    xdoc1.Save(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "DeletedStrategyMaster.xml"));
                }
            }
            catch (Exception ex)
            {
                 ExceptionUtility.LogError(ex);
            }
        }
        /// <summary>
        /// Rebuilds the table from StrategyMaster.xml, keeping only strategies whose two scrip
        /// dates are still current and whose customer id matches a logged-in client. Records whose
        /// scrip dates have passed are removed from the file as the loop reaches them.
        /// </summary>
        public void LoadFromXML()
        {
            try
            {
                
                // A missing or unreadable file throws here, before the table is cleared, so the
                // table keeps what it held.
                XDocument query = XDocument.Load(Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"));
                // The query is lazy: no conversion runs until the foreach below. A bad value or a
                // missing element therefore throws inside that loop, after the table has already
                // been cleared. The table is then left holding only the records read so far, and
                // the rest of the file is skipped.
                var Strategylist = from X in query.Elements().Elements("Strategy")
                                   select new CStrategyMaster
                                   {
                                       // Only the direct Strategy children of the root are read.
                                       // isDeleted and timestamp are never read back, and each
                                       // other field is parsed with Convert, which uses the
                                       // current culture.
                                       customerid = Convert.ToInt32(X.Element("customerid").Value),
                                       customer = X.Element("customer").Value,
                                       StgyMasterId = Convert.ToInt64(X.Element("StgyMasterId").Value),
                                       StgyName = X.Element("StgyName").Value,
                                       Token1 = Convert.ToInt32(X.Element("Token1").Value),
                                       Token2 = Convert.ToInt32(X.Element("Token2").Value),
                                       ScripName1 = X.Element("ScripName1").Value,
                                       ScripName2 = X.Element("ScripName2").Value,
                                       Scrip1Depth = Convert.ToInt32(X.Element("Scrip1Depth").Value),
                                       Scrip2Depth = Convert.ToInt32(X.Element("Scrip2Depth").Value),
                                       Scrip1Maxqty = Convert.ToInt32(X.Element("Scrip1Maxqty").Value),
                                       Scrip2Maxqty = Convert.ToInt32(X.Element("Scrip2Maxqty").Value),
                                       Scrip1ExistingQty = Convert.ToInt32(X.Element("Scrip1ExistingQty").Value),
                                       Scrip1BlockedQty = Convert.ToInt32(X.Element("Scrip1BlockedQty").Value),
                                       Scrip1BlockedSqOffQty = Convert.ToInt32(X.Element("Scrip1BlockedSqOffQty").Value),
                                       Scrip2ExistingQty = Convert.ToInt32(X.Element("Scrip2ExistingQty").Value),
                                       Scrip2BlockedQty = Convert.ToInt32(X.Element("Scrip2BlockedQty").Value),
                                       Scrip2BlockedSqOffQty = Convert.ToInt32(X.Element("Scrip2BlockedSqOffQty").Value),
                                       Scrip1AvgPrice = Convert.ToDouble(X.Element("Scrip1AvgPrice").Value),
                                       Scrip2AvgPrice = Convert.ToDouble(X.Element("Scrip2AvgPrice").Value),
                                       Scrip1OrderTol = Convert.ToDouble(X.Element("Scrip1OrderTol").Value),
                                       Scrip2OrderTol = Convert.ToDouble(X.Element("Scrip2OrderTol").Value),
                                       Scrip1LotSize = Convert.ToInt32(X.Element("Scrip1LotSize").Value),
                                       Scrip2LotSize = Convert.ToInt32(X.Element("Scrip2LotSize").Value),
                                       Scrip1MinQty = Convert.ToInt32(X.Element("Scrip1MinQty").Value),
                                       Scrip2MinQty = Convert.ToInt32(X.Element("Scrip2MinQty").Value),
                                       Price1Ratio = Convert.ToInt32(X.Element("Price1Ratio").Value),
                                       Price2Ratio = Convert.ToInt32(X.Element("Price2Ratio").Value),
                                       IsDiffByRatio = Convert.ToBoolean(X.Element("IsDiffByRatio").Value),
                                       Scrip1Exchange = X.Element("Scrip1Exchange").Value,
                                       Scrip2Exchange = X.Element("Scrip2Exchange").Value,
                                       OrderType = X.Element("OrderType").Value,
                                       ExecutionType = Convert.ToInt32(X.Element("ExecutionType").Value),
                                       isNewOrderAllowed = Convert.ToBoolean(X.Element("isNewOrderAllowed").Value),
                                       isSqOffAllowed = Convert.ToBoolean(X.Element("isSqOffAllowed").Value),
                                       isStoplossAllowed = Convert.ToBoolean(X.Element("isStoplossAllowed").Value),
                                       NewOrderby = Convert.ToInt32(X.Element("NewOrderby").Value),
                                       NewOrdervalue = Convert.ToDouble(X.Element("NewOrdervalue").Value),
                                       Sqoffby = Convert.ToInt32(X.Element("Sqoffby").Value),
                                       SqOffValue = Convert.ToDouble(X.Element("SqOffValue").Value),
                                       Stoplossby = Convert.ToInt32(X.Element("Stoplossby").Value),
                                       StoplossValue = Convert.ToDouble(X.Element("StoplossValue").Value),
                                       AvgExistingDiff = Convert.ToDouble(X.Element("AvgExistingDiff").Value),
                                       CurrDiff = Convert.ToDouble(X.Element("CurrDiff").Value),
                                       PL = Convert.ToDouble(X.Element("PL").Value),
                                       isActive = Convert.ToBoolean(X.Element("isActive").Value),
                                       Nooftries = Convert.ToInt32(X.Element("Nooftries").Value),
                                       M2M = Convert.ToDouble(X.Element("M2M").Value),
                                       Scrip1Remarks = X.Element("Scrip1Remarks").Value,
                                       Scrip2Remarks = X.Element("Scrip2Remarks").Value,
                                       IsRMSRejection = Convert.ToBoolean(X.Element("IsRMSRejection").Value),
                                       IsStoplossHit = Convert.ToBoolean(X.Element("IsStoplossHit").Value),
                               };
                


                // Cleared before the loop, so a failure partway through the loop leaves the table
                // only partly filled.
                kStgyidvStrategyMaster.Clear();
                foreach (CStrategyMaster Stgy in Strategylist)
                {
                    // Takes the second space-separated word of each scrip name and parses it as a
                    // date. The strategy is kept only when both dates are later than the current
                    // time minus one day. For example, a scrip date that falls 30 hours in the
                    // past fails the test and the record is deleted from the file. A name with no
                    // space throws IndexOutOfRangeException, which ends the whole load through the
                    // outer catch.
                    if (DateTime.Now.AddDays(-1d) < Convert.ToDateTime(Stgy.ScripName1.Split(' ')[1]) && DateTime.Now.AddDays(-1d) < Convert.ToDateTime(Stgy.ScripName2.Split(' ')[1]))
                    {
                        // Holds the client list's lock while checking ownership, so the list is
                        // not changed while it is being enumerated.
                        lock (UserInfo.ClientList)
                        {
                            // When client logins are present, a strategy is matched against each
                            // of them; otherwise it is matched against the single
                            // UserInfo.LoginID.
                            if (UserInfo.ClientList.Count > 0)
                            {
                                foreach (var item in UserInfo.ClientList)
                                {
                                    // This inner try keeps a bad login, such as a LoginID that is
                                    // not a number, from stopping the check against the other
                                    // clients or the rest of the load.
                                    try
                                    {
                                        if (Stgy.customerid == Convert.ToInt32(item.LoginID))
                                        {
                                            // If a later record carries the same StgyMasterId, it
                                            // replaces the earlier one, so the last record in the
                                            // file wins.
                                            if (kStgyidvStrategyMaster.ContainsKey(Stgy.StgyMasterId) == true)
                                                kStgyidvStrategyMaster[Stgy.StgyMasterId] = Stgy;
                                            else
                                                kStgyidvStrategyMaster.Add(Stgy.StgyMasterId, Stgy);
                                        }
                                    }
                                    catch (Exception ex)
                                    { ExceptionUtility.LogError(ex); }
                                }
                            }
                            else
                            {
                                // No per-item try here: a LoginID that is not a number throws, and
                                // the rest of the load stops through the outer catch.
                                if (Stgy.customerid == Convert.ToInt32(UserInfo.LoginID))
                                {
                                    if (kStgyidvStrategyMaster.ContainsKey(Stgy.StgyMasterId) == true)
                                        kStgyidvStrategyMaster[Stgy.StgyMasterId] = Stgy;
                                    else
                                        kStgyidvStrategyMaster.Add(Stgy.StgyMasterId, Stgy);
                                }

                            }
                        }
                    }
                    else
                    {
                        // Removes the record from StrategyMaster.xml on disk. The loop goes on
                        // over the document already loaded in memory, so the records still to come
                        // are unaffected.
                        DeleteXMLRecord(Stgy.StgyMasterId);
                    }
                }
            }
            catch (Exception ex)
            { ExceptionUtility.LogError(ex); }
        }
        /// <summary>
        /// Removes strategies whose leg token no longer appears in the scrip master for that leg's
        /// exchange, from both the file and the table. Exchanges other than NFO, MCX and Spot are
        /// not checked. The pass runs only once both the NFO and MCX masters hold entries; the Spot
        /// master may still be empty, in which case every Spot leg counts as gone.
        /// </summary>
        public void checkForExpiryStgy()
        {
            // Ids are gathered first and removed after the loop, because removing from a
            // dictionary while enumerating its Values throws InvalidOperationException.
            List<long> lst_expiredstgy = new List<long>();
            // If the masters are still empty, the call returns without setting the flag, so a
            // later call will try again.
            if (!is_expired_strk && MarketData.NFScripmaster.Count > 0 && MarketData.MXScripmaster.Count > 0)
            {
                foreach (CStrategyMaster mstr in kStgyidvStrategyMaster.Values)
                {
                    // Tokens are looked up by their decimal string form, for example token 35001
                    // as "35001".
                    if (mstr.Scrip1Exchange == "NFO")
                    {
                        if (!MarketData.NFScripmaster.ContainsKey(mstr.Token1.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                    else if (mstr.Scrip1Exchange == "MCX")
                    {
                        if (!MarketData.MXScripmaster.ContainsKey(mstr.Token1.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                    else if (mstr.Scrip1Exchange == "Spot")
                    {
                        if (!MarketData.RMScripmaster.ContainsKey(mstr.Token1.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                    // The second leg is tested on its own. When both legs are gone, the same id is
                    // listed twice.
                    if (mstr.Scrip2Exchange == "NFO")
                    {
                        if (!MarketData.NFScripmaster.ContainsKey(mstr.Token2.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                    else if (mstr.Scrip2Exchange == "MCX")
                    {
                        if (!MarketData.MXScripmaster.ContainsKey(mstr.Token2.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                    else if (mstr.Scrip2Exchange == "Spot")
                    {
                        if (!MarketData.RMScripmaster.ContainsKey(mstr.Token2.ToString()))
                            lst_expiredstgy.Add(mstr.StgyMasterId);
                    }
                }
                // For an id listed twice, the second DeleteXMLRecord finds no match; Single throws
                // inside it and the error is logged, and the ContainsKey check keeps the second
                // removal from the table from failing.
                if (lst_expiredstgy.Count > 0)
                {
                    foreach (long id in lst_expiredstgy)
                    { 
                        DeleteXMLRecord(id);
                        // Locks the table object while removing, the same lock Serialize takes
                        // while writing.
                        lock (kStgyidvStrategyMaster)
                        {
                            if (kStgyidvStrategyMaster.ContainsKey(id))
                                kStgyidvStrategyMaster.Remove(id);
                        }
                    }
                }
                // Set even when nothing was removed, so the scan runs only once.
                is_expired_strk = true;
            }
        }
        /// <summary>
        /// Writes the whole table to Strategy_savefile.data with a DataContractSerializer;
        /// DeSerailize reads it back.
        /// </summary>
        public void Serialize()
        {
            string filepath = Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "Strategy_savefile.data");
            FileStream stream = null;
            // The serializer type must match the one in DeSerailize, or the file cannot be read
            // back.
            DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<long, CStrategyMaster>));
            try
            {
                // FileMode.Create truncates any existing file. If the table turns out to be empty,
                // the file is left empty and the previous snapshot is lost.
                stream = new FileStream(filepath, FileMode.Create);
                lock (kStgyidvStrategyMaster)
                {
                    // With an empty table nothing is written, so DeSerailize later meets an empty
                    // file. Whatever ReadObject throws on it is logged there, and the table is
                    // left as it was.
                    if (kStgyidvStrategyMaster.Count > 0)
                    {
                        serializer.WriteObject(stream, kStgyidvStrategyMaster);
                    }
                }
            }
            catch (FileNotFoundException fnf)
            {
                // Only FileNotFoundException and SerializationException are caught here. Other
                // errors, such as a missing folder or a denied write, reach the caller after
                // finally has closed the stream.
                ExceptionUtility.LogError(fnf);
            }
            catch (SerializationException ex)
            {
                ExceptionUtility.LogError(ex);
            }
            finally
            {
                // The stream is closed on every path, including the exceptions that reach the
                // caller.
                if (stream != null)
                    stream.Close();
            }
        }
        /// <summary>
        /// Replaces the table with the contents of Strategy_savefile.data and marks every restored
        /// strategy inactive. A missing file leaves the table unchanged.
        /// </summary>
        public void DeSerailize()
        {
            string filepath = Path.Combine(FoldersPath.Reference.StgyMasterFolderPath, "Strategy_savefile.data");
            FileStream stream = null;
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<long, CStrategyMaster>));
                // Returns before opening anything, so the finally block finds no stream to close.
                if (File.Exists(filepath) == false)
                    return;
                stream = new FileStream(filepath,FileMode.Open);
                // Assigns a new dictionary object rather than filling the old one. Code that kept
                // a reference to the earlier table keeps seeing the old contents. If ReadObject
                // throws, this assignment does not happen and the table stays as it was.
                kStgyidvStrategyMaster = (Dictionary<long, CStrategyMaster>)serializer.ReadObject(stream);
                // Setting a property on each value does not change the dictionary's keys or
                // entries, so it can be done while iterating.
                foreach (var item in kStgyidvStrategyMaster)
                {
                    // Every restored strategy starts out inactive, whatever state was saved.
                    kStgyidvStrategyMaster[item.Key].isActive = false;
                }
            }
            catch (SerializationException ex)
            {
                ExceptionUtility.LogError(ex);
            }
            catch (ArgumentNullException ex)
            { ExceptionUtility.LogError(ex); }
            catch (Exception ex)
            { ExceptionUtility.LogError(ex); }
            finally
            {
                // Closes the file on every path once it was opened, so later Serialize calls can
                // open it again with FileMode.Create.
                if (stream != null)
                    stream.Close();
            }
        }

       
    }
}
