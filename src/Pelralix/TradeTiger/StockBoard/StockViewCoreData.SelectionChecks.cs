/*
 * Empties a chosen StockViewCoreData collection by name and supplies predicates that test items
 * against the current selection. ClearStockViewList turns the name into one switch case. That case
 * locks the matching collection and hands it to its own helper. Three of the cases then call OTN.A
 * with dl and a request code. The scrip predicates compare a value read from each item with
 * SelectedScripCode, while IsSelectedIndex compares with CurrentSelection. ResetState and
 * ClearAllData each call a fixed series of other helpers in order.
 */
using A;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Linq;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// Any exception thrown while matching or clearing is caught below and reported through
        /// GeneralEvents rather than rethrown. A null or unmatched filename leaves every collection
        /// as it is.
        /// </summary>
        public void ClearStockViewList(string filename)
        {
            try
            {
                // Returning here before VBN.A is called means VBN.A and HEN.A only ever receive a
                // non-null name.
                if (filename == null)
                {
                    return;
                }
                // The uint from VBN.A picks the case, but that value alone selects nothing. Each
                // case also requires HEN.A to hold for filename and that case's GCN.A value. If
                // HEN.A fails, the case returns without locking or clearing anything.
                switch (VBN.A(filename))
                {
                    case 875771921u:
                        if (HEN.A(filename, GCN.A(14947)))
                        {
                            // The collection is locked only while its helper runs, so other code
                            // that locks the same object waits for the helper to finish. The OTN.A
                            // call below runs after the lock is released.
                            lock (this._fundamentalViews)
                            {
                                RPO.A(this._fundamentalViews);
                            }
                            // The list is cleared whether or not dl is set. OTN.A runs only when
                            // dl is non-null, here with Request_GetFundamentalView.
                            if (dl != null)
                            {
                                OTN.A(dl, TradeRequestTranCode.Request_GetFundamentalView);
                            }
                            return;
                        }
                        return;
                    case 2352882654u:
                        // Several categories first clear the shared _coreCallCycleRef list and then their own
                        // list. The two locks are taken one after the other, never nested, so this
                        // method cannot deadlock against code that takes them in the opposite
                        // order.
                        if (HEN.A(filename, GCN.A(14505)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            lock (this._trendList)
                            {
                                USN.A(this._trendList);
                            }
                            return;
                        }
                        return;
                    case 4172341059u:
                        if (HEN.A(filename, GCN.A(14860)))
                        {
                            lock (this._marketViews)
                            {
                                SPO.A(this._marketViews);
                            }
                            // This follows the same pattern as the fundamental branch. The list is
                            // cleared under its lock, then OTN.A runs outside the lock with
                            // Request_GetAllMarketViews, and only when dl is non-null.
                            if (dl != null)
                            {
                                OTN.A(dl, TradeRequestTranCode.Request_GetAllMarketViews);
                            }
                            return;
                        }
                        return;
                    case 726159905u:
                        if (HEN.A(filename, GCN.A(14999)))
                        {
                            lock (this._library)
                            {
                                WPO.A(this._library);
                            }
                            return;
                        }
                        return;
                    case 3014774921u:
                        if (HEN.A(filename, GCN.A(14796)))
                        {
                            lock (this._technicalViews)
                            {
                                VPO.A(this._technicalViews);
                            }
                            // This is the third and last branch that follows its clear with an
                            // OTN.A call, here passing Request_GetTechView. The other branches
                            // only clear.
                            if (dl != null)
                            {
                                OTN.A(dl, TradeRequestTranCode.Request_GetTechView);
                            }
                            return;
                        }
                        return;
                    case 3168270147u:
                        // This branch clears only the shared _coreCallCycleRef list; the branches that pair _coreCallCycleRef
                        // with another list still clear _coreCallCycleRef here too.
                        if (HEN.A(filename, GCN.A(14434)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            return;
                        }
                        return;
                    case 2526705719u:
                        if (HEN.A(filename, GCN.A(14775)))
                        {
                            // This branch and the other single-list branches below take one lock,
                            // make one helper call and return. No OTN.A call follows them.
                            lock (this._indexViews)
                            {
                                PPO.A(this._indexViews);
                            }
                            return;
                        }
                        return;
                    case 3726454461u:
                        if (HEN.A(filename, GCN.A(14732)))
                        {
                            lock (this._scripdetails)
                            {
                                MPO.A(this._scripdetails);
                            }
                            return;
                        }
                        return;
                    case 336394155u:
                        if (HEN.A(filename, GCN.A(14627)))
                        {
                            lock (this._scripmaster)
                            {
                                NPO.A(this._scripmaster);
                            }
                            return;
                        }
                        return;
                    case 2724513075u:
                        if (HEN.A(filename, GCN.A(14906)))
                        {
                            lock (this._fundamentalViewsGraph)
                            {
                                TPO.A(this._fundamentalViewsGraph);
                            }
                            return;
                        }
                        return;
                    case 1744663180u:
                        if (HEN.A(filename, GCN.A(14668)))
                        {
                            lock (this._newsViews)
                            {
                                QPO.A(this._newsViews);
                            }
                            return;
                        }
                        return;
                    case 1943193326u:
                        if (HEN.A(filename, GCN.A(14478)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            lock (this._newstypeList)
                            {
                                RSN.A(this._newstypeList);
                            }
                            return;
                        }
                        return;
                    case 3147317067u:
                        if (HEN.A(filename, GCN.A(14823)))
                        {
                            lock (this._technicalViewsGraph)
                            {
                                UPO.A(this._technicalViewsGraph);
                            }
                            return;
                        }
                        return;
                    case 1984943746u:
                        if (HEN.A(filename, GCN.A(14877)))
                        {
                            // ff is used both as the lock object and as the argument to KPO.A, in
                            // the same way the other branches use their own field.
                            lock (this.ff)
                            {
                                KPO.A(this.ff);
                            }
                            return;
                        }
                        return;
                    case 3572766006u:
                        if (HEN.A(filename, GCN.A(14978)))
                        {
                            // LstPeerStocks is written without this. but serves the same two roles
                            // as the fields in the other branches: lock object and helper
                            // argument.
                            lock (LstPeerStocks)
                            {
                                QQO.A(LstPeerStocks);
                            }
                            return;
                        }
                        return;
                    case 109244008u:
                        if (HEN.A(filename, GCN.A(15020)))
                        {
                            // _scripListForNews goes through JPO.A, the same helper that
                            // ClearAllData applies to _previousScripCode without a lock.
                            lock (this._scripListForNews)
                            {
                                JPO.A(this._scripListForNews);
                            }
                            return;
                        }
                        return;
                    case 2667678468u:
                        if (HEN.A(filename, GCN.A(14459)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            lock (this._viewList)
                            {
                                OSN.A(this._viewList);
                            }
                            return;
                        }
                        return;
                    case 1449623533u:
                        if (HEN.A(filename, GCN.A(14526)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            // This is a two-list branch. If the helper here throws, the exception
                            // is caught below after _coreCallCycleRef has already been cleared.
                            lock (this.FinancialViewHeadersList)
                            {
                                FTN.A(this.FinancialViewHeadersList);
                            }
                            return;
                        }
                        return;
                    case 1117338148u:
                        if (HEN.A(filename, GCN.A(14567)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            lock (this._stockRecoTypeList)
                            {
                                ITN.A(this._stockRecoTypeList);
                            }
                            return;
                        }
                        return;
                    case 2493687248u:
                        if (HEN.A(filename, GCN.A(14600)))
                        {
                            lock (this._coreCallCycleRef)
                            {
                                SQO.A(this._coreCallCycleRef);
                            }
                            lock (this._stockExchangeMaster)
                            {
                                LTN.A(this._stockExchangeMaster);
                            }
                            return;
                        }
                        return;
                    case 3864676938u:
                        if (HEN.A(filename, GCN.A(15059)))
                        {
                            lock (this._todaysCue)
                            {
                                PQO.A(this._todaysCue);
                            }
                            return;
                        }
                        return;
                    case 1516302697u:
                        if (HEN.A(filename, GCN.A(14687)))
                        {
                            lock (this._stockNewsColorKeyWords)
                            {
                                RQO.A(this._stockNewsColorKeyWords);
                            }
                            return;
                        }
                        return;
                    // A uint with no case returns at once, so names this method does not know have
                    // no effect.
                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                // The exception is reported with this as the sender and is not rethrown. In a
                // two-list branch, a failure in the second helper leaves _coreCallCycleRef cleared
                // while the second list is left as it was.
                GeneralEvents.Reference.RaiseException(this, ex);
            }
        }

        /// <summary>
        /// Returns true when no DashBoardSubscribe entry has the same ScripFullName as item, which
        /// includes the case where DashBoardSubscribe is empty. Any stops at the first match, and
        /// it throws ArgumentNullException if DashBoardSubscribe is null.
        /// </summary>
        private bool IsNotInDashBoard(MarketWatchItem item)
        {
            return !DashBoardSubscribe.Any((MarketWatchItem x) => x.ScripFullName == item.ScripFullName);
        }

        /// <summary>
        /// Each scrip-level predicate from here on reads a code from its item through a per-type
        /// helper and compares it with SelectedScripCode using ==.
        /// </summary>
        private bool IsSelectedScripDetail(StockViewScripDetail detail)
        {
            return JDO.A(detail) == SelectedScripCode;
        }

        private bool IsSelectedIndex(IndexView view)
        {
            // Index views are matched against CurrentSelection, not SelectedScripCode, so an index selection is
            // tracked apart from a scrip selection.
            return TQO.A(view) == CurrentSelection;
        }

        private bool IsSelectedPeer(StockViewPeers peer)
        {
            return UQO.A(peer) == SelectedScripCode;
        }

        private bool IsSelectedTechnicalView(TechnicalView view)
        {
            return DZN.A(view) == SelectedScripCode;
        }

        /// <summary>
        /// This returns the same result as IsSelectedTechnicalView for every view, because both
        /// compare DZN.A(view) with SelectedScripCode.
        /// </summary>
        private bool MatchesSelectedTechnicalView(TechnicalView view)
        {
            return DZN.A(view) == SelectedScripCode;
        }

        private bool IsSelectedMarketView(MarketView view)
        {
            return GZN.A(view) == SelectedScripCode;
        }

        /// <summary>
        /// Like IsSelectedMarketView, this compares GZN.A(view) with SelectedScripCode, so the two
        /// agree for every view.
        /// </summary>
        private bool MatchesSelectedMarketView(MarketView view)
        {
            return GZN.A(view) == SelectedScripCode;
        }

        private bool IsSelectedFundamentalView(FundamentalView view)
        {
            return ZZN.A(view) == SelectedScripCode;
        }

        /// <summary>
        /// Like IsSelectedFundamentalView, this compares ZZN.A(view) with SelectedScripCode, so the
        /// two agree for every view.
        /// </summary>
        private bool MatchesSelectedFundamentalView(FundamentalView view)
        {
            return ZZN.A(view) == SelectedScripCode;
        }

        /// <summary>
        /// IBO.A reads a value from this and BQO.A receives it first. CMO.A is then called with
        /// this and 0. Nothing is locked, and exceptions are not caught here.
        /// </summary>
        private void ResetState()
        {
            BQO.A(IBO.A(this));
            CMO.A(this, 0);
        }

        /// <summary>
        /// Runs the clearing helpers in this fixed order. The call to A uses a false flag, and the
        /// _previousScripCode collection is emptied before R and XPO run. Unlike ClearStockViewList, nothing here
        /// takes a lock.
        /// </summary>
        private void ClearAllData()
        {
            E();
            C();
            // This.A receives the value JYN.A returns together with false. It runs after E and C
            // and before F.
            this.A(JYN.A(), false);
            F();
            // JPO.A is the same helper that ClearStockViewList applies to _scripListForNews, but
            // here it runs on _previousScripCode with no lock held.
            JPO.A(this._previousScripCode);
            R();
            // XPO.A receives the instance itself and is the last step. Exceptions are not caught
            // here, so a throw from an earlier helper skips it.
            XPO.A(this);
        }

        /// <summary>
        /// Pairs a request id with a scrip name. Both properties can be set and stay null until
        /// they are assigned.
        /// </summary>
        private class ScripRequest
        {
            public string Requestid { get; set; }

            public string ScripName { get; set; }
        }
    }
}
