/*
 * Builds and sends single-leg orders for one leg of a two-leg strategy, and writes strategy
 * settings to the log. Each Create1L method looks up the pair's settings in
 * dicStgyID2LOrderDetails by strategy Key and the tracker's User_Ref_Id. It checks a retry counter
 * against NoOfTries and fills an Order1Leg for the remaining quantity of leg 1 or leg 2, keeping
 * the side for new orders and reversing it for square-offs. The order is then registered in the
 * shared maps, raised through FireNewLegChanged, given status 4 in dicHitCEEStatusNew and handed
 * to objProcess.fireSingleOrder. The three Log methods flatten a SingleOrder, PairOrder or
 * CustomPairParameters into one log line, and every method catches and logs its exceptions instead
 * of rethrowing.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Places the leg 2 entry order for the part of NewLeg2Qty not yet filled, reading
        /// instrument fields from the ...2 members of the pair settings. Any failing lookup throws
        /// into the catch below, so the method then returns without sending anything.
        /// </summary>
        private void Create1LOneNew(PairHitTracker e, int UserID, long Key) // Leg 2 new order
        {
            try
            {
                // Both lookups throw KeyNotFoundException if the strategy Key or e.User_Ref_Id is
                // absent; the catch logs it and no order is built.
                Order2Leg objOrder2LTagUser = dicStgyID2LOrderDetails[Key].dicOrder2LStgywise[e.User_Ref_Id];

                // A counter equal to NoOfTries still places an order; only once it is above
                // NoOfTries does the method do nothing, and it does so without logging.
                if (e.NewLeg2RetryCounter <= objOrder2LTagUser.NoOfTries) // pick 2L order settings from objOrder2LTagUser
                {
                    Order1Leg objOrder1LNewTwo = new Order1Leg();
                    objOrder1LNewTwo.UserOrderRef = User_Ref_Id;
                    objOrder1LNewTwo.ExchType = objOrder2LTagUser.Exchange2;
                    objOrder1LNewTwo.Segment = objOrder2LTagUser.Segment2;
                    objOrder1LNewTwo.ScripName = objOrder2LTagUser.Scrip2;
                    objOrder1LNewTwo.Token = objOrder2LTagUser.Token2;
                    objOrder1LNewTwo.Expiry = objOrder2LTagUser.Expiry2;
                    objOrder1LNewTwo.OptType = objOrder2LTagUser.OptType2;
                    objOrder1LNewTwo.StrikePrice = objOrder2LTagUser.StrikePrice2;
                    // Only a BuySell2 of exactly 1 gives a buy (1); every other value, including
                    // 0, becomes a sell (2).
                    objOrder1LNewTwo.BuySellIndicator = (objOrder2LTagUser.BuySell2 == 1 ? 1 : 2);
                    objOrder1LNewTwo.OrderType = 1;                             //order type defaulted to marke: HARD CODED
                    // Example: NewLeg2Qty 500 with 200 already executed sends 300. The difference
                    // is used as it is, so when the executed quantity equals the leg quantity the
                    // order quantity is 0.
                    objOrder1LNewTwo.OrderQty = e.NewLeg2Qty - e.NewLeg2ExecQty; // Order to be placed at Remaining Qty

                    // Only BSE and MCX orders get a price from market depth; every other exchange
                    // goes out with a limit rate of 0.
                    if ((objOrder1LNewTwo.ExchType == EXCHANGE_NAME.BSE) || (objOrder1LNewTwo.ExchType == EXCHANGE_NAME.MCX)) //limit price from market depth
                    {
                        if (objOrder1LNewTwo.BuySellIndicator == 1) //Buy
                        {
                            // The diff ratio is added in hundredths of the price: with Ask 100.50
                            // and a ratio of 5, (10050 + 5) / 100 gives 100.55, so the buy is
                            // priced above the best ask. dicTokenVsDepth must already hold the
                            // token, or the lookup throws before any map is touched.
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Ask * 100 + e.NewLeg2RetryOrderDiffRatio) / 100;
                        }
                        else if (objOrder1LNewTwo.BuySellIndicator == 2)//Sell
                        {
                            // Mirror of the buy case: with Bid 99.80 and a ratio of 5, (9980 - 5)
                            // / 100 gives 99.75, below the best bid. BuySellIndicator is always 1
                            // or 2 here, so one of the two branches always runs.
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Bid * 100 - e.NewLeg2RetryOrderDiffRatio) / 100;
                        }
                    }
                    else
                    {
                        objOrder1LNewTwo.OrderLimitRate = 0.00F; // default                             
                    }

                    // Marks the order as a plain placement request with no cover order and no
                    // additional limit rate.
                    objOrder1LNewTwo.IsCoverOrder = false;
                    objOrder1LNewTwo.AddtionalLimitRate = 0;
                    objOrder1LNewTwo.EnterExitFlag = BandOrdPlaceReq.ORDER_PLACE_REQUEST;
                    objOrder1LNewTwo.DisClosedperc = 24;

                    // Sets the user-to-strategy entry only the first time this user is seen, so an
                    // existing mapping to another Key is kept.
                    if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2LTagUser.UserID))
                    {
                        dicUserIDvs2LStgyId[objOrder2LTagUser.UserID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <Sheru userID,new StrategyId>  
                    }
                    // dicUserIdvsCEnExId keeps the first UserID stored for an order ID, whereas
                    // the two lines below overwrite their entries on every call.
                    if (!dicUserIdvsCEnExId.ContainsKey(objOrder1LNewTwo.EnterExitOrderID)) // if does not key contain 1L order ID
                    {
                        dicUserIdvsCEnExId[objOrder1LNewTwo.EnterExitOrderID] = UserID; //Mapping 1Leg Order ID to sheru ID
                    }
                    dicSheruID1LvsUserID2LHit[objOrder1LNewTwo.EnterExitOrderID] = objOrder2LTagUser.UserID;
                    // The same dictionary that is keyed by user ID above is keyed by the order ID
                    // here, so both kinds of key share one key space.
                    dicUserIDvs2LStgyId[objOrder1LNewTwo.EnterExitOrderID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <New user orderID,StrategyId>
                    // Adds the order under its ID in the strategy's single-leg collection and
                    // creates the OrderMaster1L for Key on first use; an order with an ID already
                    // stored replaces the earlier one.
                    if (dicStgyID1LOrderDetails.ContainsKey(Key)) //Check dicOrdStgyWise_1L-DicStgyId_StgyObj = Key
                    {
                        dicStgyID1LOrderDetails[Key].dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo; //Map 1L Position to touple dicOrder1LStgywise <New user orderID ,1LStgy order obj>
                    }
                    else
                    {
                        OrderMaster1L oOrder1LAll = new OrderMaster1L();
                        oOrder1LAll.dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                        dicStgyID1LOrderDetails[Key] = oOrder1LAll;
                    }

                    // Key is concatenated into the format text before string.Format runs, so only
                    // {0} to {2} act as placeholders.
                    BLogger.LogMessageToFile(logger, string.Format("StrategyId:" + Key + "-->Leg2 Qty:{0}" + " Exec Qty:{1} OrderQty:{2}", e.NewLeg2Qty, e.NewLeg2ExecQty, objOrder1LNewTwo.OrderQty));

                    // The maps above are filled before FireNewLegChanged and fireSingleOrder, so
                    // the order ID already resolves to Key and to the user when the order is
                    // raised and sent. If the dic2LegCustomEntr lookup on the next line throws,
                    // the order stays registered and raised, but fireSingleOrder is never called.
                    FireNewLegChanged(objOrder1LNewTwo, Key);
                    // The custom entry's C_ID is found through Key and UserID, and its status in
                    // dicHitCEEStatusNew is set to 4.
                    dicHitCEEStatusNew[dic2LegCustomEntr[Key].objCustomPairs[UserID].C_ID] = 4;
                    objProcess.fireSingleOrder(objOrder1LNewTwo);
                }
            }
            catch (Exception ex)
            {
                // The catch covers every step, so a failure part way through leaves in place
                // whatever maps were already updated.
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Places the leg 2 square-off for the unfilled part of SqOffLeg2Qty. It follows the same
        /// steps as Create1LOneNew, with the side reversed and the retry check on
        /// SqOffLeg2RetryCounter.
        /// </summary>
        private void Create1LOneSqow(PairHitTracker e, int UserID, long Key) // Leg 2 square-off order
        {
            try
            {
                Order2Leg objOrder2LTagUser = dicStgyID2LOrderDetails[Key].dicOrder2LStgywise[e.User_Ref_Id];

                if (e.SqOffLeg2RetryCounter <= objOrder2LTagUser.NoOfTries) // pick 2L order settings from objOrder2LTagUser
                {
                    Order1Leg objOrder1LNewTwo = new Order1Leg();
                    objOrder1LNewTwo.UserOrderRef = User_Ref_Id;
                    objOrder1LNewTwo.ExchType = objOrder2LTagUser.Exchange2;
                    objOrder1LNewTwo.Segment = objOrder2LTagUser.Segment2;
                    objOrder1LNewTwo.ScripName = objOrder2LTagUser.Scrip2;
                    objOrder1LNewTwo.Token = objOrder2LTagUser.Token2;
                    objOrder1LNewTwo.Expiry = objOrder2LTagUser.Expiry2;
                    objOrder1LNewTwo.OptType = objOrder2LTagUser.OptType2;
                    objOrder1LNewTwo.StrikePrice = objOrder2LTagUser.StrikePrice2;
                    // Reverses the leg's entry side: a BuySell2 of 1 squares off with a sell (2),
                    // and any other value with a buy (1).
                    objOrder1LNewTwo.BuySellIndicator = (objOrder2LTagUser.BuySell2 == 1 ? 2 : 1);
                    objOrder1LNewTwo.OrderType = 1;                             //order type defaulted to marke: HARD CODED
                    // Example: SqOffLeg2Qty 400 with 150 executed sends 250.
                    objOrder1LNewTwo.OrderQty = e.SqOffLeg2Qty - e.SqOffLeg2ExecQty; //  Order to be placed at Remaining Qty

                    if ((objOrder1LNewTwo.ExchType == EXCHANGE_NAME.BSE) || (objOrder1LNewTwo.ExchType == EXCHANGE_NAME.MCX)) //limit price from market depth
                    {
                        // Here a buy is priced from Bid and a sell from Ask, the reverse of the
                        // entry methods. The offset from NewLeg2RetryOrderDiffRatio is still added
                        // for buys and subtracted for sells, so Bid 99.80 with a ratio of 5 gives
                        // 99.85.
                        if (objOrder1LNewTwo.BuySellIndicator == 1) //Buy
                        {
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Bid * 100 + e.NewLeg2RetryOrderDiffRatio) / 100;
                        }
                        else if (objOrder1LNewTwo.BuySellIndicator == 2)//Sell
                        {
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Ask * 100 - e.NewLeg2RetryOrderDiffRatio) / 100;
                        }
                    }
                    else
                    {
                        objOrder1LNewTwo.OrderLimitRate = 0.00F; // default                             
                    }
                    objOrder1LNewTwo.IsCoverOrder = false;
                    objOrder1LNewTwo.AddtionalLimitRate = 0;
                    objOrder1LNewTwo.EnterExitFlag = BandOrdPlaceReq.ORDER_PLACE_REQUEST;
                    objOrder1LNewTwo.DisClosedperc = 28;

                    // Registration matches Create1LOneNew: a first-seen user mapping and a
                    // first-seen order-to-user mapping, then order-to-user and order-to-strategy
                    // entries that are overwritten on each call.
                    if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2LTagUser.UserID))
                    {
                        dicUserIDvs2LStgyId[objOrder2LTagUser.UserID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <Sheru userID,new StrategyId>  
                    }
                    if (!dicUserIdvsCEnExId.ContainsKey(objOrder1LNewTwo.EnterExitOrderID)) // if does not key contain 1L order ID
                    {
                        dicUserIdvsCEnExId[objOrder1LNewTwo.EnterExitOrderID] = UserID; //Mapping 1Leg Order ID to sheru ID
                    }
                    dicSheruID1LvsUserID2LHit[objOrder1LNewTwo.EnterExitOrderID] = objOrder2LTagUser.UserID;
                    dicUserIDvs2LStgyId[objOrder1LNewTwo.EnterExitOrderID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <New user orderID,StrategyId>
                    if (dicStgyID1LOrderDetails.ContainsKey(Key)) //Check dicOrdStgyWise_1L-DicStgyId_StgyObj = Key
                    {
                        dicStgyID1LOrderDetails[Key].dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo; //Map 1L Position to touple dicOrder1LStgywise <New user orderID ,1LStgy order obj>
                    }
                    else
                    {
                        OrderMaster1L oOrder1LAll = new OrderMaster1L();
                            oOrder1LAll.dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                        dicStgyID1LOrderDetails[Key] = oOrder1LAll;
                    }

                    // Logs the square-off totals under the same "Leg2 Qty" text as the entry
                    // method, so entry and square-off lines differ only in their numbers.
                    BLogger.LogMessageToFile(logger, string.Format("StrategyId:" + Key + "-->Leg2 Qty:{0}" + " Exec Qty:{1} OrderQty:{2}", e.SqOffLeg2Qty, e.SqOffLeg2ExecQty, objOrder1LNewTwo.OrderQty));

                    // As in the entry method, a throw on the next line leaves the order registered
                    // and raised but unsent.
                    FireNewLegChanged(objOrder1LNewTwo, Key);
                    dicHitCEEStatusNew[dic2LegCustomEntr[Key].objCustomPairs[UserID].C_ID] = 4;
                    objProcess.fireSingleOrder(objOrder1LNewTwo);
                }
            }
            catch (Exception ex)
            {
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Places the leg 1 entry order for the unfilled part of NewLeg1Qty, taking instrument
        /// fields from the ...1 members and the price offset from NewLeg1RetryOrderDiffRatio;
        /// otherwise the steps match Create1LOneNew.
        /// </summary>
        private void Create1LTwoNew(PairHitTracker e, int UserID, long Key) // Leg 1 new order
        {
            try
            {
                Order2Leg objOrder2LTagUser = dicStgyID2LOrderDetails[Key].dicOrder2LStgywise[e.User_Ref_Id];

                // Leg 1 entries retry while the counter is at or below NoOfTries, so an equal
                // counter still sends.
                if (e.NewLeg1RetryCounter <= objOrder2LTagUser.NoOfTries) // pick 2L order settings from objOrder2LTagUser
                {
                    Order1Leg objOrder1LNewTwo = new Order1Leg();
                    objOrder1LNewTwo.UserOrderRef = User_Ref_Id;
                    objOrder1LNewTwo.ExchType = objOrder2LTagUser.Exchange1;
                    objOrder1LNewTwo.Segment = objOrder2LTagUser.Segment1;
                    objOrder1LNewTwo.ScripName = objOrder2LTagUser.Scrip1;
                    objOrder1LNewTwo.Token = objOrder2LTagUser.Token1;
                    objOrder1LNewTwo.Expiry = objOrder2LTagUser.Expiry1;
                    objOrder1LNewTwo.OptType = objOrder2LTagUser.OptType1;
                    objOrder1LNewTwo.StrikePrice = objOrder2LTagUser.StrikePrice1;
                    // A BuySell1 of 1 gives a buy, and any other value gives a sell.
                    objOrder1LNewTwo.BuySellIndicator = (objOrder2LTagUser.BuySell1 == 1 ? 1 : 2);
                    objOrder1LNewTwo.OrderType = 1;//order type defaulted to marke: HARD CODED
                    objOrder1LNewTwo.OrderQty = e.NewLeg1Qty - e.NewLeg1ExecQty;

                    if ((objOrder1LNewTwo.ExchType == EXCHANGE_NAME.BSE) || (objOrder1LNewTwo.ExchType == EXCHANGE_NAME.MCX)) //limit price from market depth
                    {
                        if (objOrder1LNewTwo.BuySellIndicator == 1) //Buy
                        {
                            // Example: Ask 250.00 with a ratio of 10 gives (25000 + 10) / 100 =
                            // 250.10.
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Ask * 100 + e.NewLeg1RetryOrderDiffRatio) / 100;
                        }
                        else if (objOrder1LNewTwo.BuySellIndicator == 2)//Sell
                        {
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Bid * 100 - e.NewLeg1RetryOrderDiffRatio) / 100;
                        }
                    }
                    else
                    {
                        objOrder1LNewTwo.OrderLimitRate = 0.00F; // default                             
                    }

                    objOrder1LNewTwo.IsCoverOrder = false;
                    objOrder1LNewTwo.AddtionalLimitRate = 0;
                    objOrder1LNewTwo.EnterExitFlag = BandOrdPlaceReq.ORDER_PLACE_REQUEST;
                    objOrder1LNewTwo.DisClosedperc = 29;

                    if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2LTagUser.UserID))
                    {
                        dicUserIDvs2LStgyId[objOrder2LTagUser.UserID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <Sheru userID,new StrategyId>
                    }

                    // Keeps the first UserID stored for this order ID.
                    if (!dicUserIdvsCEnExId.ContainsKey(objOrder1LNewTwo.EnterExitOrderID))
                    {
                        dicUserIdvsCEnExId[objOrder1LNewTwo.EnterExitOrderID] = UserID;
                    }

                    dicSheruID1LvsUserID2LHit[objOrder1LNewTwo.EnterExitOrderID] = objOrder2LTagUser.UserID;
                    dicUserIDvs2LStgyId[objOrder1LNewTwo.EnterExitOrderID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <New user orderID,StrategyId>

                    // Creates the strategy's OrderMaster1L on first use; otherwise it adds the
                    // order under its ID or replaces the one already stored.
                    if (dicStgyID1LOrderDetails.ContainsKey(Key))
                    {
                        dicStgyID1LOrderDetails[Key].dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                    }
                    else
                    {
                        OrderMaster1L oOrder1LAll = new OrderMaster1L();
                            oOrder1LAll.dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                        dicStgyID1LOrderDetails[Key] = oOrder1LAll;
                    }

                    BLogger.LogMessageToFile(logger, string.Format("StrategyId:" + Key + "-->Leg1 Qty:{0}" + " Exec Qty:{1} OrderQty:{2}", e.NewLeg1Qty, e.NewLeg1ExecQty, objOrder1LNewTwo.OrderQty));
                    // The maps are filled before the order is raised and sent, but the C_ID lookup
                    // below can still throw after FireNewLegChanged and before fireSingleOrder.
                    FireNewLegChanged(objOrder1LNewTwo, Key);
                    dicHitCEEStatusNew[dic2LegCustomEntr[Key].objCustomPairs[UserID].C_ID] = 4;
                    objProcess.fireSingleOrder(objOrder1LNewTwo);
                }
            }
            catch (Exception ex)
            {
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Places the leg 1 square-off for the unfilled part of SqOffLeg1Qty, reversing the side
        /// given by BuySell1 and taking its price offset from NewLeg1RetryOrderDiffRatio.
        /// </summary>
        private void Create1LTwoSqow(PairHitTracker e, int UserID, long Key) // Leg 1 square-off order
        {
            try
            {
                Order2Leg objOrder2LTagUser = dicStgyID2LOrderDetails[Key].dicOrder2LStgywise[e.User_Ref_Id];
              
                if (e.SqOffLeg2RetryCounter <= objOrder2LTagUser.NoOfTries) // pick 2L order settings from objOrder2LTagUser
                {
                    Order1Leg objOrder1LNewTwo = new Order1Leg();
                    objOrder1LNewTwo.UserOrderRef = User_Ref_Id;
                    objOrder1LNewTwo.ExchType = objOrder2LTagUser.Exchange1;
                    objOrder1LNewTwo.Segment = objOrder2LTagUser.Segment1;
                    objOrder1LNewTwo.ScripName = objOrder2LTagUser.Scrip1;
                    objOrder1LNewTwo.Token = objOrder2LTagUser.Token1;
                    objOrder1LNewTwo.Expiry = objOrder2LTagUser.Expiry1;
                    objOrder1LNewTwo.OptType = objOrder2LTagUser.OptType1;
                    objOrder1LNewTwo.StrikePrice = objOrder2LTagUser.StrikePrice1;
                    // A BuySell1 of 1 squares off with a sell (2), and any other value with a buy
                    // (1).
                    objOrder1LNewTwo.BuySellIndicator = (objOrder2LTagUser.BuySell1 == 1 ? 2 : 1);
                    objOrder1LNewTwo.OrderType = 1;//order type defaulted to marke: HARD CODED
                    // Example: SqOffLeg1Qty 600 with 600 executed gives 0, and an order is still
                    // built and sent with that quantity.
                    objOrder1LNewTwo.OrderQty = e.SqOffLeg1Qty - e.SqOffLeg1ExecQty;

                    if ((objOrder1LNewTwo.ExchType == EXCHANGE_NAME.BSE) || (objOrder1LNewTwo.ExchType == EXCHANGE_NAME.MCX)) //limit price from market depth
                    {
                        if (objOrder1LNewTwo.BuySellIndicator == 1) //Buy
                        {
                            // As in Create1LOneSqow, a buy is priced from Bid plus the offset and
                            // a sell from Ask minus it: Ask 101.20 with a ratio of 4 gives (10120
                            // - 4) / 100 = 101.16.
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Bid * 100 + e.NewLeg1RetryOrderDiffRatio) / 100;
                        }
                        else if (objOrder1LNewTwo.BuySellIndicator == 2)//Sell
                        {
                            objOrder1LNewTwo.OrderLimitRate = (float)(dicTokenVsDepth[objOrder1LNewTwo.Token].Ask* 100 - e.NewLeg1RetryOrderDiffRatio) / 100;
                        }
                    }
                    else
                    {
                        objOrder1LNewTwo.OrderLimitRate = 0.00F; // default                             
                    }

                    objOrder1LNewTwo.IsCoverOrder = false;
                    objOrder1LNewTwo.AddtionalLimitRate = 0;
                    objOrder1LNewTwo.EnterExitFlag = BandOrdPlaceReq.ORDER_PLACE_REQUEST;
                    objOrder1LNewTwo.DisClosedperc = 30;

                    // Same registration as the other three methods, and all order-ID mappings are
                    // set before the order leaves.
                    if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2LTagUser.UserID))
                    {
                        dicUserIDvs2LStgyId[objOrder2LTagUser.UserID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <Sheru userID,new StrategyId>
                    }

                    if (!dicUserIdvsCEnExId.ContainsKey(objOrder1LNewTwo.EnterExitOrderID))
                    {
                        dicUserIdvsCEnExId[objOrder1LNewTwo.EnterExitOrderID] = UserID;
                    }

                    dicSheruID1LvsUserID2LHit[objOrder1LNewTwo.EnterExitOrderID] = objOrder2LTagUser.UserID;
                    dicUserIDvs2LStgyId[objOrder1LNewTwo.EnterExitOrderID] = Key; //Map 2 Leg Position to touple dicUserIDvs2LStgyId <New user orderID,StrategyId>

                    if (dicStgyID1LOrderDetails.ContainsKey(Key))
                    {
                        dicStgyID1LOrderDetails[Key].dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                    }
                    else
                    {
                        OrderMaster1L oOrder1LAll = new OrderMaster1L();
                            oOrder1LAll.dicOrder1LStgywise[objOrder1LNewTwo.EnterExitOrderID] = objOrder1LNewTwo;
                        dicStgyID1LOrderDetails[Key] = oOrder1LAll;
                    }

                    // The log line pairs the square-off totals with the quantity sent, e.g. Leg1
                    // Qty:600 Exec Qty:200 OrderQty:400.
                    BLogger.LogMessageToFile(logger, string.Format("StrategyId:" + Key + "-->Leg1 Qty:{0}" + " Exec Qty:{1} OrderQty:{2}", e.SqOffLeg1Qty, e.SqOffLeg1ExecQty, objOrder1LNewTwo.OrderQty));
                    FireNewLegChanged(objOrder1LNewTwo, Key);
                    // A failing C_ID lookup here leaves the order raised and registered but not
                    // sent.
                    dicHitCEEStatusNew[dic2LegCustomEntr[Key].objCustomPairs[UserID].C_ID] = 4;
                    objProcess.fireSingleOrder(objOrder1LNewTwo);
                }
            }
            catch (Exception ex)
            {
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Writes every SingleOrder setting and state field to the log as one line. The values are
        /// joined with + into a single string before the one Append, each label follows the
        /// previous value with no separator, and the line ends with ";". Null string members
        /// concatenate as empty text, and a null objStgy throws a NullReferenceException that the
        /// catch logs.
        /// </summary>
        public void Log1LStgy(SingleOrder objStgy)
        {
            try
            {
                StringBuilder outtmp = new StringBuilder();
                outtmp.Append("Strategy:" + objStgy.StgyId + "Strategy name:"+ objStgy.StgyName+
                    "Ex:" + objStgy.Exchange + "Seg:" + objStgy.Segment + "Scrip Name:" + objStgy.Scrip +
                    "Token:" + objStgy.Token + 
                    "Expiry:" + objStgy.Expiry + "Opt Type:" + objStgy.OptType + "Strike Price:" + objStgy.StrikePrice +
                    "Lot Size:" + objStgy.LotSize + "Buy Sell Indicator:" + objStgy.BuySellIndicator+
                     "Fut Token:" + objStgy.FutToken + "Depth:" + objStgy.Depth +
                    "Wt Avg:" + objStgy.isWtAvg + "By Volume:" + objStgy.isByVolume + "Max Volume:" + objStgy.MaxVolume +
                    "Max Lots:" + objStgy.MaxLots+"Max Qty:"+objStgy.MaxQty+
                    "New Ord:"+objStgy.isNewOrderAllowed +"Sqoff:"+objStgy.isSqOffAllowed+
                    "Max Ord Qty:"+objStgy.MaxOrderQty+"Min Ord Qty:"+objStgy.MinOrderQty+
                    "Ord Type:"+objStgy.OrderType+"Ord Pref:"+objStgy.OrderPref+
                    "Hdg:"+objStgy.isHedgeAllowed+"Ord Hdg Type:"+objStgy.OrdHedgeType+"Hdg % Fill:"+objStgy.HedgeFillPercent+
                    "Hdg Ex:"+objStgy.HedgeExch+"Hdg Seg:"+objStgy.HedgeSegment+"Hdg Scrip:"+objStgy.HedgeScrip+ 
                    "Hdg Token:"+objStgy.HedgeToken+"Hdg Strike:"+objStgy.HedgeStrikePrice+"Hdg Fut T:"+objStgy.HedgeFutToken+
                    "Hdg Expiry:"+objStgy.HedgeExpiry+"Hdg OptT:"+objStgy.HedgeOptType+ "Hdg LS:" + objStgy.HedgeLotSize +
                    "Hdg B/S:"+objStgy.HedgeBuySell+"Sqoff By PL:"+objStgy.isSqOffByPL+
                    "New Ord Diff:" + objStgy.NewOrder_Price_IV_Delta+"Sqoff Ord Diff:"+objStgy.SqOfOrder_Price_IV_Delta+"Stoploss Ord Diff:"+objStgy.StopLoss_Price_IV_Delta+
                    "Profit:"+objStgy.Profit+"Stoploss:"+objStgy.StopLoss+"Strategy is active:" +objStgy.isActive+
                    "Existing Qty:"+objStgy.ExistingQty+"Existing Hdg Qty:"+objStgy.ExistingHedgeQty+
                    "Avg Exec Price:"+objStgy.AvgExecPrice+"Exec Hdg Price:"+objStgy.ExecHedgePrice+"Final PL:"+objStgy.FinalPL+
                    "Stgy Status:"+objStgy.StgyStatus+"Max Hit:"+objStgy.flagMaxHit+ "Hedge:" + objStgy.flagHedge + ";");
                // The StringBuilder itself is passed to the logger, not the result of its
                // ToString().
                BLogger.LogMessageToFile(logger, outtmp);
            }
            catch (Exception ex)
            { 
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex); 
            }
        }

        /// <summary>
        /// Logs a PairOrder's leg 1 and leg 2 instrument fields, followed by its order and status
        /// settings. The line is built the same way as in Log1LStgy and ends with ";".
        /// </summary>
        public void Log2LStgy(PairOrder objStgy)
        {
            try
            {
                StringBuilder outtmp = new StringBuilder();
                // Labels run straight into the next value with no delimiter, and some labels, such
                // as Scrip1 and Token2, have no colon.
                outtmp.Append("StrategyId:" + objStgy.StgyId + "StgyId:" + objStgy.StgyId + "Strategy name:" + objStgy.StgyName +
                    "Ex1:" + objStgy.Exchange1 + "Seg1:" + objStgy.Segment1 + "Scrip1" + objStgy.Scrip1 + "Token1:" + objStgy.Token1 + "Expiry1:" + objStgy.Expiry1 +
                    "OptType1:" + objStgy.OptType1 + "Strike1:" + objStgy.StrikePrice1 + "LS1:" + objStgy.LotSize1 + "B/S1:" + objStgy.BuySell1+
                    "Ex2:" + objStgy.Exchange2 + "Seg2:" + objStgy.Segment2 + "Scrip2" + objStgy.Scrip2 + "Token2" + objStgy.Token2 + "Expiry2" + objStgy.Expiry2 + 
                    "OptType2" + objStgy.OptType2 + "Strike2" + objStgy.StrikePrice2 + "LS1" + objStgy.LotSize2 + "B/S2" + objStgy.BuySell2 + 
                    "Fut Token:" + objStgy.FutToken+"Token:"+objStgy.Token+ "Min Ord Qty:" + objStgy.MinOrderQty + "Custom EE Allowed:" + objStgy.isCustomEE + 
                    "No Of EE:" + objStgy.NoOfEnts + "Ord Type:" + objStgy.OrderType+ "Stoploss Order:" + objStgy.isStoplossOrder + 
                    "Sqdf Allowed:" + objStgy.isSqdAllowed + "IsQnty:" + objStgy.isQtyRatio + "Ratio1:" + objStgy.Ratio1 + "Ratio2:" + objStgy.Ratio2 + 
                    "isLeg1First:" + objStgy.isLeg1First + "Ord Pref:" + objStgy.OrderPref + "SqOff_1L_Allowed:" + objStgy.SqOff_1L_Allowed + 
                    "MinPL1Leg:" + objStgy.MinPL1Leg+"Stgy Status:" + objStgy.StgyStatus + "Strategy is active:" + objStgy.isActive + ";");
                BLogger.LogMessageToFile(logger, outtmp);
            }
            catch (Exception ex)
            { 
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex); 
            }
        }

        /// <summary>
        /// Logs a CustomPairParameters entry as one line ending with ";". It covers the C_ID, depth
        /// and retry settings, diff ratios, profit and stop-loss, and the existing, blocked and
        /// hedge quantities with their average prices.
        /// </summary>
        public void Log2LCustEE(CustomPairParameters objStgy)
        {
            try
            {
                StringBuilder outtmp = new StringBuilder();
                outtmp.Append("StrategyId:" + objStgy.StgyId + "StrategyId" + objStgy.StgyId + "CEE ID:" + objStgy.C_ID +
                    "Token:" + objStgy.Token + "Max Qty:" + objStgy.MaxQty + "Depth1:" + objStgy.Depth1 + "Depth2:" + objStgy.Depth2 + "Wt Avg:" + objStgy.isWtAvg+
                    "NOOfTries:" + objStgy.NoOfTries + "Leg1FillPct:" + objStgy.Leg1FillPct + "New Ord:" + objStgy.isNewOrderAllowed +
                    "OrderRange" + objStgy.OrderRange + "Sqoff:" + objStgy.isSqOffAllowed + "New Order Diff:" + objStgy.NewOrder_Diff_Ratio + 
                    "Retry Order Diff:" + objStgy.RetryOrder_Diff_Ratio+ "SqOff Order Diff:" + objStgy.SqOffOrder_Diff_Ratio + "Retry SqOff Order Diff:" + objStgy.RetrySqOfOrder_Diff_Ratio+
                    "Stoploss Diff:" + objStgy.StopLoss_Diff_Ratio + "Profit:" + objStgy.Profit + "Stoploss:" + objStgy.StopLoss + "ExistingQty1:" + objStgy.ExistingQty1 + 
                    "ExistingQty2:" + objStgy.ExistingQty2 + "BlockedQtyNew1:" + objStgy.BlockedQtyNew1+ "BlockedQtyNew2:" + objStgy.BlockedQtyNew2+
                    "BlockedQtySqOf1:" + objStgy.BlockedQtySqOf1 + "BlockedQtySqOf2:" + objStgy.BlockedQtySqOf2 + "HedgeQty:" + objStgy.HedgeQty +
                    "AvgExecPrice1:" + objStgy.AvgExecPrice1 + "AvgExecPrice2:" + objStgy.AvgExecPrice2 + "AvgHedgePrice:" + objStgy.AvgHedgePrice +"Final PL:"+objStgy.FinalPL + ";");
                // Any exception while reading a property or logging is caught and logged under
                // this method's name, so callers never see it.
                BLogger.LogMessageToFile(logger, outtmp);
            }
            catch (Exception ex)
            { 
                BLogger.LogMessageToFile(logger, MethodBase.GetCurrentMethod().Name, ex); 
            }

        }
    }
}
