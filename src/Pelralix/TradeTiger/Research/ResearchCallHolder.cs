using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Holds the simple research calls of one product type (the counterpart of AdvResearchCallHolder
    /// for single-leg calls). Calls are keyed by MasterResearchID, ignoring case and spaces.
    /// </summary>
    public class ResearchCallHolder
    {
        private readonly BindingList<SimpleResearchCall> researchCalls = new BindingList<SimpleResearchCall>();
        private readonly string researchProductType;

        public ResearchCallHolder(string productType)
        {
            researchProductType = productType;
        }

        public BindingList<SimpleResearchCall> ResearchCalls
        {
            get { return researchCalls; }
        }

        /// <summary>The product type whose calls the holder keeps (ResearchMaster.UpdateResearchCalls routes by it).</summary>
        public string ResearchProductType
        {
            get { return researchProductType; }
        }

        /// <summary>The calls still open (Status "Open"), as a new list.</summary>
        public BindingList<SimpleResearchCall> PublishingResearchCalls
        {
            get
            {
                lock (researchCalls)
                    return new BindingList<SimpleResearchCall>(researchCalls.Where(IsOpen).ToList());
            }
        }

        private static bool IsOpen(SimpleResearchCall call)
        {
            return string.Equals((call.Status ?? string.Empty).Trim(), "Open", StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameId(SimpleResearchCall call, string masterResearchID)
        {
            return string.Equals((call.MasterResearchID ?? string.Empty).Trim(), (masterResearchID ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Adds the call, or replaces the one with the same MasterResearchID in place.</summary>
        public void Add(SimpleResearchCall call)
        {
            lock (researchCalls)
            {
                SimpleResearchCall existing = researchCalls.FirstOrDefault(x => SameId(x, call.MasterResearchID));
                if (existing == null)
                    researchCalls.Add(call);
                else
                    researchCalls[researchCalls.IndexOf(existing)] = call;
            }
        }

        /// <summary>The call with this MasterResearchID, or null.</summary>
        public SimpleResearchCall GetCall(string masterResearchID)
        {
            lock (researchCalls)
                return researchCalls.FirstOrDefault(x => SameId(x, masterResearchID));
        }

        public SimpleResearchCall GetResearchCallInfo(string masterResearchID)
        {
            return GetCall(masterResearchID);
        }

        /// <summary>Marks the call as acted on by the user.</summary>
        public void MarkResCallAsAct(string masterResearchID)
        {
            SimpleResearchCall call = GetCall(masterResearchID);
            if (call != null)
                call.HasActed = true;
        }

        public void ClearResearchCalls()
        {
            lock (researchCalls)
                researchCalls.Clear();
        }

        /// <summary>Replaces the calls with those the research service returned for this product.</summary>
        public void SyncServiceResponse(IEnumerable<SimpleResearchCall> serviceCalls)
        {
            lock (researchCalls)
            {
                researchCalls.Clear();
                foreach (SimpleResearchCall call in serviceCalls)
                    researchCalls.Add(call);
            }
        }

        /// <summary>The service returned nothing for this product: its calls are dropped.</summary>
        public void ClearServiceResponse()
        {
            ClearResearchCalls();
        }

        /// <summary>One market-data request per open call's scrip (exchange and scrip code), once each.</summary>
        public List<MarketWatchItem> GetSubscriptionList()
        {
            lock (researchCalls)
                return researchCalls.Where(IsOpen).GroupBy(x => x.Exchange + "|" + x.ScripCode).Select(g => new MarketWatchItem
                {
                    Exchange = g.First().Exchange,
                    ScripCode = g.First().ScripCode,
                    ScripName = g.First().ScripName
                }).ToList();
        }

        /// <summary>The scrip codes of the open calls.</summary>
        public List<string> GetOpenUnderlyings()
        {
            lock (researchCalls)
                return researchCalls.Where(IsOpen).Select(x => x.ScripCode).Distinct().ToList();
        }

        /// <summary>
        /// Writes the calls into the XML file under a Product element named by the product type; the other
        /// products' elements in the file are kept.
        /// </summary>
        public void SerializeData(string fileName)
        {
            XDocument document = File.Exists(fileName) ? XDocument.Load(fileName) : new XDocument(new XElement("ResearchData"));
            document.Root.Elements("Product").Where(x => (string)x.Attribute("Name") == researchProductType).Remove();
            XElement section = new XElement("Product", new XAttribute("Name", researchProductType));
            using (var writer = section.CreateWriter())
            {
                lock (researchCalls)
                    new XmlSerializer(typeof(List<SimpleResearchCall>)).Serialize(writer, researchCalls.ToList());
            }
            document.Root.Add(section);
            document.Save(fileName);
        }

        /// <summary>Removes this product's Product element from the XML file.</summary>
        public void DeleteData(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            XDocument document = XDocument.Load(fileName);
            document.Root.Elements("Product").Where(x => (string)x.Attribute("Name") == researchProductType).Remove();
            document.Save(fileName);
        }
    }
}
