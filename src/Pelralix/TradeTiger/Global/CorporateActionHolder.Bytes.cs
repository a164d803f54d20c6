using FeedStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Xceed.Zip;
using Xceed.FileSystem;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public static partial class CorporateActionHolder
    {
        public static void SerailizeCorporateActionByte(byte[] data)
        {
            CorparateActionFull ca = new CorparateActionFull();
            CorporateActionSerializer.DesrializeCorporateActionData(ca, data);
            NoOfRecordDownloaded += ca.NoOfCAData;
            try
            {
                foreach (CAData cds in ca.CADataList)
                {
                    CorporateActionDerived cad = new CorporateActionDerived(cds.Exchange, cds.InstrumentType, cds.Details.CoID, cds.Details.NewExdtCmb.ToString(), cds.Details.NewExdtDec.ToString(), cds.Details.NewBCDtFmGdi.ToString(), cds.Details.NewBCDtFmIfk.ToString(), cds.Details.DerivedCAFactor.ToString());
                    // A record counts as a duplicate when instrument type, announcement date,
                    // derived book-closure date and exchange all match an entry already held. CoID
                    // is not compared, so two companies sharing those four values keep only the
                    // first.
                    if (lstCADerived.Where(t => (t.InstrumentType == cad.InstrumentType) && (t.CAAnnouncmentDate == cad.CAAnnouncmentDate) && (t.DerivedNewBCDtFmGditIfk == cad.DerivedNewBCDtFmGditIfk) && (t.Exchange == cad.Exchange)).Select(t => t.CoID).ToList().Count == 0)
                        lstCADerived.Add(cad);
                    else
                        NoOfRecordDownloadedWithDuplicate++;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A malformed record stops processing for the rest of this packet. The count added
                // above still includes the skipped records, so the completion check below can be
                // missed.
                Sync += 1;
            }
            try
            {
                // The cache is written only once the running count reaches the announced total;
                // partial downloads stay in memory only.
                if (NoOfRecordDownloaded == ca.noOfCA)
                {
                    GeneralEvents.Reference.Message(null, "Serialize ca data" + lstCADerived.Count);
                    using (Stream fs = new FileStream(Constants.AllUsersPath + @"/AllScripCA" + @"/tmp.dat", FileMode.Create, FileAccess.Write))
                    {
                        new DataContractSerializer(typeof(List<CorporateActionDerived>)).WriteObject(fs, lstCADerived);
                        fs.Close();
                    }
                    NoOfRecordDownloaded = 0;
                }
            }
            catch (Exception e1)
            {
                GeneralEvents.Reference.Error(null, e1.ToString());
            }
        }
    }
}
