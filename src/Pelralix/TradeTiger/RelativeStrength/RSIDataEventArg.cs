using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class RSIDataEventArg : EventArgs
    {
        /// <summary>
        /// Stays zero until RsiType is set.
        /// </summary>
        int responseType;
        /// <summary>
        /// The list is created with the object and has no setter, so it is never null; handlers
        /// fill it in place.
        /// </summary>
        List<RSIDataSelective> rsiData = new List<RSIDataSelective>();
        
        public int RsiType
        {
            get { return responseType; }
            set { responseType = value; }
        }
        /// <summary>
        /// "ALLTIME" marks the all-time figures; any other value the period figures.
        /// </summary>
        public string RSType { get; set; }
        public List<RSIDataSelective> RSIData
        {
            get { return rsiData; }
        }
    }
}
