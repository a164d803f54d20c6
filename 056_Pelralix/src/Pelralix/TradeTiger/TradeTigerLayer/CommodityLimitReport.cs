using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CommodityLimitReport : BaseStructure
    {
        private short customerID_Length;
        private byte[] customerID;
        private byte[] cCB;
        private byte[] withDrawn;
        private byte[] nCL;
        private byte[] marginForComm;
        private byte[] mMTMLoss;
        private byte[] bpl;
        private byte[] holdFunds;
        private byte[] nseWithdrawlBal;
        private byte[] premiumForCurr;

        public CommodityLimitReport()
        {
            Initialize();
            DataLength = SharedFunctions.Instance.SizeOf(this) + CustomerIDLength + CCBLength + WithDrawnLength
                + NCLLength + MarginforCommLength
                + MMTMLossLength + BplLength
                + HoldFundsLength + NseWithdrawlBalLength
                + PremiumForCurrLength
                + ReservedLength;
        }

        public CommodityLimitReport(byte[] data)
        {
            Initialize();
            SharedFunctions.Instance.CopyStructure(this, data);
        }

        public short CustomerIDLength
        {
            get
            {
                return customerID_Length;
            }
            set
            {
                customerID_Length = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return Encoding.ASCII.GetString(customerID).Trim(new char[1]);
            }
            set
            {
                customerID = SharedFunctions.Instance.StringToByteArray(value, CustomerIDLength);
            }
        }

        public short CCBLength
        {
            get
            {
                return 4;
            }
        }

        public int CCB
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(cCB, 0);
            }
            set
            {
                cCB = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short WithDrawnLength
        {
            get
            {
                return 4;
            }
        }

        public int WithDrawn
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(withDrawn, 0);
            }
            set
            {
                withDrawn = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short NCLLength
        {
            get
            {
                return 4;
            }
        }

        public int NCL
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(nCL, 0);
            }
            set
            {
                nCL = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short MarginforCommLength
        {
            get
            {
                return 4;
            }
        }

        public int MarginforComm
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(marginForComm, 0);
            }
            set
            {
                marginForComm = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short MMTMLossLength
        {
            get
            {
                return 4;
            }
        }

        public int MMTMLoss
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(mMTMLoss, 0);
            }
            set
            {
                mMTMLoss = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short BplLength
        {
            get
            {
                return 4;
            }
        }

        public int Bpl
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(bpl, 0);
            }
            set
            {
                bpl = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short HoldFundsLength
        {
            get
            {
                return 4;
            }
        }

        public int HoldFunds
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(holdFunds, 0);
            }
            set
            {
                holdFunds = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short NseWithdrawlBalLength
        {
            get
            {
                return 4;
            }
        }

        public int NseWithdrawlBal
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(nseWithdrawlBal, 0);
            }
            set
            {
                nseWithdrawlBal = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        public short PremiumForCurrLength
        {
            get
            {
                return 4;
            }
        }

        public int PremiumForCurr
        {
            get
            {
                return SharedFunctions.Instance.ByteToInteger(premiumForCurr, 0);
            }
            set
            {
                premiumForCurr = SharedFunctions.Instance.IntegerToByte(value);
            }
        }

        private void Initialize()
        {
            SharedFunctions.Instance.InitializeBaseSizes(this, 10);
        }

        public override byte[] StructToByte()
        {
            int index = 0;
            dataLength = SharedFunctions.Instance.SizeOf(this) + CustomerIDLength + CCBLength + WithDrawnLength
                + NCLLength + MarginforCommLength
                + MMTMLossLength + BplLength
                + HoldFundsLength + NseWithdrawlBalLength
                + PremiumForCurrLength
                + ReservedLength;

            ExchangeStruct = new byte[dataLength];
            SharedFunctions.Instance.CopyByte(SharedFunctions.Instance.IntegerToByte(dataLength), 0, ExchangeStruct, index, SharedFunctions.Instance.SizeOf(this));
            index += SharedFunctions.Instance.SizeOf(this);

            SharedFunctions.Instance.CopyByte(customerID, 0, ExchangeStruct, index, CustomerIDLength);
            index += CustomerIDLength;

            SharedFunctions.Instance.CopyByte(cCB, 0, ExchangeStruct, index, CCBLength);
            index += CCBLength;

            SharedFunctions.Instance.CopyByte(withDrawn, 0, ExchangeStruct, index, WithDrawnLength);
            index += WithDrawnLength;

            SharedFunctions.Instance.CopyByte(nCL, 0, ExchangeStruct, index, NCLLength);
            index += NCLLength;

            SharedFunctions.Instance.CopyByte(marginForComm, 0, ExchangeStruct, index, MarginforCommLength);
            index += MarginforCommLength;

            if (mMTMLoss != null)
                SharedFunctions.Instance.CopyByte(mMTMLoss, 0, ExchangeStruct, index, MMTMLossLength);
            index += MMTMLossLength;

            SharedFunctions.Instance.CopyByte(bpl, 0, ExchangeStruct, index, BplLength);
            index += BplLength;

            SharedFunctions.Instance.CopyByte(holdFunds, 0, ExchangeStruct, index, HoldFundsLength);
            index += HoldFundsLength;

            if (nseWithdrawlBal != null)
                SharedFunctions.Instance.CopyByte(nseWithdrawlBal, 0, ExchangeStruct, index, NseWithdrawlBalLength);
            index += NseWithdrawlBalLength;

            if (premiumForCurr != null)
                SharedFunctions.Instance.CopyByte(premiumForCurr, 0, ExchangeStruct, index, PremiumForCurrLength);
            index += PremiumForCurrLength;

            if (reserved != null)
                SharedFunctions.Instance.CopyByte(reserved, 0, ExchangeStruct, index, ReservedLength);
            index += ReservedLength;

            return ExchangeStruct;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            int index = 0;
            dataLength = SharedFunctions.Instance.ByteToInteger(ByteStructure, index);
            index += SharedFunctions.Instance.SizeOf(this);
            customerID = SharedFunctions.Instance.CopyByte(ByteStructure, index, CustomerIDLength);
            index += CustomerIDLength;
            cCB = SharedFunctions.Instance.CopyByte(ByteStructure, index, CCBLength);
            index += CCBLength;
            withDrawn = SharedFunctions.Instance.CopyByte(ByteStructure, index, WithDrawnLength);
            index += WithDrawnLength;
            nCL = SharedFunctions.Instance.CopyByte(ByteStructure, index, NCLLength);
            index += NCLLength;
            marginForComm = SharedFunctions.Instance.CopyByte(ByteStructure, index, MarginforCommLength);
            index += MarginforCommLength;
            mMTMLoss = SharedFunctions.Instance.CopyByte(ByteStructure, index, MMTMLossLength);
            index += MMTMLossLength;
            bpl = SharedFunctions.Instance.CopyByte(ByteStructure, index, BplLength);
            index += BplLength;
            holdFunds = SharedFunctions.Instance.CopyByte(ByteStructure, index, HoldFundsLength);
            index += HoldFundsLength;
            nseWithdrawlBal = SharedFunctions.Instance.CopyByte(ByteStructure, index, NseWithdrawlBalLength);
            index += NseWithdrawlBalLength;
            premiumForCurr = SharedFunctions.Instance.CopyByte(ByteStructure, index, PremiumForCurrLength);
            index += PremiumForCurrLength;
            reserved = SharedFunctions.Instance.CopyByte(ByteStructure, index, ReservedLength);
            index += ReservedLength;
        }

        public override string ToString()
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append(base.ToString());
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);
            fileContent.Append("\t\t" + "Value Of " + "customerID" + " : " + CustomerID);
            fileContent.Append("\t\t" + "Value Of " + "cCB" + " : " + CCB);
            fileContent.Append("\t\t" + "Value Of " + "withDrawn" + " : " + WithDrawn);
            fileContent.Append("\t\t" + "Value Of " + "nCL" + " : " + NCL);
            fileContent.Append("\t\t" + "Value Of " + "marginForComm" + " : " + MarginforComm);
            fileContent.Append("\t\t" + "Value Of " + "mMTMLoss" + " : ");
            fileContent.Append("\n");
            if (mMTMLoss != null)
                fileContent.Append(MMTMLoss);
            fileContent.Append("\t\t" + "Value Of " + "bpl" + " : " + Bpl);
            fileContent.Append("\t\t" + "Value Of " + "holdFunds" + " : " + HoldFunds);
            fileContent.Append("\t\t" + "Value Of " + "nseWithdrawlBal" + " : ");
            if (nseWithdrawlBal != null)
                fileContent.Append(NseWithdrawlBal);
            fileContent.Append("\t\t" + "Value Of " + "premiumForCurr" + " : ");
            if (premiumForCurr != null)
                fileContent.Append(PremiumForCurr);
            fileContent.Append("\t\t" + "Value Of " + "reserved" + " : " + "\n");
            if (reserved != null) fileContent.Append(SharedFunctions.Instance.ByteArrayToString(reserved));
            fileContent.Append("\n");
            return fileContent.ToString();
        }

        public override string GetStructInfo()
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);
            fileContent.Append("\t\t" + "Value Of " + "mode" + " : " + Mode);
            fileContent.Append("\n");
            fileContent.Append("\t\t" + "Value Of " + "value" + " : " + "\n");
            fileContent.Append("\n");
            return fileContent.ToString();
        }
    }//***End of Class CommodityLimitReport.
}//***End of Namespace TradeTigerLayer.
