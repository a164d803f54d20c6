/*
 * Builds and parses a report request message made of fixed-width ASCII fields. Initilizeassignment
 * sets the field widths (login id 10, customer id 25, scrip code 10, date 20, order id 10). Every
 * string setter and ByteToStruct slice by these widths, so they must be set first, and both
 * constructors do this. StructToByte writes the length field, TransCode, login id, customer id,
 * date, scrip code, order id and reserved bytes, and ByteToStruct reads them back in that same
 * order, which differs from the order the properties are declared in. Both conversions catch
 * exceptions and report them through the logger event rather than throwing.
 */
using Pelralix.TradeTiger.Data;
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class ReportRequest : BaseStructure
    {
        #region Member Variable
        /// <summary>
        /// Widths in bytes of each fixed field; changing a width after its string is set does not
        /// resize the array already stored.
        /// </summary>
        short LoginIdLengthShort;  
        byte[] m_LoginId;
        short CustomerIdLengthShort;    
        byte[] m_CustomerId;     
        short ScripCodeLengthShort;  
        byte[] m_ScripCode;               
        short DateLengthShort;
        byte[] m_Date;                 
        short OrderIDLengthShort;
        byte[] m_OrderID;                
        #endregion
        // Default Values of request Class
        public ReportRequest()
        {
            Initilizeassignment();
        }
        // Get Data in Bytes and Convert them to class
        public ReportRequest(byte[] data)
        {
            Initilizeassignment();
            ByteToStruct(data);
        }
        #region setter and getter
        public short LoginIdLength
        {
            get { return LoginIdLengthShort; }
            set { LoginIdLengthShort = value; }
        }
        public string LoginId
        {
            // Getters decode the stored ASCII bytes and trim trailing nulls; each needs its array
            // set first, by its setter or by ByteToStruct.
            get { return Encoding.ASCII.GetString(m_LoginId).TrimEnd(new[] { '\0' }); }
            // The value becomes an array sized by LoginIdLength, so set the width before the
            // value.
            set { m_LoginId = APIConstants.GetPreciseArrayForString(value, LoginIdLength); }
        }
        public short CustomerIdLength
        {
            get { return CustomerIdLengthShort; }
            set { CustomerIdLengthShort = value; }
        }
        public string CustomerId
        {
            get { return Encoding.ASCII.GetString(m_CustomerId).TrimEnd(new[] { '\0' });}
            set {m_CustomerId = APIConstants.GetPreciseArrayForString(value, CustomerIdLength);}
        }
        public short ScripCodeLength
        {
            get  { return ScripCodeLengthShort; }
            set { ScripCodeLengthShort = value; }
        }
        public string ScripCode
        {
            get  { return Encoding.ASCII.GetString(m_ScripCode).TrimEnd(new[] { '\0' }); }
            set   {m_ScripCode = APIConstants.GetPreciseArrayForString(value, ScripCodeLength);}
        }
        public short DateTimeLength
        {
            get {return DateLengthShort;}
            set { DateLengthShort = value; }
        }
        public string DateTime
        {
            get {return Encoding.ASCII.GetString(m_Date).TrimEnd(new[] { '\0' });  }
            set {m_Date = APIConstants.GetPreciseArrayForString(value, DateTimeLength);}
        }
        public short OrderIDLength
        {
            get { return this.OrderIDLengthShort; }
            set { this.OrderIDLengthShort = value; }
        }
        public string OrderID
        {
            get  {return Encoding.ASCII.GetString(m_OrderID).TrimEnd(new[] { '\0' });}
            set {m_OrderID = APIConstants.GetPreciseArrayForString(value, OrderIDLength);}
        }
        #endregion
        //Set Basic Parameters which are need at when there will created a object of the class
        private void Initilizeassignment()
        {
            this.DateTimeLength = 20;
            this.OrderIDLength = 10;
            this.CustomerIdLength = 25;
            this.ScripCodeLength = 10;
            this.LoginIdLength = 10;
        }
        #region extra methods
        //StructtoByte Convert variable to bytes
        public override byte[] StructToByte()
        {
            int i;
            try
            {
                i = 0;
                // With the default widths the fields add up to 2 + 10 + 25 + 10 + 20 + 10 = 77
                // bytes, plus DataLengthsLength and ReservedLength; the sum is stored as a short.
                dataLength = (short)(DataLengthsLength + sizeof(short) + LoginIdLength + CustomerIdLength + ScripCodeLength + DateTimeLength + OrderIDLength + ReservedLength);//Calculate length of Structure
                ExchangeStruct = new byte[dataLength];//Create Byte Array of length of Ex;
                //Preparation of structure     
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, i, DataLengthsLength);
                i = i + DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, i, sizeof(short));
                i = i + sizeof(short);
                //Buffer.BlockCopy to copy any type of byte(Array) to another byte Array
                Buffer.BlockCopy(m_LoginId, 0, ExchangeStruct, i, LoginIdLength);
                i = i + LoginIdLength;

                Buffer.BlockCopy(m_CustomerId, 0, ExchangeStruct, i, CustomerIdLength);
                i = i + CustomerIdLength;

                // The date is written before the scrip code, and ByteToStruct reads them in the
                // same order; changing one side alone would swap their contents.
                Buffer.BlockCopy(m_Date, 0, ExchangeStruct, i, DateTimeLength);
                i = i + DateTimeLength;

                Buffer.BlockCopy(m_ScripCode, 0, ExchangeStruct, i, ScripCodeLength);
                i = i + ScripCodeLength;

                Buffer.BlockCopy(m_OrderID, 0, ExchangeStruct, i, OrderIDLength);
                i = i + OrderIDLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, i, ReservedLength);
                }
                i = i + ReservedLength;
                return ExchangeStruct;
            }
            catch (Exception objException)
            {
                // Logs the exception and returns null instead of rethrowing.
                Global.GeneralEvents.Reference.RaiseOnLogger(null, objException.ToString());
                return null;
            }
        }
        //ByteToStruct Convert bytes to variables
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int iStructTraceValue = 0;//Startpoint of structor variable

                // The length is read as a short from the first two bytes, and then
                // DataLengthsLength bytes are skipped.
                dataLength = (BitConverter.ToInt16(ByteStructure, iStructTraceValue));
                iStructTraceValue += DataLengthsLength;

                TransCode = BitConverter.ToInt16(ByteStructure, iStructTraceValue);
                iStructTraceValue += sizeof(short);

                // Each field is sliced at the running offset using its current width.
                m_LoginId = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, LoginIdLength);
                iStructTraceValue += LoginIdLength;

                m_CustomerId = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, CustomerIdLength);
                iStructTraceValue += CustomerIdLength;

                m_Date = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, DateTimeLength);
                iStructTraceValue += DateTimeLength;

                m_ScripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, ScripCodeLength);
                iStructTraceValue += ScripCodeLength;

                m_OrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, OrderIDLength);
                iStructTraceValue += OrderIDLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, iStructTraceValue, ReservedLength);
                iStructTraceValue += ReservedLength;
            }
            catch (Exception objException)
            {
                // On error only the fields read so far are replaced, later ones keep their
                // previous values, and the constructor still returns normally.
                Global.GeneralEvents.Reference.RaiseOnLogger(null, objException.ToString());
            }
        }
        //Member function to display structure
        public override string ToString()
        {
            StringBuilder aStrOrder = new StringBuilder();
            // Starts with the base class text and then appends each decoded field; every getter
            // needs its array set, so calling this on an unfilled object throws.
            aStrOrder.Append(base.ToString());
            aStrOrder.Append("{LoginId=[" + LoginId);
            aStrOrder.Append("],CustomerId=[" + CustomerId);
            aStrOrder.Append("],ScripCode=[" + ScripCode);
            aStrOrder.Append("],DateTime=[" + DateTime);
            aStrOrder.Append("],OrderID=[" + OrderID);
            aStrOrder.Append("]}");
            return aStrOrder.ToString();
        }
        public override string GetStructInfo()
        {
            StringBuilder aStrOrderInfo = new StringBuilder();
            aStrOrderInfo.Append("{Id=[" + LoginId);
            aStrOrderInfo.Append("],TransCode=[" + TransCode);
            aStrOrderInfo.Append("],ExchangeName=[");
            aStrOrderInfo.Append("],CustomerId=[");
            aStrOrderInfo.Append("],RequestId=[");
            return aStrOrderInfo.ToString();
        }
        #endregion
    }
}
