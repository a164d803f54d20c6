/*
 * Holds one commodity limit record as a fixed-layout byte structure: a length prefix, a customer
 * ID whose width comes from CustomerIDLength, then nine 4-byte integers and a reserved tail. Each
 * value is kept as raw bytes in a backing array and converted with BitConverter only when a
 * property is read or written, so the properties, StructToByte and ByteToStruct all share those
 * arrays. StructToByte and ByteToStruct walk the fields in the same order with a running index.
 * Adding, removing or resizing a field therefore means changing both methods in step, along with
 * the length sums in the constructor and in StructToByte. Both constructors set the transaction
 * code before doing anything else.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CommodityLimitReport : BaseStructure
    {
        /// <summary>
        /// A new instance holds 0 here, so the customer ID takes no bytes in either direction until
        /// a caller sets CustomerIDLength.
        /// </summary>
        private short customerID_Length;
        /// <summary>
        /// The integer arrays come from BitConverter.GetBytes, so they use the machine's byte
        /// order, and each integer getter throws while its array is still null.
        /// </summary>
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
            // DataLength is fixed here from the lengths at construction time, when
            // CustomerIDLength is still 0; setting CustomerIDLength later does not update it,
            // although StructToByte recomputes its own total. The nine integer fields always add
            // 36 bytes to the sum.
            DataLength = DataLengthsLength + CustomerIDLength + CCBLength + WithDrawnLength
                + NCLLength + MarginforCommLength
                + MMTMLossLength + BplLength
                + HoldFundsLength + NseWithdrawlBalLength
                + PremiumForCurrLength
                + ReservedLength;
        }

        public CommodityLimitReport(byte[] data)
        {
            Initialize();
            // Parsing starts straight away with CustomerIDLength at 0, so no ID bytes are read and
            // the first integer is taken directly after the length prefix.
            this.ByteToStruct(data);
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
                // Trim(new char[1]) strips NUL ('\0') padding from both ends, and ASCII decoding
                // turns any byte above 127 into '?'.
                return Encoding.ASCII.GetString(customerID).Trim(new char[1]);
            }
            set
            {
                // The array is built using the current CustomerIDLength, so set CustomerIDLength
                // before CustomerID; StructToByte later copies exactly CustomerIDLength bytes from
                // this array.
                customerID = APIConstants.GetPreciseArrayForString(value, CustomerIDLength);
            }
        }

        /// <summary>
        /// Each ...Length property is a constant 4, the size of an Int32 from BitConverter. These
        /// constants set both the field offsets and the total length.
        /// </summary>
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
                return BitConverter.ToInt32(cCB, 0);
            }
            set
            {
                // The setter replaces the array with a fresh 4-byte one, discarding any slice that
                // ByteToStruct read earlier.
                cCB = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(withDrawn, 0);
            }
            set
            {
                withDrawn = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(nCL, 0);
            }
            set
            {
                nCL = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(marginForComm, 0);
            }
            set
            {
                marginForComm = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(mMTMLoss, 0);
            }
            set
            {
                mMTMLoss = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(bpl, 0);
            }
            set
            {
                bpl = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(holdFunds, 0);
            }
            set
            {
                holdFunds = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(nseWithdrawlBal, 0);
            }
            set
            {
                nseWithdrawlBal = BitConverter.GetBytes(value);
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
                return BitConverter.ToInt32(premiumForCurr, 0);
            }
            set
            {
                premiumForCurr = BitConverter.GetBytes(value);
            }
        }

        private void Initialize()
        {
            // TransCode is set to 10 here and is not read back from the bytes by ByteToStruct.
            TransCode = 10;
        }

        public override byte[] StructToByte()
        {
            int index = 0;
            // The total is recomputed on every call so the current CustomerIDLength counts. For
            // example, with CustomerIDLength 10 the fields take 10 + 36 = 46 bytes, plus
            // DataLengthsLength and ReservedLength.
            dataLength = DataLengthsLength + CustomerIDLength + CCBLength + WithDrawnLength
                + NCLLength + MarginforCommLength
                + MMTMLossLength + BplLength
                + HoldFundsLength + NseWithdrawlBalLength
                + PremiumForCurrLength
                + ReservedLength;

            // A new byte array starts zero-filled, so any field skipped by a null check below goes
            // out as zero bytes.
            ExchangeStruct = new byte[dataLength];
            // The total length comes first, as the leading DataLengthsLength bytes of its
            // BitConverter form.
            Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, index, DataLengthsLength);
            index += DataLengthsLength;

            // customerID, cCB, withDrawn, nCL, marginForComm, bpl and holdFunds are copied without
            // a null check, so they must be set, either through their properties or by
            // ByteToStruct, before this call or BlockCopy throws.
            Buffer.BlockCopy(customerID, 0, ExchangeStruct, index, CustomerIDLength);
            index += CustomerIDLength;

            Buffer.BlockCopy(cCB, 0, ExchangeStruct, index, CCBLength);
            index += CCBLength;

            Buffer.BlockCopy(withDrawn, 0, ExchangeStruct, index, WithDrawnLength);
            index += WithDrawnLength;

            Buffer.BlockCopy(nCL, 0, ExchangeStruct, index, NCLLength);
            index += NCLLength;

            Buffer.BlockCopy(marginForComm, 0, ExchangeStruct, index, MarginforCommLength);
            index += MarginforCommLength;

            // This field and the three optional ones below may be null. The index still advances
            // past them, so later fields keep their offsets.
            if (mMTMLoss != null)
                Buffer.BlockCopy(mMTMLoss, 0, ExchangeStruct, index, MMTMLossLength);
            index += MMTMLossLength;

            Buffer.BlockCopy(bpl, 0, ExchangeStruct, index, BplLength);
            index += BplLength;

            Buffer.BlockCopy(holdFunds, 0, ExchangeStruct, index, HoldFundsLength);
            index += HoldFundsLength;

            if (nseWithdrawlBal != null)
                Buffer.BlockCopy(nseWithdrawlBal, 0, ExchangeStruct, index, NseWithdrawlBalLength);
            index += NseWithdrawlBalLength;

            if (premiumForCurr != null)
                Buffer.BlockCopy(premiumForCurr, 0, ExchangeStruct, index, PremiumForCurrLength);
            index += PremiumForCurrLength;

            if (reserved != null)
                Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
            index += ReservedLength;

            return ExchangeStruct;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            int index = 0;
            // The prefix is stored as read, but the offsets below come from the Length properties,
            // not from this value.
            dataLength = BitConverter.ToInt32(ByteStructure, index);
            index += DataLengthsLength;
            // Each slice is cut at the running index in the same order StructToByte writes.
            // CustomerIDLength must already hold the sender's ID width, or every later field is
            // misaligned.
            customerID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, CustomerIDLength);
            index += CustomerIDLength;
            cCB = APIConstants.GetByteArrayFromStructure(ByteStructure, index, CCBLength);
            index += CCBLength;
            withDrawn = APIConstants.GetByteArrayFromStructure(ByteStructure, index, WithDrawnLength);
            index += WithDrawnLength;
            nCL = APIConstants.GetByteArrayFromStructure(ByteStructure, index, NCLLength);
            index += NCLLength;
            marginForComm = APIConstants.GetByteArrayFromStructure(ByteStructure, index, MarginforCommLength);
            index += MarginforCommLength;
            mMTMLoss = APIConstants.GetByteArrayFromStructure(ByteStructure, index, MMTMLossLength);
            index += MMTMLossLength;
            bpl = APIConstants.GetByteArrayFromStructure(ByteStructure, index, BplLength);
            index += BplLength;
            holdFunds = APIConstants.GetByteArrayFromStructure(ByteStructure, index, HoldFundsLength);
            index += HoldFundsLength;
            nseWithdrawlBal = APIConstants.GetByteArrayFromStructure(ByteStructure, index, NseWithdrawlBalLength);
            index += NseWithdrawlBalLength;
            premiumForCurr = APIConstants.GetByteArrayFromStructure(ByteStructure, index, PremiumForCurrLength);
            index += PremiumForCurrLength;
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);
            index += ReservedLength;
        }

        public override string ToString()
        {
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append(base.ToString());
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);
            // Values are read through the properties, so any field without a null guard throws
            // here if its array was never set.
            fileContent.Append("\t\t" + "Value Of " + "customerID" + " : " + CustomerID);
            fileContent.Append("\t\t" + "Value Of " + "cCB" + " : " + CCB);
            fileContent.Append("\t\t" + "Value Of " + "withDrawn" + " : " + WithDrawn);
            fileContent.Append("\t\t" + "Value Of " + "nCL" + " : " + NCL);
            fileContent.Append("\t\t" + "Value Of " + "marginForComm" + " : " + MarginforComm);
            // The optional fields are guarded, so a missing value prints its label with nothing
            // after it.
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
            if (reserved != null) fileContent.Append(Encoding.ASCII.GetString(reserved));
            fileContent.Append("\n");
            return fileContent.ToString();
        }

        public override string GetStructInfo()
        {
            StringBuilder fileContent = new StringBuilder();
            // Only the length and the transaction code are reported, not the record's values.
            fileContent.Append("\t\t" + "Value Of " + "dataLength" + " : " + DataLength);
            fileContent.Append("\t\t" + "Value Of " + "mode" + " : " + TransCode);
            fileContent.Append("\n");
            fileContent.Append("\t\t" + "Value Of " + "value" + " : " + "\n");
            fileContent.Append("\n");
            return fileContent.ToString();
        }
    }//***End of Class CommodityLimitReport.
}//***End of Namespace TradeTigerLayer.
