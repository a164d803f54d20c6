/*
 * Fills the in-memory lookup tables used by IgniteBusinessObjects and answers queries against
 * them. The tables cover asset types, call statuses, detail call statuses, recommendation types,
 * per-asset summaries, hit-list colour types, trade statuses and a caption-to-index map.
 * InitializeBasicValues seeds these tables, so it must run before the getters can return any of
 * their rows; it adds nothing to callTradeTypes or hitListTradeTypes. Most getters lock the table
 * they read, then return it, return a filtered copy, or search it for one entry by ID or name.
 * Failures are logged rather than thrown, so callers see null or 0 instead of an exception.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        /// <summary>
        /// Seeds each table in a fixed order under its own lock, all inside one try block. If any
        /// Add throws, the exception is logged and the tables after it stay unfilled, while the
        /// tables before it keep their entries. Nothing clears the tables first, so a second call
        /// subscribes the handler again and adds the same rows again.
        /// </summary>
        public void InitializeBasicValues()
        {
            try
            {
                // Subscribing before seeding means removals from hitList are forwarded to
                // igniteRemoveHLItem from this point on, even if a later step in this method
                // fails.
                this.hitList.CollectionChanged += new NotifyCollectionChangedEventHandler(this.hitLists_CollectionChanged);
                int app_ID;
                lock (this.assetTypes)
                {
                    // The assignment inside the condition reads Constants.AppID once into app_ID
                    // for the else-if tests below. The value picks which asset types exist: 1
                    // gives IDs 1 to 5, 2 gives 1, 2, 3 and 5 (no 4), and 3 gives only 4. Any
                    // other value leaves assetTypes empty, so GetIgniteAssetNamebyID then returns
                    // null for every ID.
                    if ((app_ID = (int)Constants.AppID) == 2)
                    {
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 1,
                            AssetName = "Stock Futures"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 2,
                            AssetName = "Stock Options"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 3,
                            AssetName = "Index Options"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 5,
                            AssetName = "Commodity Options"
                        });
                    }
                    else if (app_ID == 1)
                    {
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 1,
                            AssetName = "Stock Futures"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 2,
                            AssetName = "Stock Options"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 3,
                            AssetName = "Index Options"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 4,
                            AssetName = "Equity"
                        });
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 5,
                            AssetName = "Commodity Options"
                        });
                    }
                    else if (app_ID == 3)
                    {
                        this.assetTypes.Add(new IgniteAssetType
                        {
                            AssetID = 4,
                            AssetName = "Equity"
                        });
                    }
                }
                // Detail call statuses run from 1 to 6 in order. GetIgniteDetailStatusbyID maps
                // those IDs back to these captions and returns null for anything else, including
                // 0.
                lock (this.detailCallStatuses)
                {
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 1,
                        CallStatus = "Order Initiated"
                    });
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 2,
                        CallStatus = "Pending"
                    });
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 3,
                        CallStatus = "Acknowledged"
                    });
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 4,
                        CallStatus = "Order Placed"
                    });
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 5,
                        CallStatus = "Traded Order"
                    });
                    this.detailCallStatuses.Add(new IgniteDetailCallStatus
                    {
                        CallStatusID = 6,
                        CallStatus = "Rejected"
                    });
                }
                // Call status IDs start at 0 here, unlike the detail statuses, so 0 maps to
                // "Pending" and 1 maps to "Closed".
                lock (this.callStatuses)
                {
                    this.callStatuses.Add(new IgniteCallStatus
                    {
                        CallStatusID = 0,
                        CallStatus = "Pending"
                    });
                    this.callStatuses.Add(new IgniteCallStatus
                    {
                        CallStatusID = 1,
                        CallStatus = "Closed"
                    });
                }
                // Maps display captions to indexes 1 to 5. Lookups against this map must use each
                // caption character for character, including the two trailing spaces on the fifth
                // key.
                lock (this.keyIndexMap)
                {
                    this.keyIndexMap.Add("Success Ratio", 1);
                    this.keyIndexMap.Add("Performance Graph", 2);
                    this.keyIndexMap.Add("Per Hitlist", 3);
                    this.keyIndexMap.Add("Per Horizon", 4);
                    this.keyIndexMap.Add("Per Asset Type  ", 5);
                }
                // Recommendation IDs are 0 for "Buy" and 1 for "Sell"; GetIgniteRecoTypebyID
                // returns null for any other ID.
                lock (this.recoTypes)
                {
                    this.recoTypes.Add(new IgniteRecoType
                    {
                        RecoID = 0,
                        RecoType = "Buy"
                    });
                    this.recoTypes.Add(new IgniteRecoType
                    {
                        RecoID = 1,
                        RecoType = "Sell"
                    });
                }
                // Every summary shares the title "PER ASSET TYPES". The summaryId values used are
                // 1 to 6, 15 and 18 to 21, so IDs 7 to 14, 16 and 17 have no entry. "BTST" (4) and
                // "Btst" (15) are separate entries told apart only by ID and letter case.
                lock (this.callSummaries)
                {
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 19,
                        Caption = "Stock Futures",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 20,
                        Caption = "Stock Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 21,
                        Caption = "Index Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 2,
                        Caption = "Cash",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 1,
                        Caption = "Futures",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 3,
                        Caption = "Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 4,
                        Caption = "BTST",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 6,
                        Caption = "Positional",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 5,
                        Caption = "Intraday",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 15,
                        Caption = "Btst",
                        Title = "PER ASSET TYPES"
                    });
                    this.callSummaries.Add(new IgPerCallSmmry
                    {
                        summaryId = 18,
                        Caption = "ADVISORY",
                        Title = "PER ASSET TYPES"
                    });
                }
                // ZoneType groups the colour entries: zone 0 holds only "System Defined" (ColorId
                // 1), zone 1 holds "Profit" and "Trigger" (2 and 3), and zone 2 holds "Reject" and
                // "Pending" (4 and 5).
                lock (this.hlColorTypes)
                {
                    this.hlColorTypes.Add(new IgniteHLColorType
                    {
                        ColorId = 1,
                        ColorName = "System Defined",
                        ZoneType = 0
                    });
                    this.hlColorTypes.Add(new IgniteHLColorType
                    {
                        ColorId = 2,
                        ColorName = "Profit",
                        ZoneType = 1
                    });
                    this.hlColorTypes.Add(new IgniteHLColorType
                    {
                        ColorId = 3,
                        ColorName = "Trigger",
                        ZoneType = 1
                    });
                    this.hlColorTypes.Add(new IgniteHLColorType
                    {
                        ColorId = 4,
                        ColorName = "Reject",
                        ZoneType = 2
                    });
                    this.hlColorTypes.Add(new IgniteHLColorType
                    {
                        ColorId = 5,
                        ColorName = "Pending",
                        ZoneType = 2
                    });
                }
                // Trade status IDs run from 0 to 3, from "No Action" through "Square off".
                lock (this.xltTradeStatuses)
                {
                    this.xltTradeStatuses.Add(new XltTradeStatus
                    {
                        TradeStatusId = 0,
                        TradeStatusName = "No Action"
                    });
                    this.xltTradeStatuses.Add(new XltTradeStatus
                    {
                        TradeStatusId = 1,
                        TradeStatusName = "Bought (0%)"
                    });
                    this.xltTradeStatuses.Add(new XltTradeStatus
                    {
                        TradeStatusId = 2,
                        TradeStatusName = "Sold (0%)"
                    });
                    this.xltTradeStatuses.Add(new XltTradeStatus
                    {
                        TradeStatusId = 3,
                        TradeStatusName = "Square off"
                    });
                }
            }
            catch (Exception exc)
            {
                // Only the exception message reaches the log, not the stack trace. The method then
                // returns normally, so the caller cannot tell that seeding stopped early.
                GeneralEvents.Reference.LogErrorMessageToServer(this, exc.Message);
            }
        }

        /// <summary>
        /// Reacts to changes in hitList. Only Remove does any work; Add, Replace, Move and Reset
        /// reach empty cases.
        /// </summary>
        private void hitLists_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Remove:
                        if (igniteRemoveHLItem != null)
                        {
                            // Only the first removed item is passed on, so for a Remove carrying
                            // several OldItems, the others are not forwarded. The null check skips
                            // the call when no handler is attached to igniteRemoveHLItem.
                            igniteRemoveHLItem(e.OldItems[0]);
                        }
                        break;
                    case NotifyCollectionChangedAction.Add:
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        break;
                    case NotifyCollectionChangedAction.Move:
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        break;
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.LogErrorMessageToServer(this, exc.Message);
            }
        }

        /// <summary>
        /// Returns the callStatuses set itself rather than a copy, so a change a caller makes to it
        /// is seen by every later caller. The lock is released as soon as the reference is
        /// returned.
        /// </summary>
        public HashSet<IgniteCallStatus> GetIgniteCallStatus()
        {
            try
            {
                lock (this.callStatuses)
                {
                    return this.callStatuses;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteCallStatus", eX);
                return null;
            }
        }

        /// <summary>
        /// Builds a new set of the hit-list trade types whose TradeTypeID is not 0. Callers get
        /// their own set but share the entry objects. GetIgniteHitListTradeType differs: it drops
        /// ID 5 instead and keeps ID 0.
        /// </summary>
        public HashSet<IgniteHitListTradeType> GetAllHitlistTradeTypes()
        {
            try
            {
                lock (this.hitListTradeTypes)
                {
                    return this.hitListTradeTypes.Where((IgniteHitListTradeType hitListTradeType) => hitListTradeType.TradeTypeID != 0).ToHashSet<IgniteHitListTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetAllHitlistTradeTypes", eX);
                return null;
            }
        }

        /// <summary>
        /// For any module other than Ignite, returns the assetTypes set itself. For Ignite, returns
        /// a new set without entries whose AssetID is 0. None of the rows seeded by
        /// InitializeBasicValues has ID 0, so with only those rows both branches hold the same
        /// entries.
        /// </summary>
        public HashSet<IgniteAssetType> GetIgniteAssetTypes(Constants.eAccessModule moduleid)
        {
            try
            {
                if (moduleid != Constants.eAccessModule.Ignite)
                {
                    return this.assetTypes;
                }
                return this.assetTypes.Where((IgniteAssetType assetTypes) => assetTypes.AssetID != 0).ToHashSet<IgniteAssetType>();
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteAssetTypes", eX);
                return null;
            }
        }

        /// <summary>
        /// Follows the same pattern as GetIgniteCallStatus: the shared detailCallStatuses set is
        /// returned, not a copy, and a caller's changes are seen everywhere.
        /// </summary>
        public HashSet<IgniteDetailCallStatus> GetIgniteDetailCallStatus()
        {
            try
            {
                lock (this.detailCallStatuses)
                {
                    return this.detailCallStatuses;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteDetailCallStatus", eX);
                return null;
            }
        }

        /// <summary>
        /// Returns the shared hlColorTypes set with every colour entry across zones 0 to 2 as
        /// seeded, unfiltered and not copied.
        /// </summary>
        public HashSet<IgniteHLColorType> GetIgniteHLColorDetails()
        {
            try
            {
                lock (this.hlColorTypes)
                {
                    return this.hlColorTypes;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHLColorDetails", eX);
                return null;
            }
        }

        /// <summary>
        /// Returns a new set of call trade types without any entry whose TradeTypeID is 0.
        /// InitializeBasicValues adds nothing to callTradeTypes, so the result holds only what has
        /// been added to that set by other means.
        /// </summary>
        public HashSet<IgniteCallTradeType> GetIgniteCallTradeType()
        {
            try
            {
                lock (this.callTradeTypes)
                {
                    return this.callTradeTypes.Where((IgniteCallTradeType callTradeType) => callTradeType.TradeTypeID != 0).ToHashSet<IgniteCallTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteCallTradeType", eX);
                return null;
            }
        }

        /// <summary>
        /// Returns a new set of hit-list trade types excluding TradeTypeID 5. An entry with ID 0
        /// stays in, the reverse of the filter in GetAllHitlistTradeTypes.
        /// </summary>
        public HashSet<IgniteHitListTradeType> GetIgniteHitListTradeType()
        {
            try
            {
                lock (this.hitListTradeTypes)
                {
                    return this.hitListTradeTypes.Where((IgniteHitListTradeType hitListTradeType) => hitListTradeType.TradeTypeID != 5).ToHashSet<IgniteHitListTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHitListTradeType", eX);
                return null;
            }
        }

        /// <summary>
        /// Searches assetTypes for the first entry with a matching AssetID and returns its name, or
        /// null when none matches or the search throws. For example, with AppID 2 the ID 4 was
        /// never added, so an argument of 4 returns null, while 5 returns "Commodity Options".
        /// </summary>
        public string GetIgniteAssetNamebyID(int assetID)
        {
            try
            {
                lock (this.assetTypes)
                {
                    IgniteAssetType igniteAssetType = this.assetTypes.FirstOrDefault((IgniteAssetType t) => t.AssetID == assetID);
                    if (igniteAssetType == null)
                    {
                        return null;
                    }
                    return igniteAssetType.AssetName;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteAssetNamebyID", eX);
                return null;
            }
        }

        /// <summary>
        /// Performs a linear search of callTradeTypes by TradeTypeID. Returns the TradeType text,
        /// or null when no entry matches or the lookup throws.
        /// </summary>
        public string GetIgniteTradeTypebyID(int tradetypeID)
        {
            try
            {
                lock (this.callTradeTypes)
                {
                    IgniteCallTradeType igniteCallTradeType = this.callTradeTypes.FirstOrDefault((IgniteCallTradeType t) => t.TradeTypeID == tradetypeID);
                    if (igniteCallTradeType == null)
                    {
                        return null;
                    }
                    return igniteCallTradeType.TradeType;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteTradeTypebyID", eX);
                return null;
            }
        }

        /// <summary>
        /// Performs the same search as GetIgniteTradeTypebyID, but over hitListTradeTypes, and
        /// returns the TradeType text or null.
        /// </summary>
        public string GetIgniteHitListTradeTypebyID(int tradetypeID)
        {
            try
            {
                lock (this.hitListTradeTypes)
                {
                    IgniteHitListTradeType igniteHitListTradeType = this.hitListTradeTypes.FirstOrDefault((IgniteHitListTradeType t) => t.TradeTypeID == tradetypeID);
                    if (igniteHitListTradeType == null)
                    {
                        return null;
                    }
                    return igniteHitListTradeType.TradeType;
                }
            }
            catch (Exception eX)
            {
                // Errors from this method are logged under the label "GetIgniteTradeTypebyID".
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteTradeTypebyID", eX);
                return null;
            }
        }

        /// <summary>
        /// Reverse lookup that matches tradeName against TradeType using an ordinal,
        /// case-insensitive comparison, so "intraday" and "INTRADAY" find the same entry. It
        /// returns 0 both when nothing matches and when an exception is caught, so a 0 result
        /// cannot tell the two cases apart. A null tradeName matches only an entry whose TradeType
        /// is also null.
        /// </summary>
        public int GetIgniteHitListTradeIdByName(string tradeName)
        {
            try
            {
                lock (this.hitListTradeTypes)
                {
                    IgniteHitListTradeType igniteHitListTradeType = this.hitListTradeTypes.FirstOrDefault((IgniteHitListTradeType t) => string.Equals(t.TradeType, tradeName, StringComparison.OrdinalIgnoreCase));
                    if (igniteHitListTradeType == null)
                    {
                        return 0;
                    }
                    return igniteHitListTradeType.TradeTypeID;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHitListTradeIdByName", eX);
                return 0;
            }
        }

        /// <summary>
        /// Maps 0 to "Buy" and 1 to "Sell" per the seeded recoTypes; any other ID, such as 2,
        /// returns null.
        /// </summary>
        public string GetIgniteRecoTypebyID(int recoID)
        {
            try
            {
                lock (this.recoTypes)
                {
                    IgniteRecoType igniteRecoType = this.recoTypes.FirstOrDefault((IgniteRecoType t) => t.RecoID == recoID);
                    if (igniteRecoType == null)
                    {
                        return null;
                    }
                    return igniteRecoType.RecoType;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteRecoTypebyID", eX);
                return null;
            }
        }

        /// <summary>
        /// Looks up the detail status captions seeded with IDs 1 to 6. For example, 5 returns
        /// "Traded Order", while 0 or 7 returns null. The callStatuses table uses 0 for "Pending"
        /// and 1 for "Closed", so the same number means a different status in each table.
        /// </summary>
        public string GetIgniteDetailStatusbyID(int detailStatusId)
        {
            try
            {
                lock (this.detailCallStatuses)
                {
                    IgniteDetailCallStatus igniteDetailCallStatus = this.detailCallStatuses.FirstOrDefault((IgniteDetailCallStatus t) => t.CallStatusID == detailStatusId);
                    if (igniteDetailCallStatus == null)
                    {
                        return null;
                    }
                    return igniteDetailCallStatus.CallStatus;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteDetailStatusbyID", eX);
                return null;
            }
        }
    }
}
