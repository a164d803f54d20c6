/*
 * Builds the outgoing text messages that add, update or close a research call from a
 * ResearchCallInfo. Each public method fills an OrderReportHeader, wraps it in a MessengerHeader,
 * attaches that to a command object carrying the call's fields, and returns the command converted
 * to a string. Across the methods the header values differ only in the message code and the unique
 * ID. Session and login IDs are read from the shared Constants. Any exception is reported through
 * GeneralEvents and an empty string is returned, so callers must treat an empty result as failure.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Research
{
  public class CResearchCall
  {
    /// <summary>
    /// Segment code written to the Exchange field of both headers; the call's own exchange travels
    /// separately in CExchange.
    /// </summary>
    private const string ResearchSegment = "RS";
    /// <summary>
    /// Text zero sent for the unused time and quantity header fields.
    /// </summary>
    private const string ZeroValue = "0";
    /// <summary>
    /// Two-decimal zero sent for the unused bid and ask prices.
    /// </summary>
    private const string ZeroPrice = "0.00";
    /// <summary>
    /// Status forced onto every close message, whatever researchInfo.CStatus holds.
    /// </summary>
    private const string ClosedStatus = "CLOSED";

    public CResearchCall()
    {
    }

    /// <summary>
    /// Builds the add message with code 15001, using the logged-in user's ID as the unique ID,
    /// unlike update and close, which take it from the caller. A null researchInfo throws at the
    /// DisplayString step and is caught, so the result is then an empty string.
    /// </summary>
    public string PopulateResearchCall(ResearchCallInfo researchInfo)
    {
      try
      {
        // COMMON HEADER
        OrderReportHeader oOrderReportHeader = new OrderReportHeader();
        oOrderReportHeader.SessionID = Constants.SessionID.ToString();
        // The same code must appear in this MessageType, in the DisplayString prefix and in the
        // messenger header's MessageType.
        oOrderReportHeader.MessageType = "15001";
        // The code is joined straight to researchInfo.ToString() with no separator, giving "15001"
        // followed by the info's own text.
        oOrderReportHeader.DisplayString = "15001" + researchInfo.ToString();
        oOrderReportHeader.Exchange = ResearchSegment;
        // Both fillers carry the RESEARCH_HISTORY record type as its numeric short value in text
        // form.
        oOrderReportHeader.Filler1 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler2 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler3 = string.Empty;
        oOrderReportHeader.CShowErrSchema = ((int)OrderDetailsSchema.ORDER_ERR_SCHEMA).ToString();

        MessengerHeader oMessengerHeader = new MessengerHeader();
        oMessengerHeader.OrderReportHeader = oOrderReportHeader;
        // ServerIp holds the enum's integer value as text, not an address.
        oMessengerHeader.ServerIp = ((int)ServerList.ResearchHistoryServerIP).ToString();
        oMessengerHeader.MessageType = "15001";
        oMessengerHeader.UniqueID = Constants.LoginID;
        oMessengerHeader.Exchange = ResearchSegment;
        oMessengerHeader.RecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.SubRecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.ReferenceNo = string.Empty;
        oMessengerHeader.InTime = ZeroValue;
        // LTP takes the call's market price, while quantity, bid and ask are sent as zero
        // placeholders.
        oMessengerHeader.LTP = researchInfo.CMarketPrice;
        oMessengerHeader.LTQ = ZeroValue;
        oMessengerHeader.Bid1 = ZeroPrice;
        oMessengerHeader.Ask1 = ZeroPrice;
        oMessengerHeader.Filler2 = string.Empty;
        oMessengerHeader.Filler3 = string.Empty;

        ResearchCallCommand objResearchCallCommand = new ResearchCallCommand();
        objResearchCallCommand.MessengerHeader = oMessengerHeader;
        objResearchCallCommand.CResearcherID = Constants.LoginID;
        objResearchCallCommand.CResearchID = researchInfo.CResearchID;
        // Enum fields are sent as their integer values in text form.
        objResearchCallCommand.CResearchType = ((int)researchInfo.CResearchType).ToString();
        objResearchCallCommand.CExchange = researchInfo.CExchange;
        objResearchCallCommand.CCompanyName = researchInfo.CCompanyName;
        // Date, spot price and stop-loss values are converted with ToString(), so their text
        // follows each type's default formatting.
        objResearchCallCommand.CPublishedDate = researchInfo.CPublishedDate.ToString();
        objResearchCallCommand.CValidTill = researchInfo.CValidTill;
        objResearchCallCommand.CSpotMarketPrice = researchInfo.CSpotMarketPrice.ToString();
        objResearchCallCommand.CBuyPriceFrom = researchInfo.CBuyPriceFrom;
        objResearchCallCommand.CStopLossPrice = researchInfo.CStopLossPrice.ToString();
        objResearchCallCommand.CBuyPriceTill = researchInfo.CBuyPriceTill;
        objResearchCallCommand.CTargetPrice1 = researchInfo.CTargetPrice1;
        objResearchCallCommand.CTargetPrice2 = researchInfo.CTargetPrice2;
        objResearchCallCommand.CTargetPrice3 = researchInfo.CTargetPrice3;
        objResearchCallCommand.CTargetPrice4 = researchInfo.CTargetPrice4;
        objResearchCallCommand.CTargetTypeLbl = researchInfo.CTargetTypeLbl;
        objResearchCallCommand.CMarketPrice = researchInfo.CMarketPrice;

        objResearchCallCommand.CStopLossType = ((int)researchInfo.CStopLossType).ToString();
        objResearchCallCommand.CNReason = researchInfo.CNReason;
        objResearchCallCommand.CRemarks = researchInfo.CRemarks;

        // The wire text is whatever the command type's string conversion produces from the fields
        // set above.
        return Convert.ToString(objResearchCallCommand);
      }
      catch (Exception ex)
      {
        // The report carries the method name, the exception message and the stack trace.
        GeneralEvents.Reference.OnTradeException(this, "Error@ PopulateResearchCall in CResearchCall - " + ex.Message + Environment.NewLine + ex.StackTrace);
        return string.Empty;
      }
    }

    /// <summary>
    /// Builds the update message with code 15002 for an existing call identified by researchUnqID.
    /// It copies the same fields as the add message plus book profit and loss prices, status and
    /// reason type.
    /// </summary>
    public string PopulateUpdateResearchCall(string researchUnqID, ResearchCallInfo researchInfo)
    {
      try
      {
        // COMMON HEADER
        OrderReportHeader oOrderReportHeader = new OrderReportHeader();
        oOrderReportHeader.SessionID = Constants.SessionID.ToString();
        oOrderReportHeader.MessageType = "15002";
        oOrderReportHeader.DisplayString = "15002" + researchInfo.ToString();
        oOrderReportHeader.Exchange = ResearchSegment;
        oOrderReportHeader.Filler1 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler2 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler3 = string.Empty;
        oOrderReportHeader.CShowErrSchema = ((int)OrderDetailsSchema.ORDER_ERR_SCHEMA).ToString();

        MessengerHeader oMessengerHeader = new MessengerHeader();
        oMessengerHeader.OrderReportHeader = oOrderReportHeader;
        oMessengerHeader.ServerIp = ((int)ServerList.ResearchHistoryServerIP).ToString();
        oMessengerHeader.MessageType = "15002";
        // The caller's ID identifies the existing call, where the add message uses the login ID.
        oMessengerHeader.UniqueID = researchUnqID;

        oMessengerHeader.Exchange = ResearchSegment;
        oMessengerHeader.RecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.SubRecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.ReferenceNo = string.Empty;
        oMessengerHeader.InTime = ZeroValue;
        oMessengerHeader.LTP = researchInfo.CMarketPrice;
        oMessengerHeader.LTQ = ZeroValue;
        oMessengerHeader.Bid1 = ZeroPrice;
        oMessengerHeader.Ask1 = ZeroPrice;
        oMessengerHeader.Filler2 = string.Empty;
        oMessengerHeader.Filler3 = string.Empty;

        ResUpdateCallCommand objResUpdateCallCommand = new ResUpdateCallCommand();
        objResUpdateCallCommand.MessengerHeader = oMessengerHeader;
        objResUpdateCallCommand.CResearcherID = Constants.LoginID;
        objResUpdateCallCommand.CResearchID = researchInfo.CResearchID;
        objResUpdateCallCommand.CResearchType = ((int)researchInfo.CResearchType).ToString();
        objResUpdateCallCommand.CExchange = researchInfo.CExchange;
        objResUpdateCallCommand.CCompanyName = researchInfo.CCompanyName;
        objResUpdateCallCommand.CPublishedDate = researchInfo.CPublishedDate.ToString();
        objResUpdateCallCommand.CValidTill = researchInfo.CValidTill;
        objResUpdateCallCommand.CSpotMarketPrice = researchInfo.CSpotMarketPrice.ToString();
        objResUpdateCallCommand.CBuyPriceFrom = researchInfo.CBuyPriceFrom;
        objResUpdateCallCommand.CStopLossPrice = researchInfo.CStopLossPrice.ToString();
        objResUpdateCallCommand.CBuyPriceTill = researchInfo.CBuyPriceTill;
        objResUpdateCallCommand.CTargetPrice1 = researchInfo.CTargetPrice1;
        objResUpdateCallCommand.CTargetPrice2 = researchInfo.CTargetPrice2;
        objResUpdateCallCommand.CTargetPrice3 = researchInfo.CTargetPrice3;
        objResUpdateCallCommand.CTargetPrice4 = researchInfo.CTargetPrice4;
        objResUpdateCallCommand.CTargetTypeLbl = researchInfo.CTargetTypeLbl;
        objResUpdateCallCommand.CMarketPrice = researchInfo.CMarketPrice;

        objResUpdateCallCommand.CStopLossType = ((int)researchInfo.CStopLossType).ToString();
        objResUpdateCallCommand.CNReason = researchInfo.CNReason;
        objResUpdateCallCommand.CRemarks = researchInfo.CRemarks;

        // These four fields are present only in the update and close commands.
        objResUpdateCallCommand.CBookProfitPrice = researchInfo.CBookProfitPrice;
        objResUpdateCallCommand.CBookLossPrice = researchInfo.CBookLossPrice;
        // Status is passed through from researchInfo unchanged, unlike the close message.
        objResUpdateCallCommand.CStatus = researchInfo.CStatus;
        objResUpdateCallCommand.CReasonType = ((int)researchInfo.CReasonType).ToString();

        return Convert.ToString(objResUpdateCallCommand);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.OnTradeException(this, "Error@ PopulateUpdateResearchCall in CResearchCall - " + ex.Message + Environment.NewLine + ex.StackTrace);
        return string.Empty;
      }
    }

    /// <summary>
    /// Builds the close message with code 15006. It matches the update message except that the
    /// status is always the closed constant.
    /// </summary>
    public string PopulateCloseResearchCall(string researchUnqID, ResearchCallInfo researchInfo)
    {
      try
      {
        // COMMON HEADER
        OrderReportHeader oOrderReportHeader = new OrderReportHeader();
        oOrderReportHeader.SessionID = Constants.SessionID.ToString();
        // The header message type is 15006, and the display string below is prefixed with 15006.
        oOrderReportHeader.MessageType = "15006";
        oOrderReportHeader.DisplayString = "15006" + researchInfo.ToString();
        oOrderReportHeader.Exchange = ResearchSegment;
        oOrderReportHeader.Filler1 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler2 = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oOrderReportHeader.Filler3 = string.Empty;
        oOrderReportHeader.CShowErrSchema = ((int)OrderDetailsSchema.ORDER_ERR_SCHEMA).ToString();

        MessengerHeader oMessengerHeader = new MessengerHeader();
        oMessengerHeader.OrderReportHeader = oOrderReportHeader;
        oMessengerHeader.ServerIp = ((int)ServerList.ResearchHistoryServerIP).ToString();
        oMessengerHeader.MessageType = "15006";
        // As in update, the caller's ID names the call being closed.
        oMessengerHeader.UniqueID = researchUnqID;

        oMessengerHeader.Exchange = ResearchSegment;
        oMessengerHeader.RecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.SubRecordType = ((short)RecordType.RESEARCH_HISTORY).ToString();
        oMessengerHeader.ReferenceNo = string.Empty;
        oMessengerHeader.InTime = ZeroValue;
        oMessengerHeader.LTP = researchInfo.CMarketPrice;
        oMessengerHeader.LTQ = ZeroValue;
        oMessengerHeader.Bid1 = ZeroPrice;
        oMessengerHeader.Ask1 = ZeroPrice;
        oMessengerHeader.Filler2 = string.Empty;
        oMessengerHeader.Filler3 = string.Empty;

        ResCloseCallCommand objResCloseCallCommand = new ResCloseCallCommand();
        objResCloseCallCommand.MessengerHeader = oMessengerHeader;
        objResCloseCallCommand.CResearcherID = Constants.LoginID;
        objResCloseCallCommand.CResearchID = researchInfo.CResearchID;
        objResCloseCallCommand.CResearchType = ((int)researchInfo.CResearchType).ToString();
        objResCloseCallCommand.CExchange = researchInfo.CExchange;
        objResCloseCallCommand.CCompanyName = researchInfo.CCompanyName;
        objResCloseCallCommand.CPublishedDate = researchInfo.CPublishedDate.ToString();
        objResCloseCallCommand.CValidTill = researchInfo.CValidTill;
        objResCloseCallCommand.CSpotMarketPrice = researchInfo.CSpotMarketPrice.ToString();
        objResCloseCallCommand.CBuyPriceFrom = researchInfo.CBuyPriceFrom;
        objResCloseCallCommand.CStopLossPrice = researchInfo.CStopLossPrice.ToString();
        objResCloseCallCommand.CBuyPriceTill = researchInfo.CBuyPriceTill;
        objResCloseCallCommand.CTargetPrice1 = researchInfo.CTargetPrice1;
        objResCloseCallCommand.CTargetPrice2 = researchInfo.CTargetPrice2;
        objResCloseCallCommand.CTargetPrice3 = researchInfo.CTargetPrice3;
        objResCloseCallCommand.CTargetPrice4 = researchInfo.CTargetPrice4;
        objResCloseCallCommand.CTargetTypeLbl = researchInfo.CTargetTypeLbl;
        objResCloseCallCommand.CMarketPrice = researchInfo.CMarketPrice;

        objResCloseCallCommand.CStopLossType = ((int)researchInfo.CStopLossType).ToString();
        objResCloseCallCommand.CNReason = researchInfo.CNReason;
        objResCloseCallCommand.CRemarks = researchInfo.CRemarks;

        objResCloseCallCommand.CBookProfitPrice = researchInfo.CBookProfitPrice;
        objResCloseCallCommand.CBookLossPrice = researchInfo.CBookLossPrice;
        // The constant overrides researchInfo.CStatus, so closing needs no status set by the
        // caller.
        objResCloseCallCommand.CStatus = ClosedStatus;
        objResCloseCallCommand.CReasonType = ((int)researchInfo.CReasonType).ToString();

        // Returns an empty string only through the catch below.
        return Convert.ToString(objResCloseCallCommand);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.OnTradeException(this, "Error@ PopulateCloseResearchCall in CResearchCall - " + ex.Message + Environment.NewLine + ex.StackTrace);
        return string.Empty;
      }
    }
  }
}
