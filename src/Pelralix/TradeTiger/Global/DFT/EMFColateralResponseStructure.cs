using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Collateral-margin record. Monetary and percentage fields arrive as whole hundredths, and the
    /// Display properties scale them down for showing.
    /// </summary>
    public class EMFColateralResponseStructure
    {
        private String clientCode;
        private int scripCode;
        private String scripSymbol;
        private String scripName;
        private long qty;
        private long corporateQty;
        private long closingRate;
        private long collateralValue;
        private long hairCutPerc;
        private long emfMargin;
        private long valueAfterHC;


        public EMFColateralResponseStructure()
        {

        }
        public String ClientCode { get { return this.clientCode; } set { this.clientCode = value; } }
        public int ScripCode { get { return this.scripCode; } set { this.scripCode = value; } }
        public String ScripSymbol { get { return this.scripSymbol; } set { this.scripSymbol = value; } }
        public String ScripName { get { return this.scripName; } set { this.scripName = value; } }
        public long Qty { get { return this.qty; } set { this.qty = value; } }
        public long CorporateQty { get { return this.corporateQty; } set { this.corporateQty = value; } }
        public long ClosingRate { get { return this.closingRate; } set { this.closingRate = value; } }
        public long CollateralValue { get { return this.collateralValue; } set { this.collateralValue = value; } }
        public long HairCutPerc { get { return this.hairCutPerc; } set { this.hairCutPerc = value; } }
        public long EMFMargin { get { return this.emfMargin; } set { this.emfMargin = value; } }
        public long ValueAfterHC { get { return this.valueAfterHC; } set { this.valueAfterHC = value; } }

        /// <summary>
        /// Dividing a decimal by 100 keeps the fraction, so a ClosingRate of 12345 displays as
        /// 123.45. The stored long is left unchanged.
        /// </summary>
        public decimal DisplayClosingRate{get { return ClosingRate.Do<long, decimal>() / 100; } }
        public decimal DisplayCollateralValue { get { return CollateralValue.Do<long, decimal>() / 100; } }
        /// <summary>
        /// The percentage is also held in hundredths, so 1250 displays as 12.50.
        /// </summary>
        public decimal DisplayHairCutPerc { get { return HairCutPerc.Do<long, decimal>() / 100; } }
        public decimal DisplayEMFMargin { get { return EMFMargin.Do<long, decimal>() / 100; } }
        public decimal DisplayValueAfterHC { get { return ValueAfterHC.Do<long, decimal>() / 100; } }
    }
}
