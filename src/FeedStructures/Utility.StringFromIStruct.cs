using System;
using System.Text;

namespace FeedStructures
{
    public static partial class Utility
    {
        public static string GetStringFromIStruct(byte[] byteData)
        {
            string strRetData = string.Empty;
            try
            {
                string eventMessage = Encoding.ASCII.GetString(byteData);
                eventMessage = eventMessage.Trim('\0');
                // Messages that are already text are returned as they are. Only binary messages
                // are decoded below.
                if (eventMessage.StartsWith(Constants.StartDelimiter))
                    return eventMessage;

                int sendTime = BitConverter.ToInt32(byteData, 0);
                int totalSize = BitConverter.ToInt32(byteData, 4);
                //Logining perpose taking Compression Indicator + ulMsgSize = 4 for integer + 2 for short
                //RN|Request ID = 4 byte as ToInt32(  + Compression Indicator =2 byte as encoding.ascii (
                string indicator = Encoding.ASCII.GetString(GetByteArrayFromStructure(byteData, totalSize + 4 + 4, 2));

                // The transaction code sits at a fixed distance past the same size-based offset.
                int transCode = BitConverter.ToInt32(byteData, (totalSize + 2 + Constants.IntLength + Constants.DoubleLength + Constants.IntLength));
                IStruct IUniStruct = null;
                switch (transCode)
                {
                    case 3012:
                        IUniStruct = new Chart3012();
                        break;
                    case 3025:
                        IUniStruct = new Chart3025();
                        break;
                    case 3023:
                        IUniStruct = new DeliveryPercentage();
                        break;
                    case 3036:
                        {
                            //taking this condition because Index map expect the entire data in ByteToStruct function
                            ExchangeIndexMap exchangeIndexMap = new ExchangeIndexMap();
                            exchangeIndexMap.ByteToStruct(byteData);
                            return exchangeIndexMap.ToString();
                        }
                    case 7207:
                    {
                        //Snapshat 7207 has differnt structure for NC and RN exchange
                        switch (indicator)
                        {
                            case "RN":
                                IUniStruct = new RN7207();
                                break;
                            default:
                                IUniStruct = new NC7207();
                                break;
                        }
                    }
                        break;
                    case 7208:
                        {
                            //MarketPicture 7208 has differnt structure for BC,MX,RM,NC,NF and RN exchange
                            switch (indicator)
                            {
                                case "NC":
                                    IUniStruct = new NC7208();
                                    break;
                                case "NF":
                                    IUniStruct = new NF7208();
                                    break;
                                case "BC":
                                    IUniStruct = new BC7208();
                                    break;
                                case "MX":
                                    IUniStruct = new MX7208();
                                    break;
                                case "RM":
                                    IUniStruct = new RM7208();
                                    break;
                                case "RN":
                                    IUniStruct = new RN7208();
                                    break;
                            }
                        }
                        break;
                    case 7210:
                        {
                            //MarketPictureResp 7210 has differnt structure for BC,MX,RM,NC and RN exchange
                            switch (indicator)
                            {
                                case "NC":
                                case "NF":
                                case "BC":
                                case "MX":
                                case "RM":
                                    IUniStruct = new NC7210();
                                    break;
                                case "RN":
                                    IUniStruct = new RN7210();
                                    break;
                            }
                        }
                        break;
                    case 7211:
                        {
                            //MarketPictureBBO 7211 has differnt structure for  NC and RN exchange
                            switch (indicator)
                            {
                                case "RN":
                                    IUniStruct = new RN7211();
                                    break;
                                default:
                                    IUniStruct = new NC7211();
                                    break;
                            }
                        }
                        break;
                    case 112000:
                        IUniStruct = new LoginResponse();
                        break;
                    case 7259:
                        IUniStruct = new DynamicData();
                        break;
                }

                // Unknown transaction codes fall through to here and return an empty string.
                if (IUniStruct != null)
                {
                    IUniStruct.ByteToStruct(byteData);
                    strRetData = IUniStruct.ToString();
                }
            }
            catch (Exception exception)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in Utility.GetStringFromIStruct() Msg : {0} Trace : {1}", exception.Message, exception.StackTrace));
                throw;
            }

            return strRetData;
        }
    }
}
