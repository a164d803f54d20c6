/*
 * Turns Smart Search selections into order objects and maps user clicks to actions. The first
 * getOrderOrValidate looks up an order row by scrip token and refuses orders whose status does not
 * allow the requested cancel or modify, showing a message box. Otherwise it copies the row's
 * columns into an IOrder, adds fields for the advanced order type, and tags the order's source and
 * PDR flags. The second overload builds a plain sell order from a DPSR search result.
 * GetActionType, SearchAction and SetOtherModuleNull handle action lookup, command dispatch with
 * usage logging, and clearing another displayed submodule; every method logs exceptions through
 * SSUtility.Log instead of letting them escape.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.DataModel;
    using System.Diagnostics;
    using System.Data;
    using Pelralix.TradeTiger.CustomMessageBox;

    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns an order filled from the report row for scripToken, or null when the row is
        /// missing, the status check refuses it, required fields are absent, or anything throws.
        /// Callers must treat null as "do nothing", because the message boxes have already been
        /// shown here. Only OrderInvoke.Normal builds an order. Any other value skips both the
        /// status check and the building block, so the method reaches the final return and yields
        /// null.
        /// </summary>
        private IOrder getOrderOrValidate(OrderType orderType, string scripLastPrice, string scripToken, OrderInvoke OrderInvoke = OrderInvoke.Normal)
        {
            // This outer try covers the row lookup and status validation. The building step has
            // its own inner try further down.
            try
            {
                // The last price is passed as the only extra argument to the SCRIPALLOPRTION
                // report lookup. A null row means no matching order, so there is nothing to
                // validate or build.
                DataRow row = SSUtility.OnGetReportRow(ReportsName.SCRIPALLOPRTION, scripToken, new object[] { scripLastPrice });
                if (row == null)
                {
                    return null;
                }

                // These are the defaults. For Normal invocations they are replaced by values read
                // from the row, and they are used again later for the TradedQty and bracket-status
                // decisions.
                OrderCurrentStatus orderStatus = OrderCurrentStatus.ORDERTOBESENT;
                AdvOrderType advOrderType = AdvOrderType.Regular;
                OrderTrackStatus orderTrackStatus = OrderTrackStatus.Forward;
                if (OrderInvoke == OrderInvoke.Normal)
                {
                    // The status column holds the numeric value of OrderCurrentStatus, so it is
                    // converted to an int and cast to that enum.
                    orderStatus = ((OrderCurrentStatus)row[ColumnIndex.ORDERSTATUS].ToInt32());
                    advOrderType = row.AdvOrderType(true);
                    orderTrackStatus = OrderTypeParse.GetOrderTrackStatus(row[ColumnIndex.TRACKSTATUS].ToString());

                    // The first branch covers orders that are not COMPLETE, or that have a Trigger
                    // or Modify track status. Inside it, only the four pending statuses may
                    // continue. For example, OPENPENDING with track status Forward passes, while a
                    // status outside those four is refused.
                    if (orderStatus != OrderCurrentStatus.COMPLETE || orderTrackStatus == OrderTrackStatus.Trigger || orderTrackStatus == OrderTrackStatus.Modify)
                    {
                        if (orderStatus != OrderCurrentStatus.TRIGGERPENDING && orderStatus != OrderCurrentStatus.OPENPENDING
                            && orderStatus != OrderCurrentStatus.MODIFYPENDING && orderStatus != OrderCurrentStatus.CANCELPENDING)
                        {
                            // The switch shows a message only for Cancel and Modify. Any other
                            // order type in a refused state returns null silently.
                            switch (orderType)
                            {
                                case OrderType.Cancel:
                                    var result = CustomMessageBox.Show("Pending Order", "TradeTiger", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                    break;
                                case OrderType.Modify:
                                    var res = CustomMessageBox.Show("Pending order can't be modified", "TradeTiger", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                    break;
                            }
                            return null;
                        }
                    }
                    else
                    {
                        // This branch is reached only for COMPLETE orders with a track status
                        // other than Trigger or Modify. A COMPLETE status never matches the four
                        // pending values, so a COMPLETE Regular or TSL order is always refused. A
                        // COMPLETE BRACKET or BRACKETTSL order skips this block and goes on to be
                        // built.
                        if (advOrderType == AdvOrderType.TSL || advOrderType == AdvOrderType.Regular)
                        {
                            if (orderStatus != OrderCurrentStatus.TRIGGERPENDING && orderStatus != OrderCurrentStatus.OPENPENDING
                                && orderStatus != OrderCurrentStatus.MODIFYPENDING && orderStatus != OrderCurrentStatus.CANCELPENDING)
                            {
                                switch (orderType)
                                {
                                    case OrderType.Cancel:
                                        var result = CustomMessageBox.Show("Pending Order", "TradeTiger", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                        break;
                                    case OrderType.Modify:
                                        var res = CustomMessageBox.Show("Pending order can't be modified", "TradeTiger", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                        break;
                                }
                                return null;
                            }
                        }
                    }
                }
                IOrder order = null;
                // Failures while building, such as int.Parse on a non-numeric segment, are logged
                // by the inner catch. Control then falls through to the final return null.
                try
                {
                    if (OrderInvoke == OrderInvoke.Normal)
                    {
                        IPlan plan = null;
                        bool ispdrFromCurrency = false;
                        // The plan is looked up only when TrimCaseI matches the source type
                        // against Strings.IDIRECT. For any other source the plan stays null when
                        // the order object is created.
                        if (row[ColumnIndex.SOURCEORDERTYPE].ToString().TrimCaseI(Strings.IDIRECT))
                        {
                            if (Constants.CurrentUserType == Constants.UserType.Advisor)
                            {
                                // For advisors, the plan is fetched and ispdrFromCurrency is set,
                                // so the order gets the ADQ PDR source flag right after it is
                                // created.
                                plan = OrderTypeParse.GetPlanDetails(OrderTypeParse.GetUser(), row);
                                ispdrFromCurrency = true;
                            }
                            else
                            {
                                if (orderType == OrderType.Cancel)
                                {
                                    // A non-advisor cannot cancel a row whose
                                    // UNIQUERESOURCETIMESTAMP column equals Strings.ADQ. An alert
                                    // is shown and no order is returned.
                                    if (row[ColumnIndex.UNIQUERESOURCETIMESTAMP].ToString() == Strings.ADQ)
                                    {
                                        var mbReult = CustomMessageBox.Show(Strings.NOT_APP_FOR_PDS_FROM_ADQ_DESC, Strings.CPTALERT, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                        return null;
                                    }
                                }

                                plan = OrderTypeParse.GetPlanDetails(OrderTypeParse.GetUser(), row);
                            }
                        }

                        // The concrete order type is chosen from the exchange, the advanced order
                        // type read from the row, the plan (possibly null) and the Cash product.
                        // The later casts to ITSLOrder, IBracketOrder and IBracketTSLOrder depend
                        // on this choice.
                        order = OrderCreation.GetOrderedScripType(row[ColumnIndex.EXCHANGE].ToInt32(), advOrderType, plan, ProductType.Cash);
                        if (ispdrFromCurrency)
                        {
                            order.SetPdrSourceFlag(RecommendedSource.ADQ);
                        }

                        order.SetOrderType(orderType);
                        order.SourceOrderType = row[ColumnIndex.SOURCEORDERTYPE].ToString();
                        order.Exchange = row[ColumnIndex.EXCHANGE].ToInt32();
                        order.ProductType_MTF = row[ColumnIndex.PRODUCT_MTF].ToString();
                        order.SecurityId = row[ColumnIndex.SECURITYCODE].ToString();
                        order.BuySellType = row[ColumnIndex.BUYSELL].ToString();
                        order.OrderExecuteStatus = OrderTypeParse.ParseOrderStatus(row[ColumnIndex.ORDERSTATUS].ToString());
                        order.Volume = OrderTypeParse.GetVoulme(row[ColumnIndex.ORDERSTATUS].ToString(), order.OrderExecuteStatus, false);
                        order.OrderScripMaster = OrderTypeParse.ParseOrderStatus(row[ColumnIndex.ORDERSTATUS].ToString());
                        // TradedQty starts as the executed quantity. Cancel and Modify overwrite
                        // it further down, so only other order types keep this value.
                        order.TradedQty = row[ColumnIndex.EXECUTEDQTY].ToInt32();
                        order.Price = row[ColumnIndex.PRICE].ToDecimal();
                        order.TriggerPrice = row[ColumnIndex.TRIGGERPRICE].ToDecimal();
                        order.DateTime = OrderTypeParse.Convert_A_UTCTimestamp(row[ColumnIndex.TRANSACTIONTIME].ToString());
                        order.AverageTradedPrice = row[ColumnIndex.AVERAGEPRICE].ToDecimal();
                        order.BranchId = row[ColumnIndex.BRANCHID].ToInt32();
                        order.OrderDateTime = row[ColumnIndex.ORDERTIME].ToString();
                        // int.Parse throws on an empty or non-numeric segment. That exception goes
                        // to the inner catch and the method returns null.
                        order.ExchangeSegment = int.Parse(row[ColumnIndex.EXCHANGESEGMENT].ToString());
                        // A null, empty or "NONE" operation is stored as "NONE". Any other text is
                        // parsed into OnOpration with NONE as the fallback, then stored back as
                        // the enum name.
                        if (row[ColumnIndex.OPERATION] == null || (row[ColumnIndex.OPERATION].ToString() == "" || row[ColumnIndex.OPERATION].ToString() == "NONE"))
                        {
                            order.Operation = "NONE";
                        }
                        else
                        {
                            order.Operation = OrderTypeParse.ParseEnum<OnOpration>(row[ColumnIndex.OPERATION].ToString(), OnOpration.NONE).ToString();
                        }
                        if (order.AdvOrdType == AdvOrderType.TSL)
                        {
                            ITSLOrder orderTSL = order as ITSLOrder;
                            if (orderTSL != null)
                            {
                                // The chained assignment copies the JUMPPRICE column into both
                                // TSL_TriggerJump and JumpPrice. A zero jump marks the trailing
                                // strategy NotApplicable, and any non-zero jump marks it Regular.
                                orderTSL.TSL_TriggerJump = orderTSL.JumpPrice = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.JUMPPRICE].ToString());
                                orderTSL.TSL_TriggerPrice = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.TSLJUMPTRIGGERPRICE].ToString());
                                if (orderTSL.TSL_TriggerJump.IsEqualTo(0))
                                {
                                    orderTSL.TSLStatergy = TSLStatergy.NotApplicable;
                                }
                                else
                                {
                                    orderTSL.TSLStatergy = TSLStatergy.Regular;
                                }
                            }
                        }
                        else
                        {
                            // This else branch also holds all of the source-type tagging below. A
                            // TSL order therefore never gets a channel code or a PDR source flag
                            // in this method.
                            if (order.AdvOrdType == AdvOrderType.BRACKET || order.AdvOrdType == AdvOrderType.BRACKETTSL)
                            {
                                IBracketOrder orderBrc = order as IBracketOrder;
                                if (orderBrc != null)
                                {
                                    orderBrc.TargetPrice = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.TARGETPRICE].ToString());
                                    orderBrc.StopLoss = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.STOPLOSSPRICE].ToString());
                                    orderBrc.JumpPrice = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.JUMPPRICE].ToString());
                                }
                                // The bracket order keeps the row status read earlier. For
                                // COMPLETE bracket rows that passed validation, this is COMPLETE.
                                order.BrcOrderStatus = orderStatus;
                                if (order.AdvOrdType == AdvOrderType.BRACKETTSL)
                                {
                                    IBracketTSLOrder orderBrcTSL = order as IBracketTSLOrder;
                                    if (orderBrcTSL != null)
                                    {
                                        // For BRACKETTSL orders the trigger jump comes from the
                                        // TSLJUMPTRIGGERPRICE column. Zero again means
                                        // NotApplicable.
                                        orderBrcTSL.TSL_TriggerJump = OrderTypeParse.ParseDecimalValue(row[ColumnIndex.TSLJUMPTRIGGERPRICE].ToString());
                                        if (orderBrcTSL.TSL_TriggerJump.IsEqualTo(0))
                                        {
                                            orderBrcTSL.TSLStatergy = TSLStatergy.NotApplicable;
                                        }
                                        else
                                        {
                                            orderBrcTSL.TSLStatergy = TSLStatergy.Regular;
                                        }
                                    }
                                }
                            }

                            // IDIRECT-matched sources other than Strings.FeatureF12 are tagged
                            // here. The advisor flag is true only when the row's timestamp column
                            // equals Strings.ADQ.
                            if (row[ColumnIndex.SOURCEORDERTYPE].ToString().TrimCaseI(Strings.IDIRECT) && row[ColumnIndex.SOURCEORDERTYPE].ToString() != Strings.FeatureF12)
                            {
                                if (Constants.CurrentUserType == Constants.UserType.Advisor)
                                {
                                    if (row[ColumnIndex.UNIQUERESOURCETIMESTAMP].ToString() == Strings.ADQ)
                                    {
                                        OrderTypeParse.SetAdvisorIdirectOrderFlag(OrderTypeParse.GetUser(), order, true, row[ColumnIndex.SOURCEORDERTYPE].ToString());
                                    }
                                    else
                                    {
                                        OrderTypeParse.SetAdvisorIdirectOrderFlag(OrderTypeParse.GetUser(), order, false, row[ColumnIndex.SOURCEORDERTYPE].ToString());
                                    }
                                }
                                else
                                {
                                    // Non-advisors may not cancel ADQ-stamped rows. The alert text
                                    // is built from BUY_DIRECT_ORDER_CLIENT and the order type
                                    // name.
                                    if (orderType == OrderType.Cancel)
                                    {
                                        if (row[ColumnIndex.UNIQUERESOURCETIMESTAMP].ToString() == Strings.ADQ)
                                        {
                                            var mbReult = CustomMessageBox.Show($"{Strings.BUY_DIRECT_ORDER_CLIENT}{orderType.ToString()}!", Strings.CPTALERT, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                            return null;
                                        }
                                    }

                                    //We require the ChanelCode here
                                    if (row[ColumnIndex.SOURCEORDERTYPE].ToString() == Strings.IDIRECT)
                                    {
                                        // Only an exact match with Strings.IDIRECT gets the Ignite
                                        // channel code. Sources that match only through TrimCaseI
                                        // get the advisor flag set to false instead.
                                        order.ChannelCode = Constants.IgniteChannelCode;
                                    }
                                    else if (row[ColumnIndex.SOURCEORDERTYPE].ToString().TrimCaseI(Strings.IDIRECT))
                                    {
                                        if (row[ColumnIndex.SOURCEORDERTYPE].ToString() != Strings.FeatureF12)
                                        {
                                            OrderTypeParse.SetAdvisorIdirectOrderFlag(OrderTypeParse.GetUser(), order, false, row[ColumnIndex.SOURCEORDERTYPE].ToString());
                                        }
                                    }
                                }

                                // The PDR source flag depends only on the user type: ADQ for
                                // advisors, None for everyone else. It is applied after the
                                // branches above.
                                if (Constants.CurrentUserType == Constants.UserType.Advisor)
                                {
                                    order.SetPdrSourceFlag(RecommendedSource.ADQ);
                                }
                                else
                                {
                                    //its customer not for adq
                                    order.SetPdrSourceFlag(RecommendedSource.None);
                                }
                            }
                            else if (row[ColumnIndex.SOURCEORDERTYPE].ToString().TrimCaseI(Strings.EQWE12))
                            {
                                // SourceOrderTypeNew is used only to decide whether the PDR suffix
                                // is appended further down.
                                string SourceOrderTypeNew = string.Empty;
                                if (Constants.CurrentUser == Constants.User.PRIME)
                                {
                                    if (order.AdvOrdType == AdvOrderType.BRACKET)
                                    {
                                        // For a PRIME user's BRACKET order, a COMPLETE status
                                        // selects IDPWE12, which skips the suffix and sets no PDR
                                        // source flag. A bracket order that is not complete gets
                                        // the PDS flag and EQWE12.
                                        if (orderStatus == OrderCurrentStatus.COMPLETE)
                                        {
                                            //SetPdrSourceFlag to Null, becouse Source IDP WE12 should not have PDRtext in It.
                                            SourceOrderTypeNew = Strings.IDPWE12;
                                        }
                                        else
                                        {
                                            order.SetPdrSourceFlag(RecommendedSource.PDS);
                                            SourceOrderTypeNew = Strings.EQWE12;
                                        }
                                    }
                                    else
                                    {
                                        // Non-bracket orders from PRIME users get IDPWE12_ADV with
                                        // no PDR source flag, but the suffix is still appended.
                                        SourceOrderTypeNew = Strings.IDPWE12_ADV;
                                        order.SetPdrSourceFlag(RecommendedSource.None);
                                    }

                                    if (SourceOrderTypeNew != Strings.IDPWE12)
                                    {
                                        // Appends the separator, the row's raw source type and the
                                        // suffix to whatever PdrReference already holds.
                                        order.PdrReference = $"{order.PdrReference}{Strings.PDR_SEPARATOR}{row[ColumnIndex.SOURCEORDERTYPE].ToString()}{Strings.PDR_SUFFIX}";
                                    }
                                }
                                else
                                {
                                    // Users other than PRIME always get the PDS flag and the
                                    // appended PDR reference, whatever the order type or status.
                                    order.SetPdrSourceFlag(RecommendedSource.PDS);
                                    order.PdrReference = $"{order.PdrReference}{Strings.PDR_SEPARATOR}{row[ColumnIndex.SOURCEORDERTYPE].ToString()}{Strings.PDR_SUFFIX}";
                                }
                            }
                        }

                        if (orderType == OrderType.Cancel)
                        {
                            if (orderStatus != OrderCurrentStatus.COMPLETE)
                            {
                                // For a cancel, the quantity is the total minus what has already
                                // executed. For example, a total of 100 with 40 executed gives 60.
                                // The (long) casts drop any fractional part first.
                                order.TradedQty = ((long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal()) - (long)row[ColumnIndex.EXECUTEDQTY].ToDecimal();
                            }
                            else
                            {
                                order.TradedQty = (long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal();
                            }

                            // Only the bracket types change anything inside this block. Their
                            // quantity overrides the value just set, so a BRACKET order in
                            // OPENPENDING with total 100 and executed 40 ends at 100, not 60. Only
                            // TRIGGERPENDING keeps 60.
                            if (orderTrackStatus == OrderTrackStatus.Forward || (order.AdvOrdType == AdvOrderType.BRACKET || order.AdvOrdType == AdvOrderType.BRACKETTSL || order.AdvOrdType == AdvOrderType.TSL))
                            {
                                if (order.AdvOrdType == AdvOrderType.BRACKET || order.AdvOrdType == AdvOrderType.BRACKETTSL)
                                {
                                    if (orderStatus == OrderCurrentStatus.TRIGGERPENDING)
                                    {
                                        order.TradedQty = ((long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal()) - (long)row[ColumnIndex.EXECUTEDQTY].ToDecimal();
                                    }
                                    else
                                    {
                                        order.TradedQty = (long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal();
                                    }
                                }
                            }
                        }
                        else if (orderType == OrderType.Modify)
                        {
                            // A BRACKET modify uses the full total quantity. Every other type,
                            // including BRACKETTSL, uses the total minus the executed quantity.
                            if (order.AdvOrdType == AdvOrderType.BRACKET)
                            {
                                order.TradedQty = (long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal();
                            }
                            else
                            {
                                order.TradedQty = ((long)row[ColumnIndex.TOTALTRADEDQTY].ToDecimal()) - (long)row[ColumnIndex.EXECUTEDQTY].ToDecimal();
                            }
                        }

                        // The final gate checks that the advanced order type and source type
                        // combination has every field it needs. Failing it shows the common search
                        // error and returns null.
                        if (OrderUtility.HaveAllRequiredField(order.AdvOrdType, order.SourceOrderType))
                        {
                            //u should only return the IOrder not handle things like saving this to MW here.
                            return order;
                        }
                        else
                        {
                            // The message box result is not read; the method returns null either
                            // way.
                            var mbResult = CustomMessageBox.Show(ResourceReportText.CommonErrorSearch, Strings.CPTALERT, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                            return null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // After this log, execution continues past the outer try to the final return
                    // null.
                    SSUtility.Log($"{nameof(getOrderOrValidate)}{Strings.DOLLAR}{ex.Message}{Strings.DOLLAR}{ex.StackTrace}", LogType.Exception);
                }
            }
            catch (Exception ex)
            {
                // Catches failures in the row lookup and status checks, such as a status column
                // that cannot be converted.
                SSUtility.Log($"{nameof(getOrderOrValidate)}{Strings.DOLLAR}{ex.Message}{Strings.DOLLAR}{ex.StackTrace}", LogType.Exception);
                return null;
            }

            // Reached when OrderInvoke is not Normal, or when the inner catch has logged an
            // exception.
            return null;
        }

        /// <summary>
        /// Builds a Regular, Cash, plan-less SELL order from a DPSR search result. Any other
        /// ISearchResult type returns null. The disclosed quantity, volume, security and source
        /// type are copied directly from the result.
        /// </summary>
        private IOrder getOrderOrValidate(ISearchResult result)
        {
            IOrder orderScripType = null;
            try
            {
                SS_DpsrModel searchResult = result as SS_DpsrModel;
                if (searchResult == null)
                {
                    return orderScripType;
                }

                // The exchange type from the result is converted to an int to pick the order
                // class, just as the row's exchange column does in the other overload.
                orderScripType = OrderCreation.GetOrderedScripType(searchResult.ExchnageType.ToInt32(), AdvOrderType.Regular, null, ProductType.Cash);
                orderScripType.SourceOrderType = searchResult.SourceOrderType;
                orderScripType.DesclosedQty = searchResult.DesclosedQty;
                orderScripType.Volume = searchResult.Volume;
                orderScripType.SecurityId = searchResult.SecurityId;
                orderScripType.BuySellType = BuySellType.SELL.ToString();
                // The MTF product type comes from the cached scrip for the order's exchange and
                // security. If the cached scrip is not a CashScripMaster, the cast throws, the
                // exception is logged, and null is returned.
                orderScripType.ProductType_MTF = OrderUtility.GetProductType((CashScripMaster)ScripMasterCache.GetScrip(orderScripType.Exchange.ToString(), orderScripType.SecurityId));
            }
            catch (Exception ex)
            {
                SSUtility.Log($"{nameof(getOrderOrValidate)}{Strings.DOLLAR}{ex.Message}{Strings.DOLLAR}{ex.StackTrace}", LogType.Exception);
                return null;
            }

            return orderScripType;
        }

        /// <summary>
        /// Maps a module and the zero-based position of the clicked action to an action type.
        /// Positions depend on the module's menu; for example, index 1 is Buy for SCRIP but Sell
        /// for DPSR, which has no Buy entry. Index 2 in ORDERBOOK gives Modify. An index outside a
        /// listed module's range gives None.
        /// </summary>
        public SS_ActionType GetActionType(SS_Modules moduleType, int actionIndex)
        {
            try
            {
                switch (moduleType)
                {
                    case SS_Modules.SCRIP:
                    case SS_Modules.CURRSCRIP:
                        switch (actionIndex)
                        {
                            case 0:
                                return SS_ActionType.AddToMarketwatch;

                            case 1:
                                return SS_ActionType.Buy;

                            case 2:
                                return SS_ActionType.Sell;

                            case 3:
                                return SS_ActionType.SetAlert;

                            case 4:
                                return SS_ActionType.Chart;
                        }
                        return SS_ActionType.None;

                    case SS_Modules.DPSR:
                        switch (actionIndex)
                        {
                            case 0:
                                return SS_ActionType.AddToMarketwatch;

                            case 1:
                                return SS_ActionType.Sell;

                            case 2:
                                return SS_ActionType.SetAlert;

                            case 3:
                                return SS_ActionType.Chart;
                        }
                        return SS_ActionType.None;

                    case SS_Modules.NETPOSITION:
                        switch (actionIndex)
                        {
                            case 0:
                                return SS_ActionType.AddToMarketwatch;

                            case 1:
                                return SS_ActionType.SquareOff;

                            case 2:
                                return SS_ActionType.AddToPosition;

                            case 3:
                                return SS_ActionType.SetAlert;

                            case 4:
                                return SS_ActionType.Chart;
                        }
                        return SS_ActionType.None;

                    case SS_Modules.ORDERBOOK:
                        switch (actionIndex)
                        {
                            case 0:
                                return SS_ActionType.AddToMarketwatch;

                            case 1:
                                return SS_ActionType.Cancel;

                            case 2:
                                return SS_ActionType.Modify;

                            case 3:
                                return SS_ActionType.SetAlert;

                            case 4:
                                return SS_ActionType.Chart;
                        }
                        return SS_ActionType.None;

                    // REPORTS and NEWORDER ignore the index entirely. Any module not listed also
                    // falls through to AddToMarketwatch below.
                    case SS_Modules.REPORTS:
                    case SS_Modules.NEWORDER:
                        return SS_ActionType.AddToMarketwatch;
                }

                return SS_ActionType.AddToMarketwatch;
            }
            catch (Exception ex)
            {
                SSUtility.Log($"{nameof(GetActionType)}{Strings.DOLLAR}{ex.Message}{Strings.DOLLAR}{ex.StackTrace}", LogType.Exception);
                return SS_ActionType.None;
            }
        }

        /// <summary>
        /// Acts only on command queries. Plain search text does nothing here.
        /// </summary>
        public void SearchAction()
        {
            try
            {
                if (this.currentQuery.isCommand)
                {
                    // The shared OnSmartSearchAction handler receives this view model and the
                    // query's OnEnterCmd. With no subscriber, the call is skipped, but the usage
                    // log below is still sent.
                    if (SSUtility.OnSmartSearchAction != null)
                    {
                        SSUtility.OnSmartSearchAction(this, currentQuery.OnEnterCmd);
                    }

                    Pelralix.TradeTiger.Global.UAT.UATSmartSearch smartSearchLog = new Pelralix.TradeTiger.Global.UAT.UATSmartSearch();
                    smartSearchLog.ModuleName = Pelralix.TradeTiger.Global.TTUserTracking.SMARTSEARCH_COMMAND;
                    // GenerateLogID takes its counter by ref, so a local copy is passed. Any
                    // change it makes stays in the local and leaves Constants unchanged.
                    int RAG_SMARTSEARCH_COMMAND = Constants.RAG_SMARTSEARCH_COMMAND;
                    smartSearchLog.RequestID = Logger.Logger.Instance.GenerateLogID(ref RAG_SMARTSEARCH_COMMAND, Strings.SMARTSEARCH_COMMAND);
                    smartSearchLog.SearchText = currentQuery.RawText;
                    smartSearchLog.IsCommanded = true;
                    // A command query with an empty Command list is logged with an empty command
                    // name instead of throwing on First().
                    smartSearchLog.CommandName = currentQuery.Command.Count > 0 ? this.currentQuery.Command.First().ToString() : string.Empty;
                    UATLogging.SendSmartSearchLog(smartSearchLog);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this log uses the OnEnterSearch label and the full
                // ex.ToString() text.
                SSUtility.Log($"{Strings.OnEnterSearch}{Strings.DOLLAR}{ex.ToString()}", LogType.Exception);
            }
        }

        // Set other submodule view as null
        public void SetOtherModuleNull(IModule currentModule)
        {
            try
            {
                // With no displaying region, nothing is cleared.
                if (this.RegionList.Any(r => r.IsDisplaying))
                {
                    // Pairs every submodule of every displaying region and keeps those that are
                    // not the same reference as currentModule. Only the first such submodule is
                    // taken, so when several match, just one is cleared per call.
                    var submod = this.RegionList.Where(x => x.IsDisplaying).SelectMany(x => x.SubModules, (reg, mod) => new { Region = reg, Module = mod }).Where(r => r.Module != currentModule).Select(r=>r.Module).FirstOrDefault();
                    if(submod != null)
                    {
                        // Setting DisplayContent to null empties that submodule's view while
                        // currentModule keeps its own content.
                        submod.DisplayContent = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the region or submodule enumeration are logged here and not
                // rethrown.
                SSUtility.Log($"{nameof(SetOtherModuleNull)}{Strings.DOLLAR}{ex.Message}{Strings.DOLLAR}{ex.StackTrace}", LogType.Exception);
            }
        }
    }
}
