/*
 * Holds one order as mostly text fields and checks it against scrip master data and the logged-in
 * user. ValidateOrder turns the exchange name into an exchange code and a segment code, then picks
 * one of three exchange groups. In each group it builds a token key from the script name and,
 * depending on the group, the expiry, strike price and CEorPE. Two of the groups fetch the scrip
 * to test the quantity against its lot size. Depending on the group, it also checks the side, the
 * action, the order price against the trigger, and whether the customer belongs to the current
 * user. Each failed check appends a message to Error and sets ErrorFlag, and it often clears
 * OrderQty or CustomerID.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class OrderFormat
    {
        /// <summary>
        /// Only ValidateOrder sets this to true, on any failed check. That method never turns it
        /// from true back to false, so an object validated twice keeps an earlier failure.
        /// </summary>
        private bool _errorFlag = false;
        /// <summary>
        /// ValidateOrder derives both the exchange code and the segment code from this one value,
        /// and passes it unchanged to the scrip lookup.
        /// </summary>
        private string _exchangeName;
        private string _scriptName;
        private string _segment;
        private string _expiryDate;
        private string _strikePrice;
        /// <summary>
        /// When StrikePrice is empty, an empty value or ErrorMgg[1374] here makes ValidateOrder
        /// build the short token key without strike and CEorPE. In the first exchange group, it
        /// also gates the order-price-versus-trigger checks.
        /// </summary>
        private string _ceorPE;
        private string _orderPrice;
        /// <summary>
        /// ValidateOrder replaces an empty trigger with ErrorMgg[1374] before any comparison with
        /// the order price.
        /// </summary>
        private string _triggerPrice;
        /// <summary>
        /// In the first two exchange groups this must equal ErrorMgg[7230], [7233], [7238] or
        /// [7646]. The value also decides in which direction the order price is compared with the
        /// trigger.
        /// </summary>
        private string _bUYorSELL;
        /// <summary>
        /// Many failed checks set this to 0, so after a failed validation it may no longer hold the
        /// entered quantity.
        /// </summary>
        private int _orderQty = 0;
        private string _action;
        /// <summary>
        /// Failure messages are appended here with no separator and never cleared, so repeated
        /// validation keeps adding text. A null start is fine, because C# string concatenation
        /// treats null as empty.
        /// </summary>
        private string _error;
        private string _sheruid;
        private string _rmsConfirm;
        private string _exchageConfirmation;
        private string _tradeConfirm;
        private int _exceuteQuantity = 0;
        private double _excecutePrice = 0;
        /// <summary>
        /// Compared with the login ID or with the branch client list. ValidateOrder clears it to an
        /// empty string when no match is found.
        /// </summary>
        private string _customerID;

        #region ---------------Property---------------
        ///<summary>
        /// ErrorFlag Property
        ///</summary>
        public bool ErrorFlag
        {
            get { return _errorFlag; }
            set { _errorFlag = value; }
        }


        ///<summary>
        /// ExchangeName Property
        ///</summary>
        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        ///<summary>
        /// ScriptName Property
        ///</summary>
        public string ScriptName
        {
            get { return _scriptName; }
            set { _scriptName = value; }
        }

        ///<summary>
        /// Segment Property
        ///</summary>
        public string Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

        ///<summary>
        /// ExpiryDate Property
        ///</summary>
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        ///<summary>
        /// StrikePrice Property
        ///</summary>
        public string StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }

        ///<summary>
        /// CEorPE Property
        ///</summary>
        public string CEorPE
        {
            get { return _ceorPE; }
            set { _ceorPE = value; }
        }


        ///<summary>
        /// OrderPrice Property
        ///</summary>
        public string OrderPrice
        {
            get { return _orderPrice; }
            set { _orderPrice = value; }
        }

        ///<summary>
        /// TriggerPrice Property
        ///</summary>
        public string TriggerPrice
        {
            get { return _triggerPrice; }
            set { _triggerPrice = value; }
        }

        ///<summary>
        /// BUYorSELL Property
        ///</summary>
        public string BUYorSELL
        {
            get { return _bUYorSELL; }
            set { _bUYorSELL = value; }
        }

        ///<summary>
        /// OrderQty Property
        ///</summary>
        public int OrderQty
        {
            get { return _orderQty; }
            set { _orderQty = value; }
        }

        ///<summary>
        /// Action Property
        ///</summary>
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        ///<summary>
        /// Error Property
        ///</summary>
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        ///<summary>
        /// ExcelSheruid Property
        ///</summary>
        public string ExcelSheruid
        {
            get { return _sheruid; }
            set { _sheruid = value; }
        }

        ///<summary>
        /// RmsConfirm Property
        ///</summary>
        public string RmsConfirm
        {
            get { return _rmsConfirm; }
            set { _rmsConfirm = value; }
        }

        ///<summary>
        /// ExchageConfirmation Property
        ///</summary>
        public string ExchageConfirmation
        {
            get { return _exchageConfirmation; }
            set { _exchageConfirmation = value; }
        }

        ///<summary>
        /// TradeConfirm Property
        ///</summary>
        public string TradeConfirm
        {
            get { return _tradeConfirm; }
            set { _tradeConfirm = value; }
        }


        ///<summary>
        /// ExceuteQuantity Property
        ///</summary>
        public int ExceuteQuantity
        {
            get { return _exceuteQuantity; }
            set { _exceuteQuantity = value; }
        }

        ///<summary>
        /// ExcecutePrice Property
        ///</summary>
        public double ExcecutePrice
        {
            get { return _excecutePrice; }
            set { _excecutePrice = value; }
        }

        ///<summary>
        /// CustomerID Property
        ///</summary>
        public string CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        #endregion
        public OrderFormat()
        {
        }
        /// <summary>
        /// Returns an empty string, so showing an order through ToString displays no field values.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Works on the order passed in rather than on this instance, writes the results into that
        /// order's fields and returns it. Checks run one after another and do not stop at the first
        /// failure, so a single call can append several messages. If the exchange code is non-empty
        /// but lies outside the three handled groups, no checks run and no error is set.
        /// </summary>
        public OrderFormat ValidateOrder(OrderFormat order)
        {
            CommScripMaster cashScrip = null;
            DerScripMaster myScrip = null;
            string keyToUse = "";
            // Both codes come from the same exchange name. An empty exchange code leads to the
            // unknown-exchange error and an empty segment code to the segment error; in either
            // case no further checks run.
            string exchange = ConstantMembers.ExchangeHash(order.ExchangeName);
            string segment = ConstantMembers.SegmentHash(order.ExchangeName);
            if (!string.IsNullOrEmpty(exchange))
            {
                if (string.IsNullOrEmpty(segment))
                {
                    order.Error = order.Error + (Strings.ErrorMgg[7250]);
                    order.RmsConfirm = Strings.ErrorMgg[7289];
                    order.ErrorFlag = true;
                }
                else
                {
                    // Counts the customer matches found for the current user; only whether it
                    // stays at zero matters.
                    int validSeg = 0;

                    // In the first group, the key can include expiry, strike and CEorPE, and the
                    // scrip is read as a DerScripMaster with a board lot.
                    if ((exchange == Strings.ErrorMgg[3022] || exchange == Strings.ErrorMgg[3089]))
                    {
                        // && binds tighter than ||, so the short key ScriptName + ErrorMgg[6437] +
                        // ExpiryDate is used when StrikePrice is empty and CEorPE is empty or
                        // ErrorMgg[1374]. Otherwise all four parts are joined with ErrorMgg[6437].
                        // For example, script X, expiry E, strike S and CEorPE C become X, E, S
                        // and C with that separator between each.
                        if (string.IsNullOrEmpty(order.StrikePrice) && string.IsNullOrEmpty(order.CEorPE) || string.IsNullOrEmpty(order.StrikePrice) && order.CEorPE == Strings.ErrorMgg[1374])
                            keyToUse = ConstantMembers.GetToken(exchange, order.ScriptName + Strings.ErrorMgg[6437] + order.ExpiryDate);
                        else
                            keyToUse = ConstantMembers.GetToken(exchange, string.Concat(new string[] { order.ScriptName, Strings.ErrorMgg[6437], order.ExpiryDate, Strings.ErrorMgg[6437], order.StrikePrice, Strings.ErrorMgg[6437], order.CEorPE }));

                        // When no token exists for the key, the message depends on whether an
                        // expiry was given. The scrip is not fetched, so none of the later checks
                        // in this group run, including the customer check.
                        if (string.IsNullOrEmpty(keyToUse))
                        {
                            if (string.IsNullOrEmpty(order.ExpiryDate))
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7300]);
                                order.RmsConfirm = Strings.ErrorMgg[7289];
                                order.ExchageConfirmation = Strings.ErrorMgg[7407];
                                order.TradeConfirm = Strings.ErrorMgg[7289];
                                order.ErrorFlag = true;
                            }
                            else
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7474]);
                                order.RmsConfirm = Strings.ErrorMgg[7289];
                                order.ExchageConfirmation = Strings.ErrorMgg[7289];
                                order.TradeConfirm = Strings.ErrorMgg[7289];
                                order.ErrorFlag = true;
                            }
                        }
                        else
                        {
                            // The lookup takes the raw exchange name, while GetToken above took
                            // the exchange code.
                            myScrip = ((DerScripMaster)MarketData.FetchScrip(order.ExchangeName, keyToUse));
                            // Quantity must be a whole number of board lots. With a lot of 50, 120
                            // % 50 = 20 fails and the lot size is appended to the message, while
                            // 100 % 50 = 0 passes.
                            if (((int)order.OrderQty) % myScrip.BOARDLOTQTY != 0)
                            {
                                order.Error = order.Error + ((Strings.ErrorMgg[7561] + myScrip.BOARDLOTQTY.ToString()));

                                order.OrderQty = 0;

                                order.ErrorFlag = true;
                            }

                            // Zero passes the modulo test above, since 0 % 50 = 0, so a zero
                            // quantity is caught here, but only when the board lot is positive.
                            if (myScrip.BOARDLOTQTY > 0)
                            {
                                //'Validation for Order Qty
                                if (((int)order.OrderQty) == 0)
                                {
                                    order.Error = order.Error + ((Strings.ErrorMgg[7561] + myScrip.BOARDLOTQTY.ToString()));

                                    order.OrderQty = 0;

                                    order.ErrorFlag = true;
                                }
                            }


                            if (string.IsNullOrEmpty(order.TriggerPrice))
                            {
                                order.TriggerPrice = Strings.ErrorMgg[1374];
                            }

                            //'Validation for order price
                            if (!string.IsNullOrEmpty(order.CEorPE))
                            {
                                if ((order.OrderPrice != Strings.ErrorMgg[1374]))
                                {
                                    // Sides ErrorMgg[7230] and [7233] reject an order price above
                                    // the trigger with ErrorMgg[7649], and [7646] and [7238]
                                    // reject one below it with ErrorMgg[7754]. For example, under
                                    // 7230 an order at 105 with a trigger of 100 fails. If either
                                    // price is 0 or less, no comparison is made.
                                    if ((order.BUYorSELL == Strings.ErrorMgg[7230]))
                                    {
                                        if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) > Convert.ToDouble(order.TriggerPrice))
                                        {
                                            order.Error = order.Error + (Strings.ErrorMgg[7649]);
                                            order.OrderQty = 0;
                                            order.ErrorFlag = true;
                                        }
                                    }
                                    else if ((order.BUYorSELL == Strings.ErrorMgg[7646]))
                                    {
                                        if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) < Convert.ToDouble(order.TriggerPrice))
                                        {
                                            order.Error = order.Error + (Strings.ErrorMgg[7754]);
                                            order.OrderQty = 0;
                                            order.ErrorFlag = true;
                                        }
                                    }
                                    else if ((order.BUYorSELL == Strings.ErrorMgg[7233]))
                                    {
                                        if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) > Convert.ToDouble(order.TriggerPrice))
                                        {
                                            order.Error = order.Error + (Strings.ErrorMgg[7649]);
                                            order.OrderQty = 0;
                                            order.ErrorFlag = true;
                                        }

                                    }
                                    else if ((order.BUYorSELL == Strings.ErrorMgg[7238]))
                                    {
                                        if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0)
                                        {
                                            if (Convert.ToDouble(order.OrderPrice) < Convert.ToDouble(order.TriggerPrice))
                                            {
                                                order.Error = order.Error + (Strings.ErrorMgg[7754]);
                                                order.OrderQty = 0;
                                                order.ErrorFlag = true;
                                            }
                                        }

                                    }
                                }
                            }

                            // The nested != tests require the side to match one of the four known
                            // values; anything else, null included, gets ErrorMgg[7851].
                            if ((order.BUYorSELL != Strings.ErrorMgg[7646]))
                            {
                                if ((order.BUYorSELL != Strings.ErrorMgg[7233]))
                                {
                                    if ((order.BUYorSELL != Strings.ErrorMgg[7238]))
                                    {
                                        if ((order.BUYorSELL != Strings.ErrorMgg[7230]))
                                        {
                                            order.Error = order.Error + (Strings.ErrorMgg[7851]);
                                            order.OrderQty = 0;
                                            order.ErrorFlag = true;
                                        }
                                    }
                                }
                            }

                            // This group requires Action to be ErrorMgg[7930]. The second group
                            // compares with ErrorMgg[8218] but reports the same ErrorMgg[7937]
                            // text.
                            if (order.Action != (Strings.ErrorMgg[7930]))
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7937]);
                                order.OrderQty = 0;
                                order.ErrorFlag = true;
                            }

                            // An empty trigger was already replaced with ErrorMgg[1374] before the
                            // price checks above.
                            if (string.IsNullOrEmpty(order.TriggerPrice))
                            {
                                order.TriggerPrice = Strings.ErrorMgg[1374];

                            }
                            validSeg = 0;
                            Constants.User isUserY = UserInfo.UserId;
                            // A CLIENT user may only validate an order whose CustomerID equals
                            // their own login ID, and a BRANCH user one whose customer appears in
                            // ClientList. Any other user type leaves the count at 0 and always
                            // fails this check.
                            switch (isUserY)
                            {
                                case Constants.User.CLIENT:
                                    if ((UserInfo.LoginID == order.CustomerID))
                                    {
                                        validSeg++;
                                    }

                                    break;
                                case Constants.User.BRANCH:
                                    foreach (AdminUserInfo adUserInfo in UserInfo.ClientList)
                                    { 
                                        if ((adUserInfo.CustomerID == order.CustomerID))
                                        {
                                            validSeg++;
                                        }

                                    }

                                    break;
                                default:
                                    break;
                            }// case User

                            // On a customer mismatch, the customer ID is cleared but the quantity
                            // is kept.
                            if (validSeg == 0)
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7998]);
                                order.CustomerID = "";
                                order.ErrorFlag = true;
                            }
                        }
                    }
                    else if ((exchange == Strings.ErrorMgg[2994] || exchange == Strings.ErrorMgg[3006]))
                    {

                        // In the second group, the token key is the script name alone and no scrip
                        // is fetched, so there is no lot-size check, only the zero-quantity check
                        // below.
                        keyToUse = ConstantMembers.GetToken(exchange, order.ScriptName);
                        // ExchageConfirmation, TradeConfirm and ExcelSheruid get ErrorMgg[8108]
                        // whether or not a token is found; only the missing-token path also sets
                        // RmsConfirm, the error text and ErrorFlag.
                        if (string.IsNullOrEmpty(keyToUse))
                        {
                            order.Error = order.Error + (Strings.ErrorMgg[8069]);
                            order.RmsConfirm = Strings.ErrorMgg[7289];
                            order.ExchageConfirmation = Strings.ErrorMgg[8108];
                            order.TradeConfirm = Strings.ErrorMgg[8108];
                            order.ExcelSheruid = Strings.ErrorMgg[8108];
                            order.ErrorFlag = true;
                        }
                        else
                        {
                            order.ExchageConfirmation = Strings.ErrorMgg[8108];
                            order.TradeConfirm = Strings.ErrorMgg[8108];
                            order.ExcelSheruid = Strings.ErrorMgg[8108];
                        }

                        // The same four sides are allowed as in the first group, but an unknown
                        // side is reported with ErrorMgg[8117] here.
                        if ((order.BUYorSELL != Strings.ErrorMgg[7230]))
                        {
                            if ((order.BUYorSELL != Strings.ErrorMgg[7646]))
                            {
                                if ((order.BUYorSELL != Strings.ErrorMgg[7233]))
                                {
                                    if ((order.BUYorSELL != Strings.ErrorMgg[7238]))
                                    {
                                        order.Error = order.Error + (Strings.ErrorMgg[8117]);
                                        order.OrderQty = 0;
                                        order.ErrorFlag = true;
                                    }
                                }
                            }
                        }
                        // Unlike the first group, these checks run even when no token was found.
                        if ((order.Action != Strings.ErrorMgg[8218]))
                        {
                            order.Error = order.Error + (Strings.ErrorMgg[7937]);
                            order.OrderQty = 0;
                            order.ErrorFlag = true;
                        }

                        // This check needs no lot size: any zero quantity is rejected with
                        // ErrorMgg[8223].
                        if ((order.OrderQty == 0))
                        {
                            order.Error = order.Error + (Strings.ErrorMgg[8223]);
                            order.OrderQty = 0;
                            order.ErrorFlag = true;
                        }

                        if (string.IsNullOrEmpty(order.TriggerPrice))
                        {
                            order.TriggerPrice = Strings.ErrorMgg[1374];

                        }
                        if ((order.BUYorSELL == Strings.ErrorMgg[7230]))
                        {
                            if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) > Convert.ToDouble(order.TriggerPrice))
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7649]);
                                order.OrderQty = 0;
                                order.ErrorFlag = true;
                            }
                        }
                        else if ((order.BUYorSELL == Strings.ErrorMgg[7646]))
                        {
                            if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) < Convert.ToDouble(order.TriggerPrice))
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7754]);
                                order.OrderQty = 0;
                                order.ErrorFlag = true;
                            }
                        }
                        else if ((order.BUYorSELL == Strings.ErrorMgg[7233]))
                        {
                            if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0 && Convert.ToDouble(order.OrderPrice) > Convert.ToDouble(order.TriggerPrice))
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7649]);
                                order.OrderQty = 0;
                                order.ErrorFlag = true;
                            }

                        }
                        else if ((order.BUYorSELL == Strings.ErrorMgg[7238]))
                        {
                            if (Convert.ToDouble(order.OrderPrice) > 0 && Convert.ToDouble(order.TriggerPrice) > 0)
                            {
                                if (Convert.ToDouble(order.OrderPrice) < Convert.ToDouble(order.TriggerPrice))
                                {
                                    order.Error = order.Error + (Strings.ErrorMgg[7754]);
                                    order.OrderQty = 0;
                                    order.ErrorFlag = true;
                                }
                            }

                        }

                        // Same customer ownership rule as in the first group, applied here whether
                        // or not the token was found.
                        validSeg = 0;
                        Constants.User isUserOp = UserInfo.UserId;
                        switch (isUserOp)
                        {
                            case Constants.User.CLIENT:
                                if ((UserInfo.LoginID == order.CustomerID))
                                {
                                    validSeg++;
                                }

                                break;
                            case Constants.User.BRANCH:
                                foreach (AdminUserInfo adUserInfo in UserInfo.ClientList)
                                { 
                                    if ((adUserInfo.CustomerID == order.CustomerID))
                                    {
                                        validSeg++;
                                    }
                                }

                                break;
                            default:
                                break;
                        }// case User                         
                        if (validSeg == 0)
                        {
                            order.Error = order.Error + (Strings.ErrorMgg[7998]);
                            order.CustomerID = "";
                            order.ErrorFlag = true;
                        }
                    }
                    ////***********************************FOR CASH MARKETS*********************************
                    else if ((exchange == Strings.ErrorMgg[3114] || exchange == Strings.ErrorMgg[3161]))
                    {
                        // In the third group, the key is the script name plus ErrorMgg[6437] plus
                        // the expiry, and the scrip is read as a CommScripMaster.
                        keyToUse = ConstantMembers.GetToken(exchange, order.ScriptName + Strings.ErrorMgg[6437] + order.ExpiryDate);
                        if (string.IsNullOrEmpty(keyToUse))
                        {
                            order.Error = order.Error + (Strings.ErrorMgg[8296]);
                            order.RmsConfirm = Strings.ErrorMgg[7289];
                            order.ExchageConfirmation = Strings.ErrorMgg[7289];
                            order.TradeConfirm = Strings.ErrorMgg[8108];
                            order.ExcelSheruid = Strings.ErrorMgg[8108];
                            order.ErrorFlag = true;
                        }
                        else
                        {
                            cashScrip = (CommScripMaster)MarketData.FetchScrip(order.ExchangeName, keyToUse);
                            // These two fields get ErrorMgg[8108] before the lot check, so they
                            // keep that value even when later checks fail.
                            order.TradeConfirm = Strings.ErrorMgg[8108];
                            order.ExcelSheruid = Strings.ErrorMgg[8108];
                            // Only the LotSize multiple and the customer are checked in this
                            // group; side, action and prices are not. For example, a LotSize of 25
                            // accepts 75 but rejects 80, since 80 % 25 = 5.
                            if (order.OrderQty % cashScrip.LotSize != 0)
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7561] + cashScrip.LotSize.ToString());

                                order.OrderQty = 0;

                                order.ErrorFlag = true;
                            }

                            // Same customer ownership rule as in the other groups.
                            validSeg = 0;
                            Constants.User isUserC = UserInfo.UserId;
                            switch (isUserC)
                            {
                                case Constants.User.CLIENT:
                                    if ((UserInfo.LoginID == order.CustomerID))
                                    {
                                        validSeg++;
                                    }

                                    break;
                                case Constants.User.BRANCH:
                                    foreach (AdminUserInfo adUserInfo in UserInfo.ClientList)
                                    { 
                                        if ((adUserInfo.CustomerID == order.CustomerID))
                                        {
                                            validSeg++;
                                        }

                                    }

                                    break;
                                default:
                                    break;
                            }// case User

                            if (validSeg == 0)
                            {
                                order.Error = order.Error + (Strings.ErrorMgg[7998]);
                                order.CustomerID = "";
                                order.ErrorFlag = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // For an unknown exchange the status text is written into RmsConfirm, and the
                // original price is kept.
                order.Error = order.Error + (Strings.ErrorMgg[8357]);
                order.RmsConfirm = Strings.ErrorMgg[7289];
                order.ErrorFlag = true;
            }

            if (!string.IsNullOrEmpty(exchange))
            {
                if (!string.IsNullOrEmpty(segment))
                {
                    if (!string.IsNullOrEmpty(keyToUse))
                    {
                        if (!order.ErrorFlag)
                            order.ErrorFlag = false;
                    }
                }
            }
            // Returns the argument itself. A false ErrorFlag here means no check failed in this
            // call, but only if the flag was false on entry.
            return order;
        }
    }
}
