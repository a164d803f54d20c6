using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        public void InitializeBasicValues()
        {
            try
            {
                // The handler is attached on every call, so calling this method twice subscribes
                // twice and each removal then reaches the remove handler twice.
                this.hitLists.AddItemsCollectionChanged(new NotifyCollectionChangedEventHandler(this.hitLists_CollectionChanged));
                int app_ID;
                lock (this.igniteAssetTypes)
                {
                    // Asset types depend on the edition in Constants.AppID. Edition 2 omits Equity
                    // (4), edition 1 has all five, edition 3 has only Equity, and any other value
                    // leaves the set empty.
                    if ((app_ID = (int)Constants.AppID) == 2)
                    {
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 1,
                            ITEMVALUE = "Stock Futures"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 2,
                            ITEMVALUE = "Stock Options"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 3,
                            ITEMVALUE = "Index Options"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 5,
                            ITEMVALUE = "Commodity Options"
                        });
                    }
                    else if (app_ID == 1)
                    {
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 1,
                            ITEMVALUE = "Stock Futures"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 2,
                            ITEMVALUE = "Stock Options"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 3,
                            ITEMVALUE = "Index Options"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 4,
                            ITEMVALUE = "Equity"
                        });
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 5,
                            ITEMVALUE = "Commodity Options"
                        });
                    }
                    else if (app_ID == 3)
                    {
                        this.igniteAssetTypes.Add(new IgniteAssetType
                        {
                            ITEMID = 4,
                            ITEMVALUE = "Equity"
                        });
                    }
                }
                lock (this.igniteDetailCallStatus)
                {
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 1,
                        ITEMVALUE = "Order Initiated"
                    });
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 2,
                        ITEMVALUE = "Pending"
                    });
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 3,
                        ITEMVALUE = "Acknowledged"
                    });
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 4,
                        ITEMVALUE = "Order Placed"
                    });
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 5,
                        ITEMVALUE = "Traded Order"
                    });
                    this.igniteDetailCallStatus.Add(new IgniteDetailCallStatus
                    {
                        ITEMID = 6,
                        ITEMVALUE = "Rejected"
                    });
                }
                lock (this.igniteCallStatus)
                {
                    // Call status ids start at 0, unlike detail status ids, which start at 1.
                    this.igniteCallStatus.Add(new IgniteCallStatus
                    {
                        ITEMID = 0,
                        ITEMVALUE = "Pending"
                    });
                    this.igniteCallStatus.Add(new IgniteCallStatus
                    {
                        ITEMID = 1,
                        ITEMVALUE = "Closed"
                    });
                }
                lock (this.dicStoreType)
                {
                    // These are Dictionary adds, so a second run of this method throws on the
                    // first duplicate key. The catch then logs it and skips every list that
                    // follows.
                    this.dicStoreType.Add("Success Ratio", 1);
                    this.dicStoreType.Add("Performance Graph", 2);
                    this.dicStoreType.Add("Per Hitlist", 3);
                    this.dicStoreType.Add("Per Horizon", 4);
                    // The trailing spaces are part of the key, so a lookup by "Per Asset Type"
                    // without them finds nothing.
                    this.dicStoreType.Add("Per Asset Type  ", 5);
                }
                lock (this.igniteRecoType)
                {
                    this.igniteRecoType.Add(new IgniteRecoType
                    {
                        ITEMID = 0,
                        ITEMVALUE = "Buy"
                    });
                    this.igniteRecoType.Add(new IgniteRecoType
                    {
                        ITEMID = 1,
                        ITEMVALUE = "Sell"
                    });
                }
                lock (this.igniteSummaryPerType)
                {
                    // These ids are not in sequence and differ from the asset type ids above. For
                    // example, "Stock Futures" is 19 here but 1 in igniteAssetTypes, so the two
                    // sets cannot be matched by id.
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 19,
                        Name = "Stock Futures",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 20,
                        Name = "Stock Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 21,
                        Name = "Index Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 2,
                        Name = "Cash",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 1,
                        Name = "Futures",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 3,
                        Name = "Options",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 4,
                        Name = "BTST",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 6,
                        Name = "Positional",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 5,
                        Name = "Intraday",
                        Title = "PER ASSET TYPES"
                    });
                    // "Btst" (15) and "BTST" (4) are separate entries. Compare names
                    // case-insensitively and the two collide.
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 15,
                        Name = "Btst",
                        Title = "PER ASSET TYPES"
                    });
                    this.igniteSummaryPerType.Add(new IgPerCallSmmry
                    {
                        ID = 18,
                        Name = "ADVISORY",
                        Title = "PER ASSET TYPES"
                    });
                }
                lock (this.igniteHLDetailRowColor)
                {
                    // Several colour entries share a ColoConditionEnum value, so that value does
                    // not identify an item: Profit and Trigger both use 1, and Reject and Pending
                    // both use 2.
                    this.igniteHLDetailRowColor.Add(new IgniteHLColorType
                    {
                        ITEMID = 1,
                        ITEMVALUE = "System Defined",
                        ColoConditionEnum = 0
                    });
                    this.igniteHLDetailRowColor.Add(new IgniteHLColorType
                    {
                        ITEMID = 2,
                        ITEMVALUE = "Profit",
                        ColoConditionEnum = 1
                    });
                    this.igniteHLDetailRowColor.Add(new IgniteHLColorType
                    {
                        ITEMID = 3,
                        ITEMVALUE = "Trigger",
                        ColoConditionEnum = 1
                    });
                    this.igniteHLDetailRowColor.Add(new IgniteHLColorType
                    {
                        ITEMID = 4,
                        ITEMVALUE = "Reject",
                        ColoConditionEnum = 2
                    });
                    this.igniteHLDetailRowColor.Add(new IgniteHLColorType
                    {
                        ITEMID = 5,
                        ITEMVALUE = "Pending",
                        ColoConditionEnum = 2
                    });
                }
                lock (this.xltStatus)
                {
                    // ItemID 0 means no action. Ids 1 and 2 are the bought and sold states, and 3
                    // is square off.
                    this.xltStatus.Add(new XltTradeStatus
                    {
                        ItemID = 0,
                        ItemValue = "No Action"
                    });
                    this.xltStatus.Add(new XltTradeStatus
                    {
                        ItemID = 1,
                        ItemValue = "Bought (0%)"
                    });
                    this.xltStatus.Add(new XltTradeStatus
                    {
                        ItemID = 2,
                        ItemValue = "Sold (0%)"
                    });
                    this.xltStatus.Add(new XltTradeStatus
                    {
                        ItemID = 3,
                        ItemValue = "Square off"
                    });
                }
            }
            catch (Exception exc)
            {
                // Any failure stops filling the remaining lists. Lists filled earlier keep their
                // items and nothing is rolled back.
                GeneralEvents.Reference.LogErrorMessageToServer(this, exc.Message);
            }
        }

        private void hitLists_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Remove:
                        if (igniteRemoveHLItemCommandHandler != null)
                        {
                            // Only the first removed item is passed on. A remove that carries
                            // several items reports just one, and a remove with no old items
                            // throws, which the catch below logs.
                            igniteRemoveHLItemCommandHandler(e.OldItems[0]);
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

        public HashSet<IgniteCallStatus> GetIgniteCallStatus()
        {
            try
            {
                lock (this.igniteCallStatus)
                {
                    // Returns the live set, not a copy. The lock only covers handing out the
                    // reference, so callers that enumerate or change it later do so without it.
                    return this.igniteCallStatus;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteCallStatus", eX);
                return null;
            }
        }

        public HashSet<IgniteHitListTradeType> GetAllHitlistTradeTypes()
        {
            try
            {
                lock (this.igniteHitListTradeType)
                {
                    // Excludes ITEMID 0. GetIgniteHitListTradeType below excludes 5 instead, so
                    // the two methods can return different sets from the same source.
                    return this.igniteHitListTradeType.Where((IgniteHitListTradeType hitListTradeType) => hitListTradeType.ITEMID != 0).ToHashSet<IgniteHitListTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetAllHitlistTradeTypes", eX);
                return null;
            }
        }

        public HashSet<IgniteAssetType> GetIgniteAssetTypes(Constants.eAccessModule moduleid)
        {
            try
            {
                if (moduleid != Constants.eAccessModule.Ignite)
                {
                    // Outside the Ignite module the live set is returned unfiltered and without
                    // the lock that the other readers take. For Ignite a filtered copy is built,
                    // again without taking the lock.
                    return this.igniteAssetTypes;
                }
                // No asset type added above has ITEMID 0, so this filter only matters if such an
                // item is added elsewhere.
                return this.igniteAssetTypes.Where((IgniteAssetType assetTypes) => assetTypes.ITEMID != 0).ToHashSet<IgniteAssetType>();
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteAssetTypes", eX);
                return null;
            }
        }

        public HashSet<IgniteDetailCallStatus> GetIgniteDetailCallStatus()
        {
            try
            {
                lock (this.igniteDetailCallStatus)
                {
                    return this.igniteDetailCallStatus;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteDetailCallStatus", eX);
                return null;
            }
        }

        public HashSet<IgniteHLColorType> GetIgniteHLColorDetails()
        {
            try
            {
                lock (this.igniteHLDetailRowColor)
                {
                    return this.igniteHLDetailRowColor;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHLColorDetails", eX);
                return null;
            }
        }

        public HashSet<IgniteCallTradeType> GetIgniteCallTradeType()
        {
            try
            {
                lock (this.igniteCallTradeType)
                {
                    return this.igniteCallTradeType.Where((IgniteCallTradeType callTradeType) => callTradeType.ITEMID != 0).ToHashSet<IgniteCallTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteCallTradeType", eX);
                return null;
            }
        }

        public HashSet<IgniteHitListTradeType> GetIgniteHitListTradeType()
        {
            try
            {
                lock (this.igniteHitListTradeType)
                {
                    // Here only ITEMID 5 is dropped, so an item with ITEMID 0 stays in this
                    // result.
                    return this.igniteHitListTradeType.Where((IgniteHitListTradeType hitListTradeType) => hitListTradeType.ITEMID != 5).ToHashSet<IgniteHitListTradeType>();
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHitListTradeType", eX);
                return null;
            }
        }

        public string GetIgniteAssetNamebyID(int assetID)
        {
            try
            {
                lock (this.igniteAssetTypes)
                {
                    // If ids repeat, the first match in set enumeration order wins. A missing id
                    // gives null, and so does an exception.
                    IgniteAssetType igniteAssetType = this.igniteAssetTypes.FirstOrDefault((IgniteAssetType t) => t.ITEMID == assetID);
                    if (igniteAssetType == null)
                    {
                        return null;
                    }
                    return igniteAssetType.ITEMVALUE;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteAssetNamebyID", eX);
                return null;
            }
        }

        public string GetIgniteTradeTypebyID(int tradetypeID)
        {
            try
            {
                lock (this.igniteCallTradeType)
                {
                    IgniteCallTradeType igniteCallTradeType = this.igniteCallTradeType.FirstOrDefault((IgniteCallTradeType t) => t.ITEMID == tradetypeID);
                    if (igniteCallTradeType == null)
                    {
                        return null;
                    }
                    return igniteCallTradeType.ITEMVALUE;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteTradeTypebyID", eX);
                return null;
            }
        }

        public string GetIgniteHitListTradeTypebyID(int tradetypeID)
        {
            try
            {
                lock (this.igniteHitListTradeType)
                {
                    IgniteHitListTradeType igniteHitListTradeType = this.igniteHitListTradeType.FirstOrDefault((IgniteHitListTradeType t) => t.ITEMID == tradetypeID);
                    if (igniteHitListTradeType == null)
                    {
                        return null;
                    }
                    return igniteHitListTradeType.ITEMVALUE;
                }
            }
            catch (Exception eX)
            {
                // The log tag is the trade-type method's name, so errors from this method are
                // logged under GetIgniteTradeTypebyID.
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteTradeTypebyID", eX);
                return null;
            }
        }

        public int GetIgniteHitListTradeIdByName(string tradeName)
        {
            try
            {
                lock (this.igniteHitListTradeType)
                {
                    // Names are matched case-insensitively. Both no match and an error return 0,
                    // which cannot be told apart from an item whose ITEMID is 0.
                    IgniteHitListTradeType igniteHitListTradeType = this.igniteHitListTradeType.FirstOrDefault((IgniteHitListTradeType t) => string.Equals(t.ITEMVALUE, tradeName, StringComparison.OrdinalIgnoreCase));
                    if (igniteHitListTradeType == null)
                    {
                        return 0;
                    }
                    return igniteHitListTradeType.ITEMID;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteHitListTradeIdByName", eX);
                return 0;
            }
        }

        public string GetIgniteRecoTypebyID(int recoID)
        {
            try
            {
                lock (this.igniteRecoType)
                {
                    IgniteRecoType igniteRecoType = this.igniteRecoType.FirstOrDefault((IgniteRecoType t) => t.ITEMID == recoID);
                    if (igniteRecoType == null)
                    {
                        return null;
                    }
                    return igniteRecoType.ITEMVALUE;
                }
            }
            catch (Exception eX)
            {
                GeneralEvents.Reference.LogErrorRoutine("GetIgniteRecoTypebyID", eX);
                return null;
            }
        }

        public string GetIgniteDetailStatusbyID(int detailStatusId)
        {
            try
            {
                lock (this.igniteDetailCallStatus)
                {
                    IgniteDetailCallStatus igniteDetailCallStatus = this.igniteDetailCallStatus.FirstOrDefault((IgniteDetailCallStatus t) => t.ITEMID == detailStatusId);
                    if (igniteDetailCallStatus == null)
                    {
                        return null;
                    }
                    return igniteDetailCallStatus.ITEMVALUE;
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
