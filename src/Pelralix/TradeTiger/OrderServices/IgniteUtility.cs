/*
 * Keeps the Ignite plan state on the client and answers plan and risk questions for orders.
 * AddIgniteMastersdata parses server master records into three structures and then persists them:
 * the exchange list, the master plan list, and a dictionary of plan entries keyed by instrument
 * code. Deserialize restores the same five-part object array from a .dat file named by server and
 * client code; checkIfFileExists only checks that file. Lookups map an exchange to one of four
 * dictionary keys, use IgniteRiskPosition entries when control trading applies, and otherwise take
 * the first active matching entry. GetIgniteData and SetIgniteData work out a risk ratio and a
 * percentage string on the chosen plan.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.Global.Subcription;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class IgniteUtility
    {
        #region Global Variables

        /// <summary>
        /// Signature of subscribers to OnPopUpOrder; they receive the order as an IOrder.
        /// </summary>
        public delegate void OnPopUpOrderHandler(IOrder order);
        /// <summary>
        /// NonSerialized keeps the subscriber list out of any binary serialization of an instance,
        /// so handlers are not written to or read from disk with the object.
        /// </summary>
        [NonSerialized]
        private OnPopUpOrderHandler popUpOrderHandler;

        /// <summary>
        /// Holds the plans for the currently selected exchange, built by PopulateIgnitePlan.
        /// Control positions come first, then active entries for that exchange's key.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<IPlan> ignitePlans = new ObservableCollection<IPlan>();
        /// <summary>
        /// Returns the same collection instance every time. PopulateIgnitePlan clears and refills
        /// it in place, so anyone holding the reference sees the new contents without reading the
        /// property again.
        /// </summary>
        public ObservableCollection<IPlan> LstIgnitePlan
        {
            get { return ignitePlans; }
        }

        /// <summary>
        /// Control-trade plan entries. Several methods treat element 0 as the control plan, so list
        /// order matters and an empty list means no control plan is available.
        /// </summary>
        public List<RiskData> IgniteRiskPosition = new List<RiskData>();

        #endregion

        #region Constructor
        /// <summary>
        /// The constructor has no access modifier, so it is private and instances can only be
        /// created from inside this partial class. Total and trade counts start equal, so
        /// IgnitePendingCount starts at 0.
        /// </summary>
        IgniteUtility()
        {
            IgniteTotalCount = 40;
            IgniteTradeCount = 40;
        }
        #endregion

        /// <summary>
        /// Custom accessors make subscribe and unsubscribe lock-free, so concurrent calls do not
        /// lose each other's handlers.
        /// </summary>
        public event OnPopUpOrderHandler OnPopUpOrder
        {
            add
            {
                // Snapshot of the current handler chain that the compare-and-swap loop starts
                // from.
                OnPopUpOrderHandler temp = popUpOrderHandler;
                OnPopUpOrderHandler newEventHandler;
                do
                {
                    newEventHandler = temp;
                    OnPopUpOrderHandler temp2 = (OnPopUpOrderHandler)Delegate.Combine(newEventHandler, value);
                    // Installs the combined chain only if the field still holds the snapshot. If
                    // another thread changed it first, CompareExchange returns that newer value
                    // and the loop retries with it.
                    temp = System.Threading.Interlocked.CompareExchange(ref popUpOrderHandler, temp2, newEventHandler);
                }
                while (temp != newEventHandler);
            }
            remove
            {
                // Same compare-and-swap retry as add, but with Delegate.Remove. Removing a handler
                // that was never added leaves the chain unchanged.
                OnPopUpOrderHandler temp = popUpOrderHandler;
                OnPopUpOrderHandler newEventHandler;
                do
                {
                    newEventHandler = temp;
                    OnPopUpOrderHandler temp2 = (OnPopUpOrderHandler)Delegate.Remove(newEventHandler, value);
                    temp = System.Threading.Interlocked.CompareExchange(ref popUpOrderHandler, temp2, newEventHandler);
                }
                while (temp != newEventHandler);
            }
        }

        #region Property
        /// <summary>
        /// Total minus traded, shown only when the Ignite module is absent from DicModule or
        /// present and enabled; a disabled module reports 0. With the constructor's 40 and 40 this
        /// is 0; if IgniteTradeCount drops to 25 it becomes 15. Nothing here stops the result from
        /// going negative.
        /// </summary>
        public int IgnitePendingCount
        {
            get
            {
                if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite) || UserInfo.DicModule[Constants.eAccessModule.Ignite])
                    return this.IgniteTotalCount - this.IgniteTradeCount;

                return 0;
            }
        }

        public int IgniteTradeCount
        {
            get;
            set;
        }

        public int IgniteTotalCount
        {
            get;
            set;
        }
        #endregion

        public bool IsIgniteUserPlan(string sUserPlanName)
        {
            // Upper-cases only the stored RiskTradeStyle, not the argument, so callers must pass
            // an upper-case name: "ABC" can match a stored "abc", but "abc" never matches.
            if (lstIgniteMasterPlan.Any(mp => (mp.RiskTradeStyle.ToUpper()) == sUserPlanName))
                return true;

            return false;
        }

        #region Ignite Plan

        public void PopulateIgnitePlan(Exchange exchangeName)
        {
            try
            {
                // Clears first so repeated calls with different exchanges don't pile up entries
                // from earlier calls.
                ignitePlans.Clear();

                // Control positions are added before exchange plans, so they come first in
                // LstIgnitePlan.
                foreach (RiskData risk in IgniteRiskPosition)
                    ignitePlans.Add(risk);

                if (IgniteUtility.Reference.DicIgniteValues.Count > 0)
                {
                    // The exchange-to-key mapping is the same one GetIgnitePlanDictKey returns; a
                    // change to one must be made in the other. Exchanges not listed get only the
                    // control positions.
                    switch (exchangeName)
                    {
                        case Exchange.BSE:
                        case Exchange.NSE:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("CAS_INST_IN"))
                            {
                                if (IgniteUtility.Reference.DicIgniteValues["CAS_INST_IN"].Count > 0)
                                {
                                    // Only active entries are listed; inactive plans stay in the
                                    // dictionary but are not offered.
                                    foreach (RiskData risk in IgniteUtility.Reference.DicIgniteValues["CAS_INST_IN"].Where(x => x.IsActive))
                                        ignitePlans.Add(risk);
                                }
                            }
                            break;
                        case Exchange.MCX:
                        case Exchange.NCX:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("SCO_INST_IN"))
                            {
                                if (IgniteUtility.Reference.DicIgniteValues["SCO_INST_IN"].Count > 0)
                                {
                                    foreach (RiskData risk in IgniteUtility.Reference.DicIgniteValues["SCO_INST_IN"].Where(x => x.IsActive))
                                        ignitePlans.Add(risk);
                                }
                            }
                            break;
                        case Exchange.BSEFO:
                        case Exchange.NSEFO:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("OPT_INST_IN"))
                            {
                                if (IgniteUtility.Reference.DicIgniteValues["OPT_INST_IN"].Count > 0)
                                {
                                    foreach (RiskData risk in IgniteUtility.Reference.DicIgniteValues["OPT_INST_IN"].Where(x => x.IsActive))
                                        ignitePlans.Add(risk);
                                }
                            }
                            break;
                        case Exchange.NSE_FUTCUR:
                        case Exchange.NSE_FUTIDX:
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey("FUT_INST_IN"))
                            {
                                if (IgniteUtility.Reference.DicIgniteValues["FUT_INST_IN"].Count > 0)
                                {
                                    foreach (RiskData risk in IgniteUtility.Reference.DicIgniteValues["FUT_INST_IN"].Where(x => x.IsActive))
                                    {
                                        ignitePlans.Add(risk);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so ignitePlans can be left holding just the entries
                // added before the failure.
                ErrorLogger.Error(GeneralEvents.Reference, null, ex);
            }
        }
        #endregion



        public bool checkIfFileExists()
        {
            // Same path Deserialize reads, built from server name and client code, so each server
            // and client pair has its own file.
            string filepath = Constants.ApplicationDataPath + "/TradeTiger/Data/" + Constants.ServerName + "_" + Constants.ClientCode + "_Ignite.dat";

            try
            {
                if (File.Exists(filepath))
                {
                    using (FileStream file = File.Open(filepath, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        file.Position = 0;
                        // The file holds an object array. Index 0 is a bool, index 1 is the plan
                        // dictionary, and Deserialize reads further indexes; a different layout
                        // makes the casts throw, and the catch reports false.
                        object[] objSerializeFile = (object[])bf.Deserialize(file);
                        bool controlEnviron = (bool)objSerializeFile[0];
                        Dictionary<string, List<RiskData>> DicIgniteVal = (Dictionary<string, List<RiskData>>)objSerializeFile[1];
                        foreach (var pair in DicIgniteVal)
                        {
                            // Entries without a TradingStyle are pruned from this local copy only;
                            // the file and the loaded state are not changed.
                            pair.Value.RemoveAll(x => x.TradingStyle == null);
                            if (pair.Value.Count == 0)
                            {
                                // Any key whose list is empty after pruning makes the whole file
                                // count as unusable. A dictionary with no keys passes and returns
                                // true.
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the persisted state into the live fields and returns true. It returns false when
        /// the file is missing or unreadable, and in the unreadable case it removes the file
        /// together with two other data files named from the login ID.
        /// </summary>
        public bool Deserialize()
        {
            string filepath = Constants.ApplicationDataPath + "/TradeTiger/Data/" + Constants.ServerName + "_" + Constants.ClientCode + "_Ignite.dat";
            try
            {
                if (File.Exists(filepath))
                {
                    using (FileStream file = File.Open(filepath, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        file.Position = 0;
                        // Layout: 0 control flag, 1 plan dictionary, 2 exchange list, 3 master
                        // plan list, 4 order details by share order ID. It has to match whatever
                        // writes the file.
                        object[] objSerializeFile = (object[])bf.Deserialize(file);
                        bool controlEnviron = (bool)objSerializeFile[0];
                        Dictionary<string, List<RiskData>> DicIgniteVal = (Dictionary<string, List<RiskData>>)objSerializeFile[1];
                        foreach (var pair in DicIgniteVal)
                        {
                            // Unlike checkIfFileExists, empty lists after pruning are kept here
                            // and do not make the load fail.
                            pair.Value.RemoveAll(x => x.TradingStyle == null);
                        }

                        List<IgniteExchange> lstExchange = (List<IgniteExchange>)objSerializeFile[2];
                        List<IgniteUserPlanMaster> lstIgMaster = (List<IgniteUserPlanMaster>)objSerializeFile[3];

                        Dictionary<string, RiskData> DicOrderDetails = (Dictionary<string, RiskData>)objSerializeFile[4];

                        // The stored control flag is honoured only for Apex users whose Ignite
                        // module flag is true; every other user type gets false. If DicModule has
                        // no Ignite key, its indexer throws and the catch below runs.
                        switch (Constants.LoggedInUserType)
                        {
                            case Constants.User.Apex:
                                if (UserInfo.DicModule[Constants.eAccessModule.Ignite])
                                {
                                    controlEnvironMent = controlEnviron;
                                }
                                else
                                {
                                    controlEnvironMent = false;
                                }
                                break;
                            default:
                                controlEnvironMent = false;
                                break;
                        }
                        // Runs on the freshly read dictionary before it replaces DicIgniteValues.
                        Revised(DicIgniteVal);

                        // The live fields are assigned only after every cast and call above has
                        // succeeded, so a failed load leaves the previous state in place.
                        DicIgniteValues = DicIgniteVal;
                        lstExchanges = lstExchange;
                        lstIgniteMasterPlan = lstIgMaster;
                        this.DicOrderDetails = DicOrderDetails;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, ex.ToString());
                // After a read failure the Ignite file is deleted, so the next call finds no file
                // and returns false instead of failing again. The two login-specific files are
                // deleted only if they exist.
                File.Delete(filepath);
                filepath = Constants.ApplicationDataPath + "/TradeTiger/Data/cabin" + Constants.LoginID.Trim().ToLower() + ".dat";
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
                filepath = Constants.ApplicationDataPath + "/TradeTiger/Data/IgniteUtility" + Constants.LoginID.Trim().ToLower() + ".dat";
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
                return false;
            }
            return true;
        }

        #region ALL IGNITE METHODS UPDATION
        /// <summary>
        /// Rebuilds the exchanges, master plans and plan dictionary from server text and then
        /// persists them. Only retail users are handled; other categories return without changing
        /// anything.
        /// </summary>
        public void AddIgniteMastersdata(string[] igniteData)
        {
            try
            {
                if (Constants.UserType.Retail != Constants.LoggedInUserCategory)
                {
                    return;
                }

                //ADD MASTERS CHANNEL CONFIG
                lstExchanges.Clear();

                // Records in igniteData[0] are separated by Constants.StartPosition and fields by
                // '|': exchange ID, segment, code, and active flag as an integer. For example,
                // "3|S|K|1" gives ExchangeId 3, SegmentId "S", EXCode "K" and IsActive true.
                // Because empty fields are dropped, an empty field shifts the later ones into the
                // wrong slots.
                foreach (string str in igniteData[0].Split(new string[] { Constants.StartPosition }, StringSplitOptions.RemoveEmptyEntries))
                {
                    char chrSplit = '|';
                    string[] exchangarr = str.Split(chrSplit.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    IgniteExchange ignEx = new IgniteExchange();
                    ignEx.ExchangeId = Convert.ToInt32(exchangarr[0]);
                    ignEx.SegmentId = exchangarr[1];
                    ignEx.EXCode = exchangarr[2];
                    // Any non-zero integer reads as active and 0 as inactive; text that is not an
                    // integer throws, which aborts the whole update before it is saved.
                    ignEx.IsActive = Convert.ToBoolean(Convert.ToInt32(exchangarr[3]));
                    lstExchanges.Add(ignEx);
                }

                //ADD MASTERS IGNITE PLAN
                lstIgniteMasterPlan.Clear();

                // Plan records in igniteData[1] use the same separators: plan ID, plan name, trade
                // style, active flag.
                foreach (string str in igniteData[1].Split(new string[] { Constants.StartPosition }, StringSplitOptions.RemoveEmptyEntries))
                {
                    char chrSplit = '|';
                    string[] planarr = str.Split(chrSplit.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    IgniteUserPlanMaster ignuserplan = new IgniteUserPlanMaster();
                    ignuserplan.UserPlanId = Convert.ToInt32(planarr[0]);
                    ignuserplan.UserPlanName = planarr[1];
                    ignuserplan.RiskTradeStyle = planarr[2];
                    ignuserplan.IsActive = Convert.ToBoolean(Convert.ToInt32(planarr[3]));

                    // When the same UserPlanId appears twice, the first record wins and later ones
                    // are dropped.
                    if (this.lstIgniteMasterPlan.Any(igniteplan => igniteplan.UserPlanId == ignuserplan.UserPlanId) == false)
                    {
                        this.lstIgniteMasterPlan.Add(ignuserplan);
                    }
                }

                // Grouping by EXCode gives one dictionary key per distinct exchange code, however
                // many segments share it.
                IEnumerable<IGrouping<string, IgniteExchange>> Data = lstExchanges.GroupBy(x => x.EXCode).Select(x => x);

                // The dictionary is emptied and rebuilt, so plan values set on earlier entries are
                // lost; every key gets fresh entries from LoadColumns.
                DicIgniteValues.Clear();
                foreach (IGrouping<string, IgniteExchange> obj in Data)
                {
                    if (!this.DicIgniteValues.ContainsKey(obj.Key))
                    {
                        this.DicIgniteValues.Add(obj.Key, new List<RiskData>());

                        // ToList forces the lazy LoadColumns here, after lstIgniteMasterPlan has
                        // been refilled, so it sees the new master plans.
                        this.DicIgniteValues[obj.Key].AddRange(LoadColumns().ToList());
                    }
                }
                // Persisted only when every record parsed. An exception skips this call but leaves
                // the lists partly rebuilt in memory.
                Serialize();
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, "AddIgniteMasterData : " + ex.ToString());
            }
        }

        public void IgPlanVersionUpdated(string[] data)
        {
            try
            {
                foreach (var pair in DicIgniteValues)
                {
                    foreach (var risk in pair.Value)
                    {
                        // Every entry under every key gets the version from element 9, read as a
                        // 16-bit integer. Fewer than ten elements, or a value that is not numeric,
                        // throws on the first entry, is logged, and leaves all versions unchanged.
                        risk.Version = Convert.ToInt16(data[9]);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, "IgPlanVersionUpdated : " + ex.ToString());
            }
        }

        private IEnumerable<RiskData> LoadColumns()
        {
            // Only active master plans, sorted by UserPlanId, so each key's list is in ascending
            // plan ID order.
            List<IgniteUserPlanMaster> lstActiveMaster = this.lstIgniteMasterPlan.Where(m => m.IsActive).OrderBy(x => x.UserPlanId).ToList();
            for (int i = 0; i < lstActiveMaster.Count; i++)
            {
                // A new RiskData is made on every enumeration, so the lists under different keys
                // never share entries. Only style and plan ID are set; the rest stay at their
                // defaults.
                RiskData ign = new RiskData();
                ign.TradingStyle = lstActiveMaster[i].RiskTradeStyle;
                ign.UserPlanID = lstActiveMaster[i].UserPlanId;
                yield return ign;
            }
        }

        //Get Data For Individual ID Based On UserPlanName
        public static RiskData GetUserPlan(string channelCode)
        {
            try
            {
                IgniteUserPlanMaster usermaster = IgniteUtility.Reference.lstIgniteMasterPlan.FirstOrDefault(x => x.UserPlanName == channelCode);
                return null;
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, "GetUserPlan", ex);
                return null;
            }

        }

        /// <summary>
        /// Returns the default plan for an exchange to retail users; other categories, or users
        /// with neither subscription path enabled, get null.
        /// </summary>
        public IPlan GetIgnitePlan(Exchange exchangeName)
        {
            try
            {
                if (Constants.UserType.Retail == Constants.LoggedInUserCategory)
                {
                    string sDictKey = string.Empty;
                    IPlan plan = null;
                    sDictKey = GetIgnitePlanDictKey(exchangeName);
                    // Guerilla access is checked before Advance Trader, so a user with both
                    // follows this branch.
                    if ((SubscriptionManager.Reference.IsModuleEnabled(ModuleID.GUERILLA_TRADER) || Constants.IsGuerilla))
                    {
                        // Login records are filtered to the current client; only the first match's
                        // RiskcontrolTrade counter is checked below.
                        List<IgnitecontrolOrderResponce> controlOrderResponces = Constants.IgniteLoginData.Where(x => x.CustomerId == Constants.ClientCode).ToList();
                        if (this.IgniteRiskPosition.Count > 0)
                        {
                            if (controlOrderResponces.Count > 0)
                            {
                                // The control position is used only when control positions exist
                                // and the client's first login record has a positive
                                // RiskcontrolTrade. Otherwise the first active entry under the
                                // exchange's key is taken.
                                if (controlOrderResponces[0].RiskcontrolTrade > 0)
                                {
                                    plan = this.IgniteRiskPosition[0];
                                }
                            }
                            if (plan == null)
                            {
                                plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.IsActive);
                            }
                        }
                        else if (IgniteUtility.Reference.DicIgniteValues.Count > 0)
                        {
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey(sDictKey))
                            {
                                plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.IsActive);
                            }
                        }

                        return plan;
                    }
                    else if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.ADVANCE_TRADER)
                        && IgniteUtility.Reference.DicIgniteValues.Count > 0 || Constants.IsRecurring)
                    {
                        // The branch is entered when Advance Trader is enabled and the dictionary
                        // is not empty, or whenever IsRecurring is set, because && binds tighter
                        // than ||. That is why the count is checked again here.
                        if (IgniteUtility.Reference.DicIgniteValues.Count > 0)
                        {
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey(sDictKey))
                            {
                                plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.IsActive);
                            }
                        }
                        return plan;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Maps exchange pairs to the four dictionary keys; any other exchange gets null.
        /// </summary>
        private static string GetIgnitePlanDictKey(Exchange exchangeName)
        {
            switch (exchangeName)
            {
                case Exchange.BSE:
                case Exchange.NSE:
                    return "CAS_INST_IN";
                case Exchange.MCX:
                case Exchange.NCX:
                    return "SCO_INST_IN";
                case Exchange.BSEFO:
                case Exchange.NSEFO:
                    return "OPT_INST_IN";
                case Exchange.NSE_FUTCUR:
                case Exchange.NSE_FUTIDX:
                    return "FUT_INST_IN";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Finds a plan by trade style and also says which window to show. Item1 is the plan, and
        /// Item2 defaults to OrderPlan unless no plan was found and a create-plan callback chose
        /// another window. Returns a null tuple, not a tuple of nulls, on any exception.
        /// </summary>
        public Tuple<IPlan, Pelralix.TradeTiger.Global.PlanWindow> GetIgnitePlan(Exchange exchangeName, string tradeStyle)
        {
            try
            {
                IPlan plan = null;
                if (string.IsNullOrEmpty(tradeStyle))
                {
                    // An empty style falls back to the default plan for the exchange.
                    plan = GetIgnitePlan(exchangeName);

                }
                else
                {
                    string sDictKey = GetIgnitePlanDictKey(exchangeName);
                    if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.GUERILLA_TRADER) || Constants.IsGuerilla)
                    {
                        List<IgnitecontrolOrderResponce> controlOrderResponces = Constants.IgniteLoginData.Where(x => x.CustomerId == Constants.ClientCode).ToList();

                        // The literal style, or any listed control style, asks for the control
                        // position first. The control position chosen is the first whose own style
                        // is in the control list, which need not equal tradeStyle.
                        if (tradeStyle == "-IGNITE-RT" || Constants.IgniteControlTrades.Contains(tradeStyle))
                        {
                            if (controlOrderResponces.Count > 0)
                            {
                                if (controlOrderResponces[0].RiskcontrolTrade > 0)
                                {
                                    plan = this.IgniteRiskPosition.FirstOrDefault(x => Constants.IgniteControlTrades.Contains(x.TradingStyle));
                                }
                            }
                            if (plan == null)
                            {
                                // Fallback for the control styles: an exact, case-sensitive style
                                // match among active entries.
                                plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.TradingStyle == tradeStyle && x.IsActive);
                            }
                        }
                        else
                        {
                            plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.TradingStyle == tradeStyle && x.IsActive);
                        }
                    }
                    else if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.ADVANCE_TRADER)
                        && this.DicIgniteValues.Count > 0 || Constants.IsRecurring)
                    {
                        if (this.DicIgniteValues.Count > 0)
                        {
                            if (IgniteUtility.Reference.DicIgniteValues.ContainsKey(sDictKey))
                            {
                                plan = this.DicIgniteValues[sDictKey].FirstOrDefault(x => x.TradingStyle == tradeStyle && x.IsActive);
                            }
                        }
                    }
                }
                PlanWindow planWindow = PlanWindow.OrderPlan;
                if (plan == null)
                {
                    // The callback runs only when no plan was found. Its returned window replaces
                    // OrderPlan; without a subscriber the result stays OrderPlan with a null plan.
                    if (popUpCreatPlanHandler != null)
                    {
                        planWindow = popUpCreatPlanHandler(exchangeName, tradeStyle);
                    }
                }

                return Tuple.Create<IPlan, PlanWindow>(plan, planWindow);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Finds a plan from a user plan name. The name selects a master plan, and its
        /// RiskTradeStyle is then matched only in the CAS_INST_IN list, whatever the order's
        /// exchange. Returns null when the name or style is unknown.
        /// </summary>
        private static IPlan GetIgnitePlan(string tradeStyle)
        {
            IPlan plan = null;
            var igniteUserMaster = IgniteUtility.Reference.lstIgniteMasterPlan.FirstOrDefault(x => x.UserPlanName == tradeStyle);
            if (igniteUserMaster != null)
            {
                var log = IgniteUtility.Reference.DicIgniteValues["CAS_INST_IN"].FirstOrDefault(x => (x.TradingStyle) == (igniteUserMaster.RiskTradeStyle));
                if (log != null)
                {
                    plan = log;
                }
            }

            return plan;
        }

        /// <summary>
        /// Picks the plan for a grid row and stamps it with a risk ratio and a percentage string
        /// computed from the row. Returns null when no plan is found or any step throws.
        /// </summary>
        public IPlan GetIgniteData(DataRow data)
        {
            IPlan order;
            try
            {
                order = null;
                // The Ignite name is matched case-insensitively and maps to the first control
                // position. Other names use the cached order's IgPlan when one is cached, and the
                // name lookup otherwise.
                if (Convert.ToString(data["UserPlan"]).ToUpper().Equals("IGNITE"))
                {
                    if (IgniteUtility.Reference.IgniteRiskPosition.Count > 0)
                    {
                        order = IgniteUtility.Reference.IgniteRiskPosition[0];
                    }
                }
                else
                {
                    Tuple<IOrder, OrderInvoke> fromCache = OrderCache.GetFromCache(Convert.ToString(data["OrderID"]));
                    if (fromCache == null)
                    {
                        order = GetIgnitePlan(Convert.ToString(data["UserPlan"]));
                    }
                    else
                    {
                        IOrder orderinfo = fromCache.Item1;
                        if (orderinfo != null)
                        {
                            order = orderinfo.IgPlan;
                        }
                        else
                        {
                            order = GetIgnitePlan(Convert.ToString(data["UserPlan"]));
                        }
                    }
                }
                if (order == null)
                {
                    return null;
                }

                decimal ProfitPoints;
                decimal SLPoints;
                decimal TrailingRiskPercentage;
                decimal IgniteControlProfitPect;
                decimal IgniteControlSLPect;

                // A DBNull or non-numeric value in any of these columns makes Convert throw, and
                // the catch then returns null.
                ProfitPoints = Convert.ToDecimal(data["Profit"]);
                SLPoints = Convert.ToDecimal(data["StopLoss"]);
                TrailingRiskPercentage = Convert.ToDecimal(data["TrailingRisk"]);
                IgniteControlProfitPect = Convert.ToDecimal(data["IgniteControlProfitPect"]);
                IgniteControlSLPect = Convert.ToDecimal(data["IgniteControlSLPect"]);

                decimal riskPoints;
                decimal rewardPoints;
                // The base value is StopLoss when both Profit and IgniteControlSLPect are 0,
                // IgniteControlSLPect when it is non-zero, and Profit otherwise. Risk is |base -
                // TrailingRisk|, reward is |IgniteControlProfitPect - base|, and the percentage is
                // |floor(125 / (base - TrailingRisk))|. For example, StopLoss 10, TrailingRisk 4
                // and IgniteControlProfitPect 25 give risk 6, reward 15 and percentage
                // floor(20.83) = 20.
                if (ProfitPoints == 0 && IgniteControlSLPect == 0)
                {
                    riskPoints = Math.Abs(SLPoints - TrailingRiskPercentage);
                    rewardPoints = Math.Abs(IgniteControlProfitPect - SLPoints);
                    order.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (SLPoints - TrailingRiskPercentage))).ToString();
                }
                else if (IgniteControlSLPect != 0)
                {
                    riskPoints = Math.Abs(IgniteControlSLPect - TrailingRiskPercentage);
                    rewardPoints = Math.Abs(IgniteControlProfitPect - IgniteControlSLPect);
                    order.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (IgniteControlSLPect - TrailingRiskPercentage))).ToString();
                }
                else
                {
                    riskPoints = Math.Abs(ProfitPoints - TrailingRiskPercentage);
                    rewardPoints = Math.Abs(IgniteControlProfitPect - ProfitPoints);
                    order.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (ProfitPoints - TrailingRiskPercentage))).ToString();
                }

                // Reward over risk rounded to two places: 15 / 6 gives 2.5 in the example above. A
                // base equal to TrailingRisk makes the earlier division by zero throw, and the
                // method returns null.
                order.IgniteRiskRatio = Math.Round(rewardPoints / riskPoints, 2).ToString();
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, ex.ToString());
                order = null;
            }
            return order;
        }

        public string[] GetControlPlanNames()
        {
            try
            {
                // Styles are returned in IgniteRiskPosition order, so element 0 is the style of
                // the plan other methods treat as the control plan.
                return this.IgniteRiskPosition.Select(x => x.TradingStyle).ToArray();
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, this, "GetControlPlanNames : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Decides whether the order counts as an advance order. Null comes back for exchanges not
        /// listed below and for any exception, including a null order. On equity exchanges the
        /// method may also clear the order's target and stop-loss values.
        /// </summary>
        public static bool? IsAdvanceOrder(IOrder order)
        {
            bool? flag;
            try
            {
                flag = null;
                switch (order.Exchange)
                {
                    case Global.Exchange.BSE:
                    case Global.Exchange.NSE:
                        // On equity exchanges a bracket order always qualifies. For other
                        // products, a BSE order from an Apex user while the equity market is
                        // closed does not qualify; otherwise direct institutional users with
                        // advance orders enabled, and Apex users, qualify only if IsAAUser is
                        // true.
                        if (order.ProductType == Global.ProductType.BracketOrder)
                        {
                            flag = new bool?(true);
                        }
                        else
                        {
                            if (order.Exchange == Global.Exchange.BSE && Constants.LoggedInUserType == Pelralix.TradeTiger.Global.Constants.User.Apex && MarketData.MarketStatus.Get(Global.Constants.ExCode.Equity) == Global.Constants.Status.Closed)
                            {
                                flag = new bool?(false);
                            }
                            else if (UserInfo.IsAAUser() && Constants.UserPreferences.IsAdvanceOrderEnabled && Constants.UserType.Institutional == Constants.LoggedInUserCategory && Global.Constants.User.DirectInstitutional == Constants.LoggedInUserType)
                            {
                                flag = new Nullable<Boolean>(true);
                            }
                            else if (UserInfo.IsAAUser() && Constants.LoggedInUserType == Global.Constants.User.Apex)
                            {
                                flag = new bool?(true);
                            }
                            else
                            {
                                flag = new bool?(false);
                            }
                        }
                        // For IOC orders that qualify, the target and stop-loss text is cleared.
                        // This happens before the check below, so an order can lose those values
                        // and still end up not qualifying.
                        if (order.Validity == Global.OrderValidity.IOC)
                        {
                            if (flag == true)
                            {
                                order.TargetValue = "";
                                order.StoplossValue = "";
                            }
                        }
                        if (flag == true)
                        {
                            // An advanced order type on a product other than a bracket order does
                            // not qualify.
                            if (order.AdvOrderType != Global.AdvOrderType.None)
                            {
                                if (order.ProductType != Global.ProductType.BracketOrder)
                                {
                                    flag = new bool?(false);
                                }
                            }
                        }
                        break;
                    case Global.Exchange.MCX:
                        // MCX and NCX follow the same rule: direct institutional users with
                        // advance orders enabled, or Apex users, qualify if the segment is
                        // accessible.
                        if (UserInfo.IsMcxAccessible() && Constants.UserPreferences.IsAdvanceOrderEnabled && Constants.UserType.Institutional == Constants.LoggedInUserCategory && Global.Constants.User.DirectInstitutional == Constants.LoggedInUserType)
                        {
                            flag = new bool?(true);
                        }
                        else if (UserInfo.IsMcxAccessible() && Constants.LoggedInUserType == Global.Constants.User.Apex)
                        {
                            flag = new bool?(true);
                        }
                        else
                        {
                            flag = new bool?(false);
                        }
                        break;
                    case Global.Exchange.NCX:
                        if (UserInfo.IsNcxAccessible() && Constants.UserPreferences.IsAdvanceOrderEnabled && Constants.UserType.Institutional == Constants.LoggedInUserCategory && Global.Constants.User.DirectInstitutional == Constants.LoggedInUserType)
                        {
                            flag = new bool?(true);
                        }
                        else if (UserInfo.IsNcxAccessible() && Constants.LoggedInUserType == Global.Constants.User.Apex)
                        {
                            flag = new bool?(true);
                        }
                        else
                        {
                            flag = new bool?(false);
                        }
                        break;
                    case Global.Exchange.BSEFO:
                    case Global.Exchange.NSEFO:
                        if (UserInfo.IsFnoAccessible())
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                        break;
                    case Global.Exchange.NSE_FUTCUR:
                        // The futures segments depend only on the account's access to that
                        // segment.
                        flag = UserInfo.IsNseFutCurAccessible();
                        break;
                    case Global.Exchange.NSE_FUTIDX:
                        flag = UserInfo.IsNseFutIdxAccessible();
                        break;
                    default:
                        return flag;
                }
                // Conditional recommendations never qualify, whatever the exchange branch decided.
                // Unlisted exchanges have already returned null before reaching this check.
                if (order.RecommendedSource == RecommendedSource.CONDITIONAL)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, "IsAdvanceOrder : " + ex.ToString());
                flag = null;
            }
            return flag;
        }


        /// <summary>
        /// Fills plan fields on an order and stamps a risk ratio on it. Plan fields are set only
        /// when the order is an IPlan, and the bracket prices are read only when it is an
        /// IBracketOrder. Errors are logged, not thrown.
        /// </summary>
        public void SetIgniteData(IOrder orderInfo, bool isControlPlan, string channelCode)
        {
            try
            {
                var idbOrder = orderInfo as IPlan;
                decimal actualtarget;
                decimal actualrisk;
                if (idbOrder != null)
                {
                    // Stored details for this share order ID take priority. Failing that,
                    // channelCode selects a master plan whose style is looked up in CAS_INST_IN,
                    // and when either lookup misses, channelCode itself becomes the trading style.
                    if (this.DicOrderDetails.ContainsKey(orderInfo.ShareOrdID))
                    {
                        idbOrder.ProfitPct = this.DicOrderDetails[orderInfo.ShareOrdID].ProfitPct;
                        idbOrder.SLPct = this.DicOrderDetails[orderInfo.ShareOrdID].SLPct;
                        idbOrder.TradingStyle = this.DicOrderDetails[orderInfo.ShareOrdID].TradingStyle;
                    }
                    else
                    {
                        Func<IgniteUserPlanMaster, bool> selector = exchange => (exchange.UserPlanName) == (channelCode);
                        IgniteUserPlanMaster exchangeinfo = this.lstIgniteMasterPlan.FirstOrDefault(selector);
                        if (exchangeinfo != null)
                        {
                            var log = this.DicIgniteValues["CAS_INST_IN"].FirstOrDefault(x => (x.TradingStyle) == (exchangeinfo.RiskTradeStyle));
                            if (log != null)
                            {
                                idbOrder.ProfitPct = log.ProfitPct;
                                idbOrder.SLPct = log.SLPct;
                                idbOrder.TradingStyle = log.TradingStyle;
                            }
                            else
                            {
                                idbOrder.TradingStyle = channelCode;
                            }
                        }
                        else
                        {
                            idbOrder.TradingStyle = channelCode;
                        }

                    }
                    // For control plans, the first control position overrides whatever was set
                    // above, as long as one exists.
                    if (isControlPlan)
                    {
                        if (IgniteUtility.Reference.IgniteRiskPosition.Count > 0)
                        {
                            idbOrder.ProfitPct = this.IgniteRiskPosition[0].ProfitPct;
                            idbOrder.SLPct = this.IgniteRiskPosition[0].SLPct;
                            idbOrder.TradingStyle = this.IgniteRiskPosition[0].TradingStyle;
                        }
                    }
                }
                var idborder = orderInfo as IBracketOrder;
                decimal? nMaxPrice;
                decimal nTarget = 0;
                decimal nLoss = 0;
                if (idborder != null)
                {
                    // A buy takes its target from TargetPrice and a sell from StoplossPrice.
                    // DifferentialPrice is always the loss reference. A null price makes .Value
                    // throw, which is logged and leaves the ratio unset.
                    if (orderInfo.BuySell == Global.BuySellType.Buy)
                    {
                        nMaxPrice = idborder.TargetPrice;
                        nTarget = nMaxPrice.Value;
                        nMaxPrice = idborder.StoplossPrice;
                        decimal nOpposite = nMaxPrice.Value;
                    }
                    else
                    {
                        nMaxPrice = idborder.StoplossPrice;
                        nTarget = nMaxPrice.Value;
                        nMaxPrice = idborder.TargetPrice;
                        decimal nOpposite = nMaxPrice.Value;
                    }
                    nLoss = idborder.DifferentialPrice;
                }
                // When an order is not a bracket order, nTarget and nLoss stay 0.
                if ((orderInfo.TargetPrice == 0) && (orderInfo.StoplossPrice == 0))
                {
                    // The base price is OrderPrice when both target and stop-loss are 0,
                    // StoplossPrice when it is non-zero, and TargetPrice otherwise. Example for a
                    // plain order: price 200 gives risk 200, target 200, ratio 1 and percentage
                    // floor(125 / 200) = 0.
                    actualrisk = Math.Abs(Convert.ToDecimal(orderInfo.OrderPrice) - nLoss);
                    actualtarget = Math.Abs(nTarget - Convert.ToDecimal(orderInfo.OrderPrice));
                    if (idbOrder != null)
                    {
                        idbOrder.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (Convert.ToDecimal(orderInfo.OrderPrice) - nLoss))).ToString();
                    }
                }
                else if (orderInfo.StoplossPrice != 0)
                {
                    // Example for a bracket buy with target 110, stop-loss 95 and differential 90:
                    // risk |95 - 90| = 5, target |110 - 95| = 15, ratio 3, percentage floor(125 /
                    // 5) = 25.
                    actualrisk = Math.Abs(orderInfo.StoplossPrice - nLoss);
                    actualtarget = Math.Abs(nTarget - orderInfo.StoplossPrice);
                    if (idbOrder != null)
                    {
                        idbOrder.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (orderInfo.StoplossPrice - nLoss))).ToString();
                    }

                }
                else
                {
                    actualrisk = Math.Abs(orderInfo.TargetPrice - nLoss);
                    actualtarget = Math.Abs(nTarget - orderInfo.TargetPrice);
                    if (idbOrder != null)
                    {
                        idbOrder.TrailingOrProfitPct = Math.Abs(Math.Floor(125 / (orderInfo.TargetPrice - nLoss))).ToString();
                    }

                }
                if (idbOrder != null)
                {
                    // A base equal to nLoss gives zero risk. The percentage division then throws
                    // first, so the ratio is left unchanged.
                    idbOrder.IgniteRiskRatio = Math.Round(actualtarget / actualrisk, 2).ToString();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, "SetIgniteData", ex.Message + "\n" + ex.StackTrace);
            }
        }

        public bool IsControlTradePlan(string tradeStyle)
        {
            try
            {
                // Exact, case-sensitive match against the styles of the control positions; an
                // empty list gives false.
                return this.IgniteRiskPosition.Any(x => x.TradingStyle == tradeStyle);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(GeneralEvents.Reference, null, "IsControlTradePlan : " + ex.ToString());
                return false;
            }
        }
        #endregion
    }
}
