/*
 * Builds the tab list for the order settings window from the shared
 * OrderSettingRef.OrderSettingReference and commits or rolls back the user's edits on it. The
 * constructor fills TabCollection from the setting objects for equity, equity futures and options,
 * commodity, currency futures and options, and the quantity increment value. On the way it calls
 * BeginEdit on most of them and records each in the shared lstEditable list. OK then calls EndEdit
 * on that list and Cancel calls CancelEdit, so both commands act only on what population
 * registered. OrderSettingTemplateSelector picks a DataTemplate for each tab item from the
 * resources of the OrderSettings window.
 */
namespace Pelralix.TradeTiger.UserSettings
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.Tools;
    using Constants = Global.Constants;
    #endregion

    public class OrderSettingVM
    {
        #region Variables
        /// <summary>
        /// Each field holds the instance last read from OrderSettingRef.OrderSettingReference for
        /// one setting category. The populating methods fill these fields, and BeginEdit is called
        /// through them.
        /// </summary>
        IOrderSetting objEquityOrdSetting;
        IOrderSetting objEquityFutOrdSetting;
        IOrderSetting objEquityOptOrdSetting;
        IOrderSetting objCommodityOrdSetting;
        IOrderSetting objCurrFutOrdSetting;
        IOrderSetting objCurrOptOrdSetting;
        IOrderQtyIncreValue objOrdQtyIncrVal;
        Action actionCloseWindow;
        ObservableCollection<Object> tabCollection;
        /// <summary>
        /// Both the OK and Cancel handlers set this to true, and nothing in this class resets it.
        /// It therefore tells only that one of the two buttons ran, not which one.
        /// </summary>
        public bool isbuttonClick = false;
        #endregion

        #region Constructor
        public OrderSettingVM()
        {
            // The collection must exist before PopulateTabs runs, because every branch calls
            // Contains and Add on it.
            TabCollection = new ObservableCollection<object>() ;
            PopulateTabs();
            // Both commands report CanExecute as true, so the buttons are never disabled by the
            // command. OK reaches LogEventMethod through a wrapping lambda.
            OKClick = new GlobalRelayCommand((object obj) => LogEventMethod(obj), (object obj) => { return true; });
            CancelClick = new GlobalRelayCommand(CancelMethod, (object obj) => { return true; });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get set variable for selected orderty[e in equity.
        /// </summary>
        public IOrderSetting EquityOrderSetting
        {
            // The setters of the setting properties are private, so only the populating methods in
            // this class assign them.
            get { return objEquityOrdSetting; }
            private set
            {
                objEquityOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for selected order type for equity futures.
        /// </summary>
        public IOrderSetting EquityFutOrderSetting
        {
            get { return objEquityFutOrdSetting; }
            private set
            {
                objEquityFutOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for selected order type for equity options.
        /// </summary>
        public IOrderSetting EquityOptOrderSetting
        {
            get { return objEquityOptOrdSetting; }
            private set
            {
                objEquityOptOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for selected order type for commodity.
        /// </summary>
        public IOrderSetting CommOrderSetting
        {
            get { return objCommodityOrdSetting; }
            private set
            {
                objCommodityOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for selected order type for currency futures.
        /// </summary>
        public IOrderSetting CurrFutOrderSetting
        {
            get { return objCurrFutOrdSetting; }
            private set
            {
                objCurrFutOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for selected order type for currency options.
        /// </summary>
        public IOrderSetting CurrOptOrderSetting
        {
            get { return objCurrOptOrdSetting; }
            private set
            {
                objCurrOptOrdSetting = value;
            }
        }

        /// <summary>
        /// Get set variable for Exchange wise order qty increment value.
        /// </summary>
        public IOrderQtyIncreValue OrderQtyIncrVal
        {
            get { return objOrdQtyIncrVal; }
            private set
            {
                objOrdQtyIncrVal = value;
            }
        }

        /// <summary>
        /// Get set variable for closing the OrderSetting window.
        /// </summary>
        public Action CloseAction
        {
            // The owning window is expected to assign this. Both handlers call it only when it is
            // non-null, so without it edits are still committed or cancelled but the window stays
            // open.
            get { return actionCloseWindow; }
            set { actionCloseWindow = value; }
        }

        /// <summary>
        /// List of tabs as per logged in user account.
        /// </summary>
        public ObservableCollection<object> TabCollection
        {
            // Items added to the ObservableCollection notify bound controls. Replacing the whole
            // collection raises no notification, because this class does not implement
            // INotifyPropertyChanged.
            get { return tabCollection; }
            set
            {
                tabCollection = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to add the order setting tabs with their default values.
        /// </summary>
        void PopulateDefaultTabs()
        {
            // One try block covers every category, so an exception in one category skips all the
            // categories after it. The exception is logged and swallowed, and the tabs added so
            // far remain.
            try
            {
                #region Equity
                // Reads the shared instance and, when it is null, asks the reference to create it
                // and reads it again. Every category in this method follows the same pattern.
                EquityOrderSetting = OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                if (EquityOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.Equity);
                    EquityOrderSetting = OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                }
                // Equity is the only category whose order type, product type and valid days are
                // reset to the defaults, and this happens even when an instance already existed.
                // Because the reset comes before BeginEdit, a later CancelEdit goes back to these
                // defaults under the IEditableObject contract.
                EquityOrderSetting.SettingExchang = Constants.SettingsExchanges.Equity;
                EquityOrderSetting.OrderType = Constants.DefaultOrderType;
                EquityOrderSetting.ProductType = Constants.DefaultProductType;
                EquityOrderSetting.ValidDays = Constants.DefaultValidDays;
                ((IEditableObject)EquityOrderSetting).BeginEdit();
                // Registering the object in lstEditable is what lets LogEventMethod commit it and
                // CallCancelEdit roll it back.
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOrderSetting);
                // The Contains check keeps the same setting object from appearing as two tabs.
                if (TabCollection.Contains(EquityOrderSetting) == false)
                    TabCollection.Add(EquityOrderSetting);
                #endregion

                #region Equity Futures
                EquityFutOrderSetting = OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                if (EquityFutOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.EquityFutures);
                    EquityFutOrderSetting = OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                }
                // Equity futures only gets its exchange tag set here. Its other values stay as the
                // shared instance holds them.
                EquityFutOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityFutures;
                ((IEditableObject)EquityFutOrderSetting).BeginEdit();
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityFutOrderSetting);
                #endregion

                #region Equity Options
                EquityOptOrderSetting = OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                if (EquityOptOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.EquityOptions);
                    EquityOptOrderSetting = OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                }
                EquityOptOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityOptions;
                ((IEditableObject)EquityOptOrderSetting).BeginEdit();
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOptOrderSetting);

                // Futures and options are added as a pair, and only the presence of the futures
                // object is checked. The options tab therefore always sits directly after the
                // futures tab.
                if (TabCollection.Contains(EquityFutOrderSetting) == false)
                {
                    TabCollection.Add(EquityFutOrderSetting);
                    TabCollection.Add(EquityOptOrderSetting);
                }
                #endregion

                #region Commodity
                CommOrderSetting = OrderSettingRef.OrderSettingReference.CommOrderSetting;
                if (CommOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.Commodity);
                    CommOrderSetting = OrderSettingRef.OrderSettingReference.CommOrderSetting;
                }
                CommOrderSetting.SettingExchang = Constants.SettingsExchanges.Commodity;
                ((IEditableObject)CommOrderSetting).BeginEdit();
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CommOrderSetting);
                if (TabCollection.Contains(CommOrderSetting) == false)
                    TabCollection.Add(CommOrderSetting);
                #endregion

                #region Currency Futures
                // For currency futures and options the exchange tag is assigned after BeginEdit
                // and registration, whereas the other categories assign it before.
                CurrFutOrderSetting = OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                if (CurrFutOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.CurrencyFutures);
                    CurrFutOrderSetting = OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                }
                ((IEditableObject)CurrFutOrderSetting).BeginEdit();
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrFutOrderSetting);
                CurrFutOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyFutures;
                #endregion

                #region Currency Options
                CurrOptOrderSetting = OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                if (CurrOptOrderSetting == null)
                {
                    OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.CurrencyOptions);
                    CurrOptOrderSetting = OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                }
                ((IEditableObject)CurrOptOrderSetting).BeginEdit();
                OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrOptOrderSetting);
                CurrOptOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyOptions;

                // This pair guard checks for the options object, whereas the equity pair checks
                // for the futures object.
                if (TabCollection.Contains(CurrOptOrderSetting) == false)
                {
                    TabCollection.Add(CurrFutOrderSetting);
                    TabCollection.Add(CurrOptOrderSetting);
                }
                #endregion

                #region Order Quantity Increment Value
                // The increment value is added without a Contains or null check. It gets no
                // BeginEdit here and is not put in lstEditable, so the OK loop does not reach it,
                // while CallCancelEdit cancels it directly.
                OrderQtyIncrVal = OrderSettingRef.OrderSettingReference.OrderQtyIncrVal;
                TabCollection.Add(OrderQtyIncrVal);
                #endregion
            }
            catch (Exception exctn)
            {
                // The failure is written to the log, and the window opens with whatever tabs were
                // added before the exception.
                GeneralEvents.Reference.LogWrite(Constants.ErrorInorderSettingVMPopulateDefaultTabs, GlobalMethods.GetExceptionInfo(exctn.Message, Constants.CommonMessage, exctn.StackTrace));
            }
        }

        /// <summary>
        /// Method to check the tab headers as per the logged in user.
        /// </summary>
        void PopulateTabs()
        {
            // There are two branches. When the order settings folder exists, a Books user gets the
            // stored instances as they are. When it does not, missing instances are created and
            // given defaults. Any other user falls through to PopulateDefaultTabs in either
            // branch.
            if (GlobalMethods.IsFileExist(FoldersPath.Reference.OrderSettingsFolderPath))
            {
                // Clearing first means objects registered by an earlier view model on the shared
                // reference are not committed or cancelled together with this window's edits.
                OrderSettingRef.OrderSettingReference.lstEditable.Clear();
                // Only the Books user gets tabs chosen per exchange. Every other user gets the
                // full fixed tab set from PopulateDefaultTabs.
                if (Constants.MyUser == Constants.User.Books)
                {
                    #region Multiuser
                    // Each exchange is handled in its own try, so a failure for one exchange is
                    // logged and the loop continues. Two exchanges map to each category. If
                    // lstExchange holds both NSE and BSE, the first pass adds the equity tab and
                    // registers it, and the second pass calls BeginEdit again and adds a second
                    // lstEditable entry for the same object but no second tab.
                    foreach (Exchange eExchange in Constants.lstExchange)
                    {
                        try
                        {
                            switch (eExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE:
                                    #region Equity
                                    // In this branch the stored instance is used without a null
                                    // check and without resetting values, so the settings already
                                    // on the reference are what the user edits. A null instance
                                    // would throw at the cast, and the per-exchange catch would
                                    // log it.
                                    EquityOrderSetting = OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                                    ((IEditableObject)EquityOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOrderSetting);
                                    if (TabCollection.Contains(EquityOrderSetting) == false)
                                        TabCollection.Add(EquityOrderSetting);
                                    #endregion
                                    break;

                                case Exchange.NFO:
                                case Exchange.BFO:
                                    #region Equity Futures and Options
                                    // The guard tests the reference's property rather than the
                                    // field, because the fields are still unset on the first
                                    // matching pass. On a later pass the fields assigned earlier
                                    // are reused.
                                    if (TabCollection.Contains(OrderSettingRef.OrderSettingReference.EquityFutOrderSetting) == false)
                                    {
                                        EquityFutOrderSetting = OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                                        EquityOptOrderSetting = OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                                        TabCollection.Add(EquityFutOrderSetting);
                                        TabCollection.Add(EquityOptOrderSetting);
                                    }
                                    ((IEditableObject)EquityFutOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityFutOrderSetting);
                                    ((IEditableObject)EquityOptOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOptOrderSetting);
                                    #endregion
                                    break;

                                case Exchange.NCDEX:
                                case Exchange.MCX:
                                    #region Commodity
                                    // The commodity case follows the equity futures pattern: the
                                    // tab is added once, and registration happens for every
                                    // matching exchange.
                                    if (TabCollection.Contains(OrderSettingRef.OrderSettingReference.CommOrderSetting) == false)
                                    {
                                        CommOrderSetting = OrderSettingRef.OrderSettingReference.CommOrderSetting;
                                        TabCollection.Add(CommOrderSetting);
                                    }
                                    ((IEditableObject)CommOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CommOrderSetting);
                                    #endregion
                                    break;

                                case Exchange.Comex:
                                case Exchange.NYMEX:
                                    #region Currency Futures and Options
                                    // Currency futures and options are fetched and added as a pair
                                    // the first time either Comex or NYMEX is seen.
                                    if (TabCollection.Contains(OrderSettingRef.OrderSettingReference.CurrFutOrderSetting) == false)
                                    {
                                        CurrFutOrderSetting = OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                                        CurrOptOrderSetting = OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                                        TabCollection.Add(CurrFutOrderSetting);
                                        TabCollection.Add(CurrOptOrderSetting);
                                    }
                                    ((IEditableObject)CurrFutOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrFutOrderSetting);
                                    ((IEditableObject)CurrOptOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrOptOrderSetting);
                                    #endregion
                                    break;
                            }
                        }
                        catch (Exception exctn)
                        {
                            GeneralEvents.Reference.LogWrite(Constants.ErrorInorderSettingVMPoupulateTabs, GlobalMethods.GetExceptionInfo(exctn.Message, Constants.CommonMessage, exctn.StackTrace));
                        }
                    }

                    #region Order Quantity Increment Value
                    // After the loop the increment value is always appended to the tabs, even when
                    // it is null. Only the BeginEdit call is guarded against null.
                    OrderQtyIncrVal = OrderSettingRef.OrderSettingReference.OrderQtyIncrVal;
                    TabCollection.Add(OrderQtyIncrVal);
                    if (OrderQtyIncrVal != null)
                        ((IEditableObject)OrderQtyIncrVal).BeginEdit();
                    #endregion
                    #endregion
                }
                else
                {
                    PopulateDefaultTabs();
                }
            }
            else
            {
                // This branch checks the reference for null before clearing, unlike the
                // folder-exists branch. Every later line still dereferences
                // OrderSettingRef.OrderSettingReference.
                if (OrderSettingRef.OrderSettingReference != null)
                    OrderSettingRef.OrderSettingReference.lstEditable.Clear();

                if (Constants.MyUser == Constants.User.Books)
                {
                    #region Multiuser
                    foreach (Exchange eExchange in Constants.lstExchange)
                    {
                        try
                        {
                            switch (eExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE:
                                    #region Equity
                                    // Unlike the folder-exists branch, a missing instance is
                                    // created here, and its values are then set to defaults before
                                    // the edit begins.
                                    EquityOrderSetting = OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                                    if (EquityOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.Equity);
                                        EquityOrderSetting = OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                                    }
                                    EquityOrderSetting.SettingExchang = Constants.SettingsExchanges.Equity;
                                    // The Books user's equity default is BooksDefaultOrderType,
                                    // whereas PopulateDefaultTabs uses DefaultOrderType.
                                    EquityOrderSetting.OrderType = Constants.BooksDefaultOrderType;
                                    EquityOrderSetting.ProductType = Constants.DefaultProductType;
                                    EquityOrderSetting.ValidDays = Constants.DefaultValidDays;
                                    ((IEditableObject)EquityOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOrderSetting);
                                    if (TabCollection.Contains(EquityOrderSetting) == false)
                                        TabCollection.Add(EquityOrderSetting);
                                    #endregion
                                    break;

                                case Exchange.NFO:
                                case Exchange.BFO:
                                    #region Equity Futures
                                    // Each case reads, creates if missing, tags, begins the edit
                                    // and registers the object for every matching exchange. Only
                                    // the tab insertion is guarded.
                                    EquityFutOrderSetting = OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                                    if (EquityFutOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.EquityFutures);
                                        EquityFutOrderSetting = OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                                    }
                                    EquityFutOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityFutures;
                                    ((IEditableObject)EquityFutOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityFutOrderSetting);
                                    #endregion

                                    #region Equity Options
                                    EquityOptOrderSetting = OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                                    if (EquityOptOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.EquityOptions);
                                        EquityOptOrderSetting = OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                                    }
                                    EquityOptOrderSetting.SettingExchang = Constants.SettingsExchanges.EquityOptions;
                                    ((IEditableObject)EquityOptOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)EquityOptOrderSetting);

                                    // As in PopulateDefaultTabs, the equity pair guard tests the
                                    // futures object, so the options tab always follows the
                                    // futures tab.
                                    if (TabCollection.Contains(EquityFutOrderSetting) == false)
                                    {
                                        TabCollection.Add(EquityFutOrderSetting);
                                        TabCollection.Add(EquityOptOrderSetting);
                                    }
                                    #endregion
                                    break;

                                case Exchange.NCDEX:
                                case Exchange.MCX:
                                    #region Commodity
                                    // Commodity gets only its exchange tag set, with no other
                                    // defaults applied.
                                    CommOrderSetting = OrderSettingRef.OrderSettingReference.CommOrderSetting;
                                    if (CommOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.Commodity);
                                        CommOrderSetting = OrderSettingRef.OrderSettingReference.CommOrderSetting;
                                    }
                                    CommOrderSetting.SettingExchang = Constants.SettingsExchanges.Commodity;
                                    ((IEditableObject)CommOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CommOrderSetting);
                                    if (TabCollection.Contains(CommOrderSetting) == false)
                                        TabCollection.Add(CommOrderSetting);
                                    #endregion
                                    break;

                                case Exchange.Comex:
                                case Exchange.NYMEX:
                                    #region Currency Futures
                                    CurrFutOrderSetting = OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                                    if (CurrFutOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.CurrencyFutures);
                                        CurrFutOrderSetting = OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                                    }
                                    ((IEditableObject)CurrFutOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrFutOrderSetting);
                                    // The exchange tag is assigned after BeginEdit here, as in the
                                    // default method's currency cases.
                                    CurrFutOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyFutures;
                                    #endregion

                                    #region Currency Options
                                    CurrOptOrderSetting = OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                                    if (CurrOptOrderSetting == null)
                                    {
                                        OrderSettingRef.OrderSettingReference.InitializeOrderSettings(Constants.SettingsExchanges.CurrencyOptions);
                                        CurrOptOrderSetting = OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                                    }
                                    ((IEditableObject)CurrOptOrderSetting).BeginEdit();
                                    OrderSettingRef.OrderSettingReference.lstEditable.Add((IEditableObject)CurrOptOrderSetting);
                                    CurrOptOrderSetting.SettingExchang = Constants.SettingsExchanges.CurrencyOptions;

                                    // The currency pair guard tests the options object before
                                    // adding both tabs.
                                    if (TabCollection.Contains(CurrOptOrderSetting) == false)
                                    {
                                        TabCollection.Add(CurrFutOrderSetting);
                                        TabCollection.Add(CurrOptOrderSetting);
                                    }
                                    #endregion
                                    break;
                            }
                        }
                        catch (Exception exctn)
                        {
                            GeneralEvents.Reference.LogWrite(Constants.ErrorInorderSettingVMPoupulateTabs, GlobalMethods.GetExceptionInfo(exctn.Message, Constants.CommonMessage, exctn.StackTrace));
                        }
                    }

                    #region Order Quantity Increment Value
                    // A missing increment value is created through InitializeIncrValue. This is
                    // the only branch that creates it before the edit begins.
                    OrderQtyIncrVal = OrderSettingRef.OrderSettingReference.OrderQtyIncrVal;
                    if (OrderQtyIncrVal == null)
                    {
                        OrderSettingRef.OrderSettingReference.InitializeIncrValue();
                        OrderQtyIncrVal = OrderSettingRef.OrderSettingReference.OrderQtyIncrVal;
                    }
                    // The increment value is appended after the loop with no Contains check. Its
                    // BeginEdit is not recorded in lstEditable.
                    TabCollection.Add(OrderQtyIncrVal);
                    ((IEditableObject)OrderQtyIncrVal).BeginEdit();
                    #endregion
                    #endregion
                }
                else
                {
                    // Non-Books users get the same default tab set whether or not the settings
                    // folder exists.
                    PopulateDefaultTabs();
                }
            }
        }

        /// <summary>
        /// OK Button Event. Event to occur when OK button is clicked.
        /// </summary>
        void LogEventMethod(object obj)
        {
            // The flag is set before any commit work, so it is true even if every EndEdit then
            // fails.
            isbuttonClick = true;
            // Every registered object is committed in list order. An object registered twice, one
            // per exchange, receives EndEdit twice. Each call has its own try, so one failure is
            // logged and the remaining objects are still committed.
            foreach (IEditableObject editableObj in OrderSettingRef.OrderSettingReference.lstEditable)
            {
                try
                {
                    editableObj.EndEdit();

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogWrite(Constants.AttributeExceptionOccured, GlobalMethods.GetExceptionInfo(ex.Message, Constants.CommonMessage, ex.StackTrace));
                }
            }

            // ClearUnwantedParams runs only after all the commits have been attempted.
            OrderSettingRef.OrderSettingReference.ClearUnwantedParams();

            if (CloseAction != null)
                CloseAction();   //Closes the order setting page.

            // The OK click is recorded after the window has been asked to close. The Cancel path
            // never calls this method, so a cancel leaves IsOKClicked as it was.
            SetAccessForUserWiseSettingMethod(true);
        }

        /// <summary>
        /// Cancel Button Event. Event to occur when cancel button is clicked.
        /// </summary>
        public void CancelMethod(object obj)
        {
            // As on the OK path, the flag is set first, so it tells only that a button was used.
            isbuttonClick = true;
            // The edits are rolled back before the window closes, so the closing code sees values
            // already reverted.
            CallCancelEdit();
            if (CloseAction != null)
                CloseAction();   //Closes the order setting page.
        }

        /// <summary>
        /// Cancel Edit
        /// </summary>
        public void CallCancelEdit()
        {
            // CancelEdit is called on each registered object with its own try. A failure is logged
            // and the rest are still rolled back.
            foreach (IEditableObject editableObj in OrderSettingRef.OrderSettingReference.lstEditable)
            {
                try
                {
                    editableObj.CancelEdit();

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogWrite(Constants.CancelEditExceptionOccured, GlobalMethods.GetExceptionInfo(ex.Message, Constants.CommonMessage, ex.StackTrace));
                }
            }

            // The increment value is cancelled separately because the populating code never puts
            // it in lstEditable. When it is null, the method returns after the loop. This last
            // call has no try, so an exception from it reaches the caller.
            if ((IEditableObject)OrderSettingRef.OrderSettingReference.OrderQtyIncrVal == null)
                return;

            ((IEditableObject)OrderSettingRef.OrderSettingReference.OrderQtyIncrVal).CancelEdit();
        }

        /// <summary>
        /// Stores in the user wise setting access whether the OK button was clicked.
        /// </summary>
        /// <param name="isOkClicked">To check OK button is clicked.</param>
        void SetAccessForUserWiseSettingMethod(bool isOkClicked)
        {
            try
            {
                // This is a read-modify-write on the user-wise access settings. The current
                // settings are fetched, one flag is changed, and the whole object is stored back.
                UATOrderSettings uatOrderSettings = GlobalMethods.GetAccessForUserWiseSettingUAT();
                uatOrderSettings.IsOKClicked = isOkClicked;
                GlobalMethods.SetAccessForUserWiseSettingUAT(uatOrderSettings);
            }
            catch (Exception exGenericException)
            {
                // Unlike the other handlers in this class, this one passes the view model instance
                // itself as the first argument to LogWrite.
                GeneralEvents.Reference.LogWrite(this, GlobalMethods.GetExceptionInfo(exGenericException.Message, Constants.OrderSettingVMControl, exGenericException.StackTrace));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The command properties are assigned once in the constructor and are read-only from
        /// outside.
        /// </summary>
        public ICommand OKClick { get; private set; }

        public ICommand CancelClick { get; private set; }
        #endregion
    }

    /// <summary>
    /// Chooses the data template for each item in TabCollection, looking the templates up by key in
    /// the OrderSettings window's resources.
    /// </summary>
    public class OrderSettingTemplateSelector : DataTemplateSelector
    {
        public OrderSettingTemplateSelector() { }
        /// <summary>
        /// There are three outcomes. An IOrderSetting tagged Internal, and an IOrderQtyIncreValue,
        /// get the MultiUserSetting template. Any other IOrderSetting gets the OrderSetting
        /// template. Anything else, or a failed lookup for an IOrderSetting, returns null, so WPF
        /// falls back to its default template.
        /// </summary>
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            OrderSettings orderSettingTemp = OrderSettings.Reference;
            if (item is IOrderSetting)
            {
                try
                {
                    IOrderSetting objOrdSetting = item as IOrderSetting;
                    // An OrderSettings window is created when none exists, so that FindResource
                    // has a resource owner to search.
                    if (OrderSettings.Reference == null)
                        OrderSettings.Reference = new OrderSettings();

                    Window window = OrderSettings.Reference;

                    // The tabs for the exchange categories built by OrderSettingVM get the
                    // OrderSetting template. Only an item tagged Internal is shown with
                    // MultiUserSetting.
                    if (objOrdSetting == null)
                        return window.FindResource(Constants.MultiUserSetting) as DataTemplate;
                    else if (objOrdSetting.SettingExchang != Constants.SettingsExchanges.Internal)
                        return window.FindResource(Constants.OrderSetting) as DataTemplate;
                    else
                        return window.FindResource(Constants.MultiUserSetting) as DataTemplate;
                }
                catch (Exception exceptionObj)
                {
                    // FindResource throws when a key is missing. The exception is logged here, and
                    // control falls through to the final return of null.
                    GeneralEvents.Reference.LogWrite(Constants.ErrorInorderSettingVMselectTemplate, GlobalMethods.GetExceptionInfo(exceptionObj.Message, Constants.CommonMessage, exceptionObj.StackTrace));
                }
            }
            else if (item is IOrderQtyIncreValue)
            {
                // This branch has no try, so a failing resource lookup for the increment value
                // reaches the caller.
                IOrderQtyIncreValue objOrdSetting = item as IOrderQtyIncreValue;
                if (OrderSettings.Reference == null)
                    OrderSettings.Reference = new OrderSettings();

                Window window = OrderSettings.Reference;

                if (objOrdSetting == null)
                    return null;
                else
                    return window.FindResource(Constants.MultiUserSetting) as DataTemplate;
            }
            // Any item that is neither kind of setting gets null, which leaves template choice to
            // WPF's default.
            return null;
        }
    }
}
