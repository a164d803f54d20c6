/*
 * Routes market data for paired (two-leg) strategies through a two-stage pipeline and runs each
 * strategy whose two legs both have a book. FeedEnqueue turns a tick for a watched token into a
 * depth record and puts it on QueueFeedT2. The thread running ProcessDepth stores that record as
 * the token's latest depth and passes the token on through QueueFeedT1. The thread running
 * ProcessTick2Leg takes the token and checks every strategy listed for it, choosing the routine by
 * order type. Both worker loops lock on dicTokenVsStgys2Leg around the depth map, and the
 * constructor wires order responses, starts the workers and starts a ten-second timer that can log
 * the token queue's length.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Timers;

    public partial class StgyProcess
    {

        /// <summary>
        /// Raised through RaiseTickReq with the items and a flag for subscribe or unsubscribe; when
        /// no handler is attached, the request is dropped.
        /// </summary>
        public event OnTickRequest OnTickReq;

        public void RaiseTickReq(List<MarketWatchItem> e, bool isSubscrib)
        {
            if (OnTickReq != null)
                OnTickReq(e, isSubscrib);
        }

        /// <summary>
        /// Raised through RaiseDepthReq in the same way as tick requests; when no handler is
        /// attached, nothing happens.
        /// </summary>
        public event OnMktDepRequest OnMarketDepthReq;

        public void RaiseDepthReq(MarketDepthRequest mdr, bool subscribe)
        {
            if (OnMarketDepthReq != null)
                OnMarketDepthReq(mdr, subscribe);
        }


        /// <summary>
        /// Order engine created by the constructor, which routes its one-leg and two-leg responses,
        /// info and exceptions to this class's handlers.
        /// </summary>
        public ProcessOrder objProcess;

        // The three ids are the settings of their names (0 when unset), as enableHitTimingWindow is read below.
        public int User_Ref_Id = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["userReferenceID"]);

        public int UStgy_Id = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["dummySrtgy_id"]);

        public int UCustEE_Id = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["dummyCustEEId"]);

        /// <summary>
        /// Each getter returns the id read from config; converting an int leaves the value
        /// unchanged.
        /// </summary>
        public int GetStgy_Id()
        {
            return Convert.ToInt32(this.UStgy_Id);
        }

        public int GetUserRef_Id()
        {
            return Convert.ToInt32(this.User_Ref_Id);
        }

        public int GetCustEEId()
        {
            return Convert.ToInt32(this.UCustEE_Id);
        }

        /// <summary>
        /// Worker thread references; StartThreads replaces them and KillThread sets them to null.
        /// </summary>
        Thread BackGroundThread = null;
        Thread tickThread = null;
        Thread depthThread = null;
        System.Timers.Timer tmrPerfCheck = null;

        private StgyProcess()
        {
            objProcess = new ProcessOrder();
            // The handlers are attached before StartThreads, so the engine's responses already
            // have a receiver once the workers are running.
            objProcess.Order1LResponse += new ProcessOrder.Order1LegRespHandler(Handle_Order1LgResp);
            objProcess.Order2LResponse += new ProcessOrder.Order2LegRespHandler(Handle_Order2LgResp);
            objProcess.Oninfo += new ProcessOrder.OnInfoHandler(Handle_OnInfo);
            objProcess.OnException += new ProcessOrder.OnExceptionHandler(Handle_OnException);

            StartThreads();

            // Fires every 10,000 ms on a pool thread; setting Enabled to true starts it.
            tmrPerfCheck = new System.Timers.Timer(10000);
            tmrPerfCheck.Elapsed += new ElapsedEventHandler(tmrPerfCheck_Elapsed);
            tmrPerfCheck.Enabled = true;
        }

        void tmrPerfCheck_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Logs only when the setting is exactly "1"; a missing setting converts to null and
            // never matches.
            if (Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["enableHitTimingWindow"]) == "1")
            {
                StrategyMasterLogger.StrategyMasterLogInfo("QueueFeedT22222222 T2: " + QueueFeedT1.Count);
            }
        }

        private void StartThreads()
        {
            try
            {
                // Stopping first means a repeated call does not leave the earlier threads running
                // beside the new ones.
                StopThreads();

                CreateThread(ref depthThread, "strategyProcessDepth");
                CreateThread(ref tickThread, "strategyProcessTick1Leg");
                CreateThread(ref BackGroundThread, "strategyProcessTick2Leg");
            }
        catch (Exception e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
        }

        private void StopThreads()
        {
            try
            {
                KillThread(ref depthThread);
                KillThread(ref tickThread);
                KillThread(ref BackGroundThread);
            }
            catch (Exception e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
        }

        private void CreateThread(ref Thread thrd, string thrName)
        {
            try
            {
                // Only the two-leg and depth names have a body; for any other name no thread is
                // made and thrd keeps its value, which is null after StopThreads.
                switch (thrName)
                {
                    case "strategyProcessTick2Leg":
                        thrd = new Thread(new ThreadStart(ProcessTick2Leg));
                        break;

                    case "strategyProcessDepth":
                        thrd = new Thread(new ThreadStart(ProcessDepth));
                        break;
                }

                if (thrd != null)
                {
                    thrd.Name = thrName;
                    // Background threads do not keep the process alive when the foreground threads
                    // end.
                    thrd.IsBackground = true;
                    thrd.Start();
                }
            }
            catch (ThreadStateException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (InvalidOperationException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (System.Security.SecurityException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (OutOfMemoryException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (ThreadAbortException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (Exception e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
        }

        /// <summary>
        /// A null reference is skipped, so stopping twice is harmless.
        /// </summary>
        private void KillThread(ref Thread thrd)
        {
            if (thrd == null)
                return;

            try
            {
                // Abort stops the thread by raising ThreadAbortException inside it; any error here
                // is logged, and finally clears the reference either way so that CreateThread
                // starts from null.
                thrd.Abort();
            }
            catch (System.Security.SecurityException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (ThreadStateException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (ThreadAbortException e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            catch (Exception e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
            finally
            {
                thrd = null;
            }
        }

        public void FeedEnqueue(Tick oTick)
        {
            try
            {
                // A null tick is ignored, and a tick whose token has no two-leg strategy is never
                // queued.
                if (oTick != null)
                {
                    // Counts ticks for these two fixed tokens in countFeed; this count does not
                    // affect processing.
                    if (Convert.ToInt32(oTick.Token) == 39941 || Convert.ToInt32(oTick.Token) == 39829)
                    {
                        countFeed++;
                    }
                    // A tick of a paired strategy's leg is queued as the leg's book for ProcessDepth.
                    if (dicTokenVsStgys2Leg.ContainsKey(Convert.ToInt32(oTick.Token)))
                    {
                        BBT_DepthEnqueue(DepthOfTick(oTick));
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a token that does not convert to an int, is logged and the
                // tick is dropped.
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
        }

        /// <summary>
        /// Public, so a ready depth record can be queued without going through FeedEnqueue;
        /// countDepth counts the same two tokens as countFeed.
        /// </summary>
        public void BBT_DepthEnqueue(DepthVO oTick)
        {
            try
            {
                if (oTick != null)
                {
                    QueueFeedT2.Enqueue(oTick);
                    if (Convert.ToInt32(oTick.Token) == 39941 || Convert.ToInt32(oTick.Token) == 39829)
                    {
                        countDepth++;
                    }
                }
            }
            catch (Exception e)
            {
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
            }
        }

        /// <summary>
        /// First pipeline stage, looping forever on the depth thread.
        /// </summary>
        public void ProcessDepth()
        {
            DepthVO oDepth = null;

            while (true)
            {
                try
                {
                    oDepth = QueueFeedT2.Dequeue();
                    // The token is converted once and used both as the map key and as the message
                    // for the next stage.
                    int nToken = Convert.ToInt32(oDepth.Token);
                    // Keeps only the latest depth per token; a later update for the same token
                    // overwrites the earlier one, and a first update adds the entry.
                    // Written under the same lock that ProcessTick2Leg holds while it reads depth.
                    lock (dicTokenVsStgys2Leg)
                    {
                        if (dicTokenVsDepth.ContainsKey(nToken))
                        {
                            dicTokenVsDepth[nToken] = oDepth;
                        }
                        else
                            dicTokenVsDepth.Add(nToken, oDepth);
                    }
                    // The token is queued only after the lock is released, so the map already
                    // holds this depth when ProcessTick2Leg sees the token. If three updates for
                    // one token arrive before the next stage catches up, all three queue entries
                    // read the newest depth.
                    QueueFeedT1.Enqueue(nToken);
                }
                catch (Exception e)
                {
                    // An exception ends only this iteration; the loop goes on with the next
                    // record.
                    StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
                }
            }

        }

        /// <summary>
        /// Second stage, looping forever on the two-leg thread. For each token it walks every
        /// strategy id listed under that token, holding the lock for the whole pass so that
        /// ProcessDepth cannot write depth while the routines read it.
        /// </summary>
        public void ProcessTick2Leg()
        {
            while (true)
            {
                try
                {
                    int nTickToken = QueueFeedT1.Dequeue();
                    lock (dicTokenVsStgys2Leg)
                    {
                        if (dicTokenVsStgys2Leg.ContainsKey(nTickToken))
                        {
                            foreach (long nTmpStgyId in dicTokenVsStgys2Leg[nTickToken])
                            {
                                if (dic2LegStgys.ContainsKey(nTmpStgyId))
                                {
                                    // A strategy runs only when it is active, its status is 0 and
                                    // both legs have a stored depth. For example, a strategy on
                                    // tokens A and B does nothing on an update for A until some
                                    // depth for B has arrived.
                                    if (dic2LegStgys[nTmpStgyId].isActive && dic2LegStgys[nTmpStgyId].StgyStatus == 0
                                        && dicTokenVsDepth.ContainsKey(dic2LegStgys[nTmpStgyId].Token1)
                                        && dicTokenVsDepth.ContainsKey(dic2LegStgys[nTmpStgyId].Token2))
                                    {
                                        // OrderType selects the routine: 1 goes to ProcessBBT, 2
                                        // to pro-margin, 3 to smart and 4 to fixed-profit, while
                                        // any other value is only logged.
                                        switch (dic2LegStgys[nTmpStgyId].OrderType)
                                        {
                                            case 1:
                                                if (dic2LegStgys[nTmpStgyId].isActive
                                                    && (dic2LegStgys[nTmpStgyId].StgyStatus == 0
                                                    || dic2LegStgys[nTmpStgyId].StgyStatus == 2)
                                                    && dicTokenVsDepth.ContainsKey(dic2LegStgys[nTmpStgyId].Token1)
                                                    && dicTokenVsDepth.ContainsKey(dic2LegStgys[nTmpStgyId].Token2))
                                                {
                                                    ProcessBBT(nTmpStgyId);
                                                }
                                                break;
                                            case 2:
                                                Process2LegStgyProMargin(nTmpStgyId);
                                                break;
                                            case 3:
                                                Process2LegStgySmart(nTmpStgyId);
                                                break;
                                            case 4:
                                                Process2LegStgyFixedProfit(nTmpStgyId);
                                                break;
                                            default:
                                                StrategyMasterLogger.StrategyMasterLogInfo("Process 2 leg ------ >> " + nTmpStgyId.ToString() + " 2 leg dont have any Data");
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // A skipped strategy is logged, with its details, only
                                        // when the timing setting is "1".
                                        if (Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["enableHitTimingWindow"]) == "1")
                                        {
                                            StrategyMasterLogger.StrategyMasterLogInfo("Process 2 leg ------ >> " + nTmpStgyId.ToString() + "-----Invalid Leg------" + Convert.ToString(dic2LegStgys[nTmpStgyId]));
                                        }
                                    }
                                    // The tracker is updated for every known strategy on this
                                    // token, whether or not its routine ran.
                                    Update2LegStgyTracker(nTmpStgyId);
                                }
                                else
                                {
                                    // An id listed under the token but missing from dic2LegStgys
                                    // is logged and skipped.
                                    StrategyMasterLogger.StrategyMasterLogInfo("Process 2 leg ------ >> " + nTmpStgyId.ToString() + " 2 leg dont have any Data");
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception inside the pass leaves the rest of that token's strategies
                    // unprocessed; the lock is released and the loop takes the next token.
                    StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), e);
                }
            }
        }
    }
}
