/*
 * Central store of the application's identity values and its user-facing message text. The
 * version, title and version string are static values that accept a write only while a condition
 * holds, and later writes are dropped. Setting the version also writes it to two loggers. The rest
 * is message text: short const strings, static readonly strings joined with Constants.Enter, and
 * two methods that place a given url among line breaks and markers.
 */
using System;
using System.Timers;
using System.Windows;


namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The App version Number. 
    /// This class is introduced to generalize the version number
    /// Title of the application, so wrote one class to have property.
    /// </summary>
    public partial class MessageInfo
    {
        #region Static Property for App version Number

        /// <summary>
        /// This property is for AppVersion. 
        /// </summary>
        static Version _appVersion;

        /// <summary>
        /// This property is for Product Name. 
        /// </summary>
        static string _productName;

        /// <summary>
        /// This property is for maintaining the application title. 
        /// </summary>
        static string _title;

        /// <summary>
        /// This property is for Version. 
        /// </summary>
        static string _version;

        /// <summary>
        /// This property returns App Version.
        /// </summary>
        public static Version AppVersion
        {
            // Returns null until a non-null Version has been assigned.
            get { return _appVersion; }
            set
            {
                // Only the first non-null value is kept. Later assignments leave _appVersion
                // unchanged but still run the logging below, which reports the stored version
                // rather than the new value.
                if (_appVersion == null)
                {
                    _appVersion = value;
                }

                // Constants.AppID selects which of two product labels begins the log entry; the
                // version text after the label is built the same way in both branches.
                if (Constants.AppID == Constants.AppIDs.COMM)
                {
                    // Takes only Major and Minor from the assigned Version and adds
                    // Constants.PostAlhpaVersion as the third part. If no non-null value has been
                    // assigned yet, _appVersion is still null and this line throws
                    // NullReferenceException.
                    EventLogger.GetRef.LogEntry("TradeTiger, Version " + _appVersion.Major + "." + _appVersion.Minor + "." + Constants.PostAlhpaVersion);
                }
                else
                {
                    EventLogger.GetRef.LogEntry("Xstreme Trader - C , Version " + _appVersion.Major + "." + _appVersion.Minor + "." + Constants.PostAlhpaVersion);
                }

                // The byte log receives only Major.Minor, for example "4.1" for version 4.1.7.
                ByteLogger.GetRef.LogEntry(_appVersion.Major + "." + _appVersion.Minor);
            }
        }

        /// <summary>
        /// This property returns Product Name.
        /// </summary>
        public static string ProductName
        {
            // Computed from Constants.AppID on every read, so it follows whatever application ID
            // is current.
            get { return Constants.AppID == Constants.AppIDs.COMM ? "TradeTiger" : "Xstreme Trader-C"; }
            set { _productName = value; }
        }


        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        public static string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Writes are accepted only while CommonMessageDeclaration.LoginResult is null.
                // After that the title keeps its last accepted value, and assignments are dropped
                // without notice.
                if ((CommonMessageDeclaration.LoginResult == null))
                {
                    _title = value;
                }
            }
        }

        /// <summary>
        /// This property returns Version.
        /// </summary>
        public static string Version
        {
            get
            {
                return _version;
            }
            set
            {
                // Writes are accepted only while MessengerHelper.MFAccBydata is null. Once that is
                // set, Version keeps its last accepted value.
                if (MessengerHelper.MFAccBydata == null)
                {
                    _version = value;
                }
            }
        }

        #endregion

        #region Lock messages

        /// <summary>
        /// Const strings are copied into each calling assembly when it is compiled, so a change
        /// here reaches another assembly only after that assembly is rebuilt.
        /// </summary>
        public const string LockInfo = "Kindly unlock the terminal for Orders and Reports";
        /// <summary>
        /// Contains \n directly, so the second sentence starts on a new line with a leading space.
        /// </summary>
        public const string LockInvalidInfo = "Unlock information does not match with original login information.\n Please re-enter proper login information";
        /// <summary>
        /// General form of the locked-terminal message; each Locked string after it names one
        /// blocked action.
        /// </summary>
        public const string LockedInfo = "Kindly unlock the terminal before initiating any transaction.";
        public const string LockedOrderInfo = "Kindly unlock the terminal before trying to send order";
        public const string LockedResearchInfo = "Kindly unlock the terminal before trying to generate research call";
        public const string LockedUpdateResearchInfo = "Kindly unlock the terminal before trying to update research call";
        public const string LockedCloseResearchInfo = "Kindly unlock the terminal before trying to close research call";
        public const string LockedReportInfo = "Kindly unlock the terminal before trying to View Report";
        public const string LockedPositionReport = "Kindly unlock the terminal for viewing Stock360 position report.";
        /// <summary>
        /// Success text for the Excel export, grouped with the position report lock messages around
        /// it.
        /// </summary>
        public const string PositionReportSaved = "Stock360 Position Report has been sucessfully saved to Excel.";
        public const string PositionReportNoRecords = "No Records Available.";
        public const string LockedPositionReportETE = "Kindly unlock the terminal to export.";
        public const string MultiLogin = "You are disconnected by server, since another user logged in with same ID";
        public const string CancelDownload = "Do you want to cancel the current download";
        /// <summary>
        /// Each Blank message below names one required login or proxy field.
        /// </summary>
        public const string LoginBlank = "Login Id should not be Blank";
        public const string MembershipPwdBlank = "Membership Password should not be Blank";
        public const string TradingPwdBlank = "Trading Password should not be Blank";
        public const string ServerBlank = "Server should not be Blank";
        public const string ProxyHostBlank = "Proxy Host should not be Blank";
        public const string ProxyPortBlank = "Proxy Port should not be Blank";
        public const string LoginWarning = "You can not use different Login ID after abrupt disconnection. Kindly logoff then Relogin.";
        public const string NomineeErrorMsg = "Nominee page could not be opened ";

        /// <summary>
        /// Writable statics, unlike the consts above, so other code can replace their text at run
        /// time, and every reader sees the latest assignment.
        /// </summary>
        public static string Unlocked = "";
        public static string Locked = "";
        public static string LockMFInfo = "";
        public static string LockFundTransferInfo = "";
        /// <summary>
        /// Unlike the four fields above, these can be assigned only during type initialization, so
        /// callers cannot change their text.
        /// </summary>
        public readonly static string ScripNotExists = "";
        public readonly static string ScripNotAvail = "";

        #endregion

        #region Constants

        /// <summary>
        /// This message is displayed for Income and Expense
        /// </summary>
        public readonly static string IncomeExpMsg = "Unable to fetch Income and Expense details now." + Constants.Enter + "Kindly try again later.";


        /// <summary>
        /// This message is displayed for Income and Expense
        /// </summary>
        public readonly static string IncomeExpTitle = "Income and Expense";

        /// <summary>
        /// text for Brokerage & Taxes
        /// </summary>
        public readonly static string BrokerageTaxes = "Unable to fetch Brokerage & Taxes details now.\nKindly try again later.";
        /// <summary>
        /// Title paired with BrokerageTaxes. Like the rest of this region it is static readonly, so
        /// its value is fixed once the type is initialized.
        /// </summary>
        public readonly static string BrokerageTaxesTitle = "Brokerage & Taxes";

        /// <summary>
        /// Text for the dp poa non transferable + emf activated customers
        /// </summary>
        public readonly static string DDPISellAgian = "Please note that you are holding ADHOC deposit of Securities not processed by CDSL.\n Please complete the necessary compliance before buying again.\nKindly contact 00000-0000000 for guidance.";
        /// <summary>
        /// Breaks its text with \n inside the literal rather than with Constants.Enter, giving two
        /// lines.
        /// </summary>
        public readonly static string DDPIEMF = "Please note that you have availed of the Margin Trading Facility (MTF) and\ncannot place your Buy/Sell orders in non-POA DDPI Securities.";
        /// <summary>
        /// A single line with no breaks, shown with the DDPITitle heading below.
        /// </summary>
        public readonly static string DDPIErrorMsg = "Pelralix has introduced new ADHOC deposit stratergies. For any enquries, please contact 00000-0000000";
        /// <summary>
        /// Heading shared by the DDPI messages above it.
        /// </summary>
        public readonly static string DDPITitle = "POA DDPI Securities";

        //New Attn Messages

        public readonly static string OrderSetting = "We request you to please take a note that if you wish to continue setting No EPIN order, You may incur additional charges for orders placed from non-internet trading channels (e.g. voice-based trades).";
        /// <summary>
        /// Three parts, with two Constants.Enter between each; the last part is the question that
        /// ends the text.
        /// </summary>
        public readonly static string OrderSettingConforirmWind = "If you wish to continue setting No EPIN order," + Constants.Enter + Constants.Enter +
                "You may incur additional charges for orders placed from non-internet trading channels (e.g. voice-based trades)." + Constants.Enter + Constants.Enter +
                "Do you wish to continue ?";

        /// <summary>
        /// Five numbered points, each followed by two Constants.Enter. The closing sentence of
        /// point 3 stands as its own paragraph before point 4, and point 5 has no separator after
        /// it.
        /// </summary>
        public readonly static string OrderSettingDisclaimer = "1. The centers where the nearest Stock Exchange Terminal is located are:" + Constants.Enter + Constants.Enter +
                "Ahmedabad, Bangalore, Chennai, Coimbatore, Hyderabad, Hubli, Indore, Jaipur, Kanpur, Kolkata, Mangalore, Mumbai, Nagpur, New Delhi, Ludhiana, Pune, Rajkot, Secunderabad & Vadodara over approximately 1200 locations. The α-terminals are located over approximately over 175+ locations." + Constants.Enter + Constants.Enter +
                "2. The calls handled by the executives do not require EPIN (electronic trading PIN). EPIN is required only in case of orders placed by you directly through User Interface (UI) namely TradeTiger or the mobile site – www.broker.example." + Constants.Enter + Constants.Enter +
                "3. You may decide whether to receive OR not receive orders generated through voice-based trades (without EPIN). Reception of voice-based orders other than IPO subscription is optional but by default the setting is turned on, i.e. reception of orders by voice is active." + Constants.Enter + Constants.Enter +
                "You may opt for the facility to refuse to receive voice-based orders, without EPIN, by making necessary changes in this User Interface setting option." + Constants.Enter + Constants.Enter +
                "4. The above Stock Exchange Terminals/α-terminals, TradeTiger and Website are mere access devices to our servers, thus the systems/usernames/ID/passwords are independent of individual terminals- implying that regardless of the terminal used, the activity in an account may be viewed and modified. The modifications carried out will apply for any/ all other terminals used." + Constants.Enter + Constants.Enter +
                "5. Order Modifications initiated without using the EPIN cannot be undone subsequently by a change in this UI setting.";
        #endregion

        #region Risk Disclosure on Derivatives

        public readonly static string SellCreditTitle = "Pelralix Sell-On-Credit Surrender Form";

        /// <summary>
        /// Heading for RiskDisclosure; the source line is kept separately in RiskDisclosureSource.
        /// </summary>
        public readonly static string RiskDisclosureTitle = "Information for Clients Practicing Short Selling";
        /// <summary>
        /// Four paragraphs, separated by two Constants.Enter each, with one more Constants.Enter
        /// after the last paragraph.
        /// </summary>
        public readonly static string RiskDisclosure = "In the event that the price of scrip being sold short rises instead of declining, there will be losses. As the price rises, the client will experience an adverse impact for their portfolio equity due the short position. After a certain point, the client faces the risk of losing all their account equity." + Constants.Enter + Constants.Enter +
                                                        "The risk of loss in shorting stocks can be substantial.  Every client who is interested in short selling in cash market in India should be aware that the market value of a short sale position enters as a debit to a client's account for marking purposes as soon as short sale transaction is activated." + Constants.Enter + Constants.Enter +
                                                        "If the said debit in a collective manner in the market is not adequately secured in the client's account, ongoing market movements may require this debit to be met by a call for additional collateral/ margin/ deposit in the client's account." + Constants.Enter + Constants.Enter +
                                                        "A failure to meet an initial of additional collateral/ margin/ deposit promptly may result in the forced closing-out of any open position and the charging of any financial losses to the client’s account."
                                                        + Constants.Enter;
        /// <summary>
        /// Kept apart from RiskDisclosure, so code that shows the disclosure text must add this
        /// line itself.
        /// </summary>
        public readonly static string RiskDisclosureSource = "Source: NSE/INVG/ 22074";

        #endregion

        #region Square Off messages
        /// <summary>
        /// This message will display when Square off All messages
        /// </summary>
        public readonly static string SquareOffAllMsg = "This action will square off all your open positions. Please confirm if all existing exposures in derivatives segment for CASH segment should be squared off." + Constants.Enter +
                "If yes, the system will be placing opposite Market orders for open positions for both Cash & Derivatives segment and cancel all pending orders."
                + Constants.Enter +
                "If you wish to place Square off Orders on priority; Click “No” and initiate square off orders. This field allows you to select your square off orders that you would like to execute over another. Based on following options you can direct or redirect your square off orders:" + Constants.Enter + Constants.Enter + " a) Exit Equities only – Placing square ORDER MARKET DAY for all the open position of Equities category of Securities.";

        /// <summary>
        /// This message will display when Square off selected messages
        /// </summary>
        public readonly static string SquareOffSelectedMsg = "This action will square off your selected positions. Please confirm if all existing exposures in derivatives segment should be squared off." + Constants.Enter +
                "If yes, the system will be placing opposite Market orders for open positions for both Cash & Derivatives segment and cancel all pending orders."
                + Constants.Enter +
                "If you wish to place Square off Orders on priority; Click “No” and initiate square off orders. This field allows you to select your square off orders that you would like to execute over another. Based on following options you can direct or redirect your square off orders:" + Constants.Enter + Constants.Enter + " a) Exit Equities only – Placing square ORDER MARKET DAY for all the open position of Equities category of Securities.";

        #endregion

        #region Stop EMF messages
        /// <summary>
        /// This message is used for emf activated account
        /// </summary>
        public readonly static string StopEMFActivateMsg = "Your Margin Trading plan has been already activated." + Constants.Enter + "To View your surrendered Margin Trading securities, please visit the Dashboard Blotter";
        /// <summary>
        /// Heading paired with StopEMFActivateMsg, whose two sentences are joined by a single
        /// Constants.Enter.
        /// </summary>
        public readonly static string StopEMFActivateTitle = "EMF Stopped";

        #endregion

        #region Regulatory messages

        /// <summary>
        /// This message is displayed for regulatory Notes
        /// </summary>
        public readonly static string ReguNoteMsg = "You may incur capital gain taxes on profits, when you sell investments." + Constants.Enter + "Your cost basis determines whether you have a profit on the investment. Your cost basis is the price you paid to acquire the investment, including fees and expenses.";

        /// <summary>
        /// This message is displayed for regulatory warning
        /// </summary>
        public readonly static string RegulatoryMsg = "- Investing entails the risk of capital loss." + Constants.Enter +
                "- We are updating the distributors to the products" + Constants.Enter +
                "- Mutual Fund does not offer guaranteed returns." + Constants.Enter +
                "- Kindly change your password in compliance with whatsapp messaging policy." + Constants.Enter +
                "- Positions initiated through Margin Funding" + Constants.Enter +
                "will attract interest max 36%";

        #endregion
        /// <summary>
        /// Nominee header.
        /// </summary>
        public readonly static string ImportNoteHeader = "Importance note:" + Constants.Enter + "Investors are requested to provide their Nominee details. Nominee should be in full name and ensure to provide below details and submit." + Constants.Enter + "1. Full name,\n2. Relationship,\n3. Date of Birth,\n4. Address.";

        /// <summary>
        /// This is the importance note for Nominee.
        /// </summary>
        public readonly static string ImportNoteMsg = "The Nominee(s) whose Name(Identity), Address (including Pincode and Country) and Guardian details (in case Nominee is minor) is mentioned above will receive all the assets held in this account in the event of my/our sudden deceasement, and none of the other person having any claims against and interest in such Asset(s).";

        #region Kyc messages
        /// <summary>
        /// Attention messages for ReKYC.
        /// </summary>
        public readonly static string AttentionReKYC = "Attention:" + Constants.Enter +
                                                       "The (Agreement) for availing the Non-Discretionary Advisory services has expired." + Constants.Enter +
                                                       "Post this date, your Non-Discretionary Advisory services will be temporarily stopped." + Constants.Enter + Constants.Enter +
                                                       "To avail these services again," + Constants.Enter +
                                                       "please complete KYC formalities again" + Constants.Enter +
                                                       "by visiting the centre/branch" + Constants.Enter + Constants.Enter +
                                                       "or contacting Relationship Manager.";

        /// <summary>
        /// This message is used for Pan field tooltip.
        /// </summary>
        public readonly static string PANToolTip = "The PAN of the applicant itself" + Constants.Enter +
                                                    "i.e. in case of joint holder, PAN needs to be provided for the first holder" + Constants.Enter +
                                                    "In case of other constitution account types" + Constants.Enter +
                                                    "like Private/Public Limited etc.," + Constants.Enter +
                                                    "the PAN of the corresponding company/" + Constants.Enter +
                                                    "organization needs to be provided";

        /// <summary>
        /// This message is used for Nominee field tooltip.
        /// </summary>
        public readonly static string NomineeToolTip = "Name of the nominee to be provided as in the government ID" + Constants.Enter +
                                                        "issued account should be in the name of the nominee or" +
                                                        " the guardian of nominee in case the nominee is a minor" + Constants.Enter +
                                                        "In case of other kinds of account in constitution, the nominee" +
                                                        " should be in the name of either" + Constants.Enter +
                                                        "company/firm/foundation/authorized signatory/functional head";

        /// <summary>
        /// This message is used for KYC field tooltip.
        /// </summary>
        public readonly static string KYCToolTip = "Check whether the client is KYC compliant or not" + Constants.Enter +
                                                    "and the Aadhar mapping status for client" + Constants.Enter +
                                                    "information is available on Pelralix Portal";

        /// <summary>
        /// This message is used for CKYC field tooltip.
        /// </summary>
        public readonly static string CKYCToolTip = "Check whether the client" + Constants.Enter +
                                                    "is CKYC compliant or not" + Constants.Enter +
                                                    "and the Aadhar mapping status for client" + Constants.Enter +
                                                    "information is available" + Constants.Enter +
                                                    "on Pelralix Portal";
        #endregion        

        #region Security Ban

        /// <summary>
        /// Text for banned securities.
        /// </summary>
        public readonly static string SecurityBAN = "This scrip is not allowed for trading. For more details, kindly refer to Exchange website";

        #endregion

        #region Investment Bracket

        /// <summary>
        /// This message is displayed for Investment Bracket Limit Exceeded
        /// </summary>
        public readonly static string InvstBracketNonPOAMsg = "You have reached 10% of your investment in the NON POA (incl. scrip with X sale restricted which can be sold in full) or illiquid securities." + Constants.Enter +
                    "Any Investment in these securities as detailed above can be sold only in full." + Constants.Enter +
                    "You can buy LIQ/LMM scrips, but these will also be affect your Investment Bracket limit." + Constants.Enter + Constants.Enter +
                    "Through this process, we are restricting you to buy further NON POA or illiquid securities as -" + Constants.Enter +
                    "a). If any trade in the scrip is 100% quantity is considered, such scrip will remain non POA regardless of your future Investment.";

        /// <summary>
        /// This message is displayed when the maximum allowable margin exposure limit is exceeded on square off
        /// </summary>
        public readonly static string SqOffAllMaxQtyMsg = "You have exceeded your maximum allowable margin exposure limit in Derivatives." + Constants.Enter +
                    "The Square Off on Incomplete Qty would modify your Open Orders to partially square off position to bring your net utilization within the allowable margin exposure limits." + Constants.Enter +
                    "Please modify and use the Square Off on Incomplete Qty option only incase of emergency" + Constants.Enter + Constants.Enter +
                    "as it would force modifies your Open Orders.";

        #endregion


        #region Annual Upload

        /// <summary>
        /// Annual upload error message.
        /// </summary>
        public readonly static string AnnualUploadErrorMsg = "Annual Upload operation failed. Please re-login after some time";

        #endregion

        #region Notes Bulk Order
        /// <summary>
        /// This message is used for indicating disclaimer in blk order screen.
        /// </summary>
        public readonly static string NotesBulkOrder = "Please note that any orders placed through non-internet trading channels (Website, VOS or Branch) and in all the exchanges will attract additional charges per order and is completely mandatory."
            + Constants.Enter + Constants.Enter + "Order placed through www.trade.broker.example or our mobile app are exempted from the above charges." + Constants.Enter + "Kindly note that 'Submit for Review' and 'For Approval' are not applicable for the channels mentioned above and is applicable only for scrips’ category list. These 2 service do not allow the initiation of the orders on your behalf through any of our trading channels."
            + Constants.Enter + Constants.Enter + "Thank You." + Constants.Enter;
        #endregion

        /// <summary>
        /// Messages specific to API
        /// </summary>
        public readonly static string APIErrorMsg = "For using API, EPIN is mandatory for Hardening or User Category from server.\n" +
                                            "Priamry Exchange for new user account, product eligibilty has been updated based on wef date.\n" +
                                            "Same product can be traded in exchange 1st - Login. Please contact support desk";

        /// <summary>
        /// This message is displayed for Nominee
        /// </summary>
        public readonly static string NomineeMsg = "Unable to fetch Nominee details now." + Constants.Enter + "Please contact Pelralix Client Servicing or Kindly try again later.";

        #region Link messages

        /// <summary>
        /// Builds the PAN Aadhaar link message for the given url.
        /// </summary>
        public static string GetPANAadhaarLinkMsg(string url)
        {
            // Returns five Constants.Enter followed by url. String concatenation treats a null url
            // as empty, so a null argument gives only the separators.
            return "" + Constants.Enter + "" + Constants.Enter + "" + Constants.Enter + "" + Constants.Enter + "" + Constants.Enter + "" + url + "";
        }

        /// <summary>
        /// Builds the sell on credit message for the given url.
        /// </summary>
        public static string GetSellCreditMsg(string url)
        {
            // Starts with Constants.BoldUnterLineSplit twice, then line breaks: six
            // Constants.Enter come before the url and five after it. A null url is concatenated as
            // empty, leaving only the markers and separators.
            return Constants.BoldUnterLineSplit + "" + Constants.BoldUnterLineSplit + Constants.Enter + Constants.Enter +
                "" + Constants.Enter +
                "" + Constants.Enter + Constants.Enter +
                "" + Constants.Enter +
                "" + url + "" + Constants.Enter + Constants.Enter +
                "" + Constants.Enter + Constants.Enter +
                "" + Constants.Enter;
        }

        #endregion

    }
}
