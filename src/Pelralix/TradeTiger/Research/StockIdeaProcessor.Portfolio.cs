using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;
using Xceed.Zip;

namespace Pelralix.TradeTiger.Research
{
    public partial class StockIdeaProcessor
    {
        /// <summary>
        /// Saves one stock idea list where DeserializeResearchList reads it back: the list is
        /// written to Research\&lt;type&gt;\&lt;name&gt;_&lt;ddMMyyyy&gt;.dat under AllUsersPath, zipped beside it
        /// with the password "StockIdea", and the .dat is deleted.
        /// </summary>
        private void SerializePortfolio(string researchSubdirectory, string stockIdea, ObservableCollectionEx<ResearchStockIdea> stockIdeas)
        {
            try
            {
                string filePath = Constants.AllUsersPath + "\\Research\\" + researchSubdirectory.Trim() + "\\" + stockIdea + "_" + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (Stream stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, stockIdeas.ToList());
                }
                ZipUtility.Zip(filePath.Replace(".dat", ".zip"), filePath, string.Empty, false, "StockIdea", EncryptionMethod.WinZipAes);
                Utility.DeleteTempFile(filePath);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireEvent(this, "SerializePortfolio! \r\n" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Requests the feed of the scrips of the list the stock ideas screen shows for its tab
        /// (all ideas, booked, daily updates), through the processor's scrip request.
        /// </summary>
        public void HandleSecToFetch(string productType)
        {
            if (productType == Constants.ResearchStockIdeas)
                UnSubscribeTI(StockIdeaAllCalls);
            else if (productType == Constants.RecomendationHistory)
                UnSubscribeTI(StockIdeaBooked);
            else if (productType == Constants.ResearchDailyCallUpdates)
                UnSubscribeTI(StockIdeaUpdates);
        }
    }
}
