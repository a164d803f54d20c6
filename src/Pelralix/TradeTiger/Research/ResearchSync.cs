/*
 * Plain data holder pairing a product identifier and a research identifier with an update time,
 * each kept in a private field behind a property without validation.
 */
using System;

namespace Pelralix.TradeTiger.Research
{
    public class ResearchSync
    {
        public ResearchSync()
        {
        }
        private string productId;
        public string ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
        private string researchId;
        public string ResearchId
        {
            get { return researchId; }
            set { researchId = value; }
        }
        /// <summary>
        /// Stays DateTime.MinValue until set, since DateTime is a value type.
        /// </summary>
        private DateTime updateDateTime;
        public DateTime UpdateDateTime
        {
            get { return updateDateTime; }
            set { updateDateTime = value; }
        }
        
    }
  
}
