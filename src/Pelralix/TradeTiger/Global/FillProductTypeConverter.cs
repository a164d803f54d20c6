/*
 * Builds the list of product types offered for an order. It works from the exchange in the first
 * binding value, the user type, and the settings singletons for each exchange. PowerBroker users
 * get one set of rules and all other user types another. In every non-empty result Investment
 * comes first, followed by BigTrade, BigTradePlus and EMF as the settings allow. Errors are
 * logged, and whatever was collected so far is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Global
{
    public class FillProductTypeConverter : IMultiValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
			// A fresh list is made on each call. It is returned even when empty, for instance for
			// an exchange that has no case in the non-PowerBroker switch.
			List<ProductType> lstScrips = new List<ProductType>();

            try
            {
                Exchange currentExchange;
                AdvOrderType advOrderType;
                // TryParse works on the text, so a value may be an Exchange or its name. On
                // failure the out variable keeps the enum's default value and nothing throws. A
                // null values[0] does throw on ToString, and the catch then returns the empty
                // list.
                Enum.TryParse(values[0].ToString(), out currentExchange);
                Enum.TryParse(values[1].ToString(), out advOrderType);

                // The user type is read from MultiBrokerSetting here. The non-PowerBroker NSEFO
                // branch reads it again to tell Normal users from DNTExecutive users.
                if (MultiBrokerSetting.Instance.UserType == Constants.UserType.PowerBroker)
                {
                    switch (currentExchange)
                    {
                        case Exchange.NSEFO:
                            // A PowerBroker user on NSEFO gets Investment and BigTradePlus only
                            // when EC applies to all. Otherwise the list stays empty.
                            if (ECWatchSetting.Instance.IsECApplicableToAll)
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTradePlus });
                            }

                            break;
                        
                        case Exchange.BSEFO:
                            lstScrips.AddRange(new[] { ProductType.Investment});
                            break;
                        
                        case Exchange.NSE:
                        case Exchange.BSE:
                            // Operator precedence makes this (NSE and the NSE big-trade setting)
                            // or (BSE and the BSE big-trade setting), so each exchange consults
                            // only its own setting. For example, NSE with big trade on and both EC
                            // watch flags on gives Investment, BigTrade, BigTradePlus and EMF.
                            if (currentExchange == Exchange.NSE && NSESetting.Instance.IsBigTradeApplicable
                                || currentExchange == Exchange.BSE && BSESetting.Instance.IsBigTradeApplicable)
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }

                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }
                            }
                            else
                            {
                                // Without BigTrade, the list still gets BigTradePlus and EMF when
                                // their flags are set. For example, with only EMF set it holds
                                // Investment and EMF.
                                lstScrips.AddRange(new[] { ProductType.Investment});

                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }

                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }


                            }
                            break;

                        // For PowerBroker users, any other exchange, such as MCX, gives Investment
                        // and BigTrade whatever the settings say.
                        default:
                            lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                            break;
                    }
                }
                else
                {

                    // These are the rules for every non-PowerBroker user. An exchange with no case
                    // here leaves the list empty.
                    switch (currentExchange)
                    {
                        case Exchange.NSE:
                            // This has the same shape as the PowerBroker NSE branch. BigTrade
                            // needs the NSE setting, while BigTradePlus and EMF depend on the EC
                            // watch flags alone.
                            if (NSESetting.Instance.IsBigTradeApplicable)
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }
                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }
                            }
                            else
                            {


                                lstScrips.AddRange(new[] { ProductType.Investment });
                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }

                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }

                            }
                            break;
                        case Exchange.BSE:
                            // Mirrors the NSE branch but reads BSESetting for BigTrade.
                            if (BSESetting.Instance.IsBigTradeApplicable)
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }
                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                                if (ECWatchSetting.Instance.IsBigTradePlusApplicable)
                                {
                                    lstScrips.Add(ProductType.BigTradePlus);
                                }
                                if (ECWatchSetting.Instance.IsEMFApplicable)
                                {
                                    lstScrips.Add(ProductType.EMF);
                                }
                            }
                            break;
                        case Exchange.NSEFO:

                            // BigTradePlus is offered to Normal users when the NSEFO setting
                            // allows it, and to DNTExecutive users when NSEFutOptSetting allows
                            // it. Any other user type gets Investment only.
                            if (
                                (Pelralix.TradeTiger.Global.MultiBrokerSetting.Instance.UserType ==
                                 Constants.UserType.Normal &&
                                 NSEFOSetting.Instance.IsBigTradePlusApplicable) ||
                                (Pelralix.TradeTiger.Global.MultiBrokerSetting.Instance.UserType ==
                                 Constants.UserType.DNTExecutive &&
                                 NSEFutOptSetting.Instance.IsBigTradePlusApplicable))
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTradePlus });
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                            }
                            break;

                        case Exchange.BSEFO:
                            // BSEFO gives Investment only.
                            lstScrips.AddRange(new[] { ProductType.Investment});
                            break;
                        case Exchange.MCX:
                            // BigTrade needs both the commodity key in the user options dictionary
                            // and the MCX setting. Without that key, only Investment is offered.
                            if (UserInfo.dicUserOption.ContainsKey(Constants.COMMODITYSETTING))
                            {
                                if (MCXSetting.Instance.IsBigTradeApplicable)
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                }
                                else
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment});
                                }
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                            }

                            // BigTradePlus on MCX depends only on MCXSetting and is appended after
                            // either branch. For example, the result can be Investment, BigTrade
                            // and BigTradePlus.
                            if (MCXSetting.Instance.IsBigTradePlusApplicable)
                            {
                                lstScrips.Add(ProductType.BigTradePlus);
                            }
                            break;
                        case Exchange.NCDEX:
                            // NCDEX, NSECURR and MCXCURR follow the MCX pattern, but without a
                            // BigTradePlus step. The user-option key must exist and the exchange's
                            // setting must allow BigTrade.
                            if (UserInfo.dicUserOption.ContainsKey(Constants.NCDEXSETTING))
                            {
                                if (NCDEXSetting.Instance.IsBigTradeApplicable)
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                }
                                else
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment});
                                }
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                            }
                            break;
                        case Exchange.NSECURR:
                            if (UserInfo.dicUserOption.ContainsKey(Constants.CURRENCYSETTING))
                            {
                                if (NSECURSetting.Instance.IsBigTradeApplicable)
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                }
                                else
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment});
                                }
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                            }
                            break;
                        case Exchange.MCXCURR:
                            if (UserInfo.dicUserOption.ContainsKey(Constants.MCXCURRSETTING))
                            {
                                if (MCXCURSetting.Instance.IsBigTradeApplicable)
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment, ProductType.BigTrade });
                                }
                                else
                                {
                                    lstScrips.AddRange(new[] { ProductType.Investment});
                                }
                            }
                            else
                            {
                                lstScrips.AddRange(new[] { ProductType.Investment});
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                
                // Items are added in place, so an exception thrown partway, such as from a
                // settings singleton, leaves the items already added in the returned list.
                GALog.LogE(GeneralEvents.Reference, "Error in FillProductTypeConverter: ", ex.Message + " - " + ex.StackTrace);
            }
            return lstScrips;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
