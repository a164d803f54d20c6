/*
 * Keeps one user subscription per module and decides whether each module is enabled for the user.
 * AddSubscriptionData stores a subscription under its module ID and then raises AddSubscription,
 * while AddUpdateSubscription stores one without raising anything. IsModuleEnabled combines
 * several sources: the module list in ModuleManager.Reference, the product type given to
 * SetProductType, this subscription map and UserInfo.DicModule. DaysToExpire counts calendar days
 * from Constants.ExchangeTime to a stored expiry. Callers share the single instance exposed as
 * Reference.
 */
using Pelralix.TradeTiger.Global.Subcription;
using System;
using System.Collections.Generic;
using System.Linq;
using Module = Pelralix.TradeTiger.Global.Subcription.Module;

namespace Pelralix.TradeTiger.Global.Subcription
{
    [Serializable]
    public partial class SubscriptionManager
    {

        public static SubscriptionManager Reference = new SubscriptionManager();

        /// <summary>
        /// The class is serializable, but this field is excluded, so a deserialized manager starts
        /// with no handlers attached.
        /// </summary>
        [NonSerialized]
        private AddSubscriptionagrs _addSubscription;
        /// <summary>
        /// Explicit accessors combine handlers into, and remove them from, the non-serialized field
        /// above.
        /// </summary>
        public event AddSubscriptionagrs AddSubscription
        {
            add { _addSubscription = (AddSubscriptionagrs)Delegate.Combine(_addSubscription, value); }
            remove { _addSubscription = (AddSubscriptionagrs)Delegate.Remove(_addSubscription, value); }
        }

        /// <summary>
        /// Stays Advance until SetProductType is called.
        /// </summary>
        ProductType productType = ProductType.Advance;

        public ProductType ProductType
        {
            get { return productType; }
        }

        /// <summary>
        /// Instrument group whose module parameters ModuleManager.GetParam reads.
        /// </summary>
        public int InstrumentGroup { get; set; }

        /// <summary>
        /// The ID is cast straight to ProductType with no range check, and IsModuleEnabled then
        /// uses the result as a bit mask.
        /// </summary>
        public void SetProductType(int productID)
        {
            productType = (ProductType)productID;
        }

        public ProductType GetProductType()
        {

            return ProductType.Advance;
        }

        /// <summary>
        /// Keyed by module ID, so a module holds at most one subscription and a later store
        /// replaces the earlier one.
        /// </summary>
        public Dictionary<ModuleID, UserSubcription> userSubcriptionMaster = new Dictionary<ModuleID, UserSubcription>();
        public delegate void AddSubscriptionagrs(ModuleID moduleId, bool isSubscribedNew);
        /// <summary>
        /// The entry is stored before the event fires, so handlers that read userSubcriptionMaster
        /// already see the new subscription.
        /// </summary>
        public void AddSubscriptionData(UserSubcription userSubscriptionObj, bool isSubscribedNew)
        {
            userSubcriptionMaster[userSubscriptionObj.ModuleID] = userSubscriptionObj;

            // The field is null when no handler has been attached.
            if (_addSubscription != null)
                _addSubscription(userSubscriptionObj.ModuleID, isSubscribedNew);
        }

        public bool SaveSubscriptionData()
        {
            return true;
        }

        public void LoadSubscriptiondata()
        {

        }

        /// <summary>
        /// The checks run in order and the first that passes enables the module: product bit set
        /// in the module's version mask, an unexpired subscription, Ultimate product, then the
        /// user's access flags. An unknown module is disabled.
        /// </summary>
        public bool IsModuleEnabled(ModuleID moduleID)
        {
            Module mdl = ModuleManager.Reference.lstModule.FirstOrDefault(e => e.ModuleID == moduleID);

            if (mdl == null)
                return false;
            // Passes when every bit of the product value is set in the mask. For example, with a
            // product value of 2, a mask of 6 passes (6 & 2 = 2) and a mask of 5 fails (5 & 2 =
            // 0). A product value of 0 makes this check pass for every module.
            if ((mdl.VersionId & (int)productType) == (int)productType)
                return true;
            UserSubcription userSubscriptionObj;
            // On a miss, TryGetValue leaves the variable null, and the null test below treats that
            // as no subscription.
            userSubcriptionMaster.TryGetValue(moduleID, out userSubscriptionObj);
            if (userSubscriptionObj != null && !userSubscriptionObj.IsExpired)
                return true;
            if (productType == ProductType.Ultimate)
                return true;

            // Modules without their own access entry map to PriceAlert, and the line below always
            // disables PriceAlert.
            var access = ModuleNameToEnum(moduleID);
            bool enableModule;
            // Enables the module only when its access entry exists in UserInfo.DicModule and is
            // true.
            return access == Constants.eAccessModule.PriceAlert ?
                false : UserInfo.DicModule.TryGetValue(access, out enableModule) && enableModule;
        }

        /// <summary>
        /// Only Scanner, Ignite, OTA and ATC have their own access entry; every other module falls
        /// to PriceAlert.
        /// </summary>
        private Constants.eAccessModule ModuleNameToEnum(ModuleID moduleID)
        {
            switch (moduleID)
            {
                case ModuleID.Scanner:
                    return Constants.eAccessModule.Scanner;

                case ModuleID.Ignite:
                    return Constants.eAccessModule.Ignite;

                case ModuleID.OTA:
                    return Constants.eAccessModule.OTA;

                case ModuleID.ATC:
                    return Constants.eAccessModule.ATCStrategy;

                default:
                    return Constants.eAccessModule.PriceAlert;
            }
        }

        /// <summary>
        /// Returns null when the module has no stored subscription. Otherwise it returns whole
        /// days, which can be zero or negative once the expiry is today or past.
        /// </summary>
        public int? DaysToExpire(ModuleID moduleID)
        {
            UserSubcription userSubscription;
            userSubcriptionMaster.TryGetValue(moduleID, out userSubscription);

            if (userSubscription == null)
                return null;

            DateTime expiry = userSubscription.ExpirationDate;

            // Taking .Date on both sides ignores the time of day. For example, an expiry of the
            // 12th at 09:00 against an exchange time of the 10th at 23:00 gives 2.
            TimeSpan t = expiry.Date - Constants.ExchangeTime.Date;
            return t.Days;
        }

        /// <summary>
        /// Overwrites any entry for the module like AddSubscriptionData does, but raises no
        /// AddSubscription event.
        /// </summary>
        public void AddUpdateSubscription(UserSubcription mdl)
        {
            userSubcriptionMaster[mdl.ModuleID] = mdl;
        }

        public bool Subscribe(SubscribeRequest requst)
        {
            return true;
        }

        public DateTime GetExpiry(ModuleID moduleID)
        {
            return DateTime.Now;
        }


        /// <summary>
        /// A failure while clearing is reported through GeneralEvents instead of being thrown to
        /// the caller.
        /// </summary>
        public void ClearUserSubscription()
        {
            try
            {
                userSubcriptionMaster.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex);
            }
        }
    }
}
