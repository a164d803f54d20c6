using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView
    {
        // The view's fields that UpdateAIOforScrip (the CPR condition after the OI minutes) reads.

        /// <summary>The futures prices at or below the LTP.</summary>
        private List<float> gb = new List<float>();

        /// <summary>The futures prices above the LTP.</summary>
        private List<float> gc = new List<float>();

        /// <summary>The nearest futures price at or below the LTP (0 when none).</summary>
        private float gd;

        /// <summary>The nearest futures price above the LTP (0 when none).</summary>
        private float ge;

        /// <summary>The gap between gd and ge.</summary>
        private float gf;

        /// <summary>Half the gap, so gd + gg is the midpoint.</summary>
        private float gg;

        /// <summary>The percentage band around the LTP a chosen level must fall in.</summary>
        private float gh;

        /// <summary>The lock the pending results (gj) and registered conditions (gl) are changed under.</summary>
        private readonly object gi = new object();

        /// <summary>The results still waiting on a condition, one per scrip.</summary>
        private List<ResultSet> gj = new List<ResultSet>();

        /// <summary>The registered condition keys.</summary>
        private List<string> gl = new List<string>();

        /// <summary>The segment string of the checked market segments ("NSECM:" ...), which setAIOFilterBasedOnLtp passes on.</summary>
        private string fy;

        /// <summary>The results whose condition was met.</summary>
        public List<ResultSet> CondtionValueList = new List<ResultSet>();
    }
}
