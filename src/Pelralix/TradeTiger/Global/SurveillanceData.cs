using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Class representing the data of a single surveillance description
    /// </summary>
    [Serializable]
    public class SurveillanceData
    {
        public string SurveillanceIndCode;
        public string SurveillanceDescribtion;
        public int Version;
    }

    /// <summary>
    /// Class representing the data contract for surveillance description
    /// </summary>
    [Serializable]
    public class SurveillanceDesc
    {
        public List<SurveillanceData> LstSurveillanceData { get; set; }
        public int Version { get; set; }
    }
}
