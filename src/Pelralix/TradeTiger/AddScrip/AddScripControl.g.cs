using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip {
    
    
    /// <summary>
    /// AddScripControl
    /// </summary>
    public partial class AddScripControl : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        private void BtnShowCur_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
           try
            {
                this.ChkSelectAllCur.IsChecked = false;
                global::System.Collections.Generic.IEnumerable<MarketWatchItem> tempInstrument = null;
                if (this.cmbInstrumentCurrency.SelectedIndex != -1)
                {
                    if (this.cmbScripCurrency.SelectedValue != null)
                    {
                        switch (this.cmbInstrumentCurrency.Items[this.cmbInstrumentCurrency.SelectedIndex].ToString().ToUpper(CultureInfo.CurrentCulture))
                        {
                            case "USDINR":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                else
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                break;
                            case "EURINR":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                else
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                break;
                            case "JPYINR":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                else
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                break;
                            case "GBPINR":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                else
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                break;
                            case "USD":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == "USD"
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == "USD"
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == "USD"
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == "USD"
                                                          orderby item.ScripName
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                else
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips == null) break;
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly == null) break;
                                        tempWeekly.AddRange(tempInstrument);
                                        tempInstrument = tempWeekly;
                                    }
                                }
                                break;
                            case "INR":
                                if (this.cmbScripCurrency.SelectedValue.ToString() == "INR")
                                {
                                    if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                    {
                                        if (this.currencyScripsPreMonthly != null)
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                    {
                                        if (this.currencyScrips != null)
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                    }
                                    else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                    {
                                        List<MarketWatchItem> tempWeekly = null;
                                        if (this.currencyScripsPreMonthly != null)
                                        {
                                            tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            tempWeekly = tempInstrument.ToList();
                                        }
                                        if (this.currencyScrips != null)
                                        {
                                            tempInstrument = (from item in this.currencyScrips.Values
                                                              where item.Underlying == this.cmbInstrumentCurrency.SelectedValue.ToString()
                                                              orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                              select new MarketWatchItem(item));
                                            if (tempWeekly != null)
                                            {
                                                tempWeekly.AddRange(tempInstrument);
                                                tempInstrument = tempWeekly;
                                            }
                                        }
                                    }
                                }
                                else if (this.cmbExpiryCurrency.SelectedIndex == 0)
                                {
                                    if (this.currencyScripsPreMonthly != null)
                                        tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                }
                                else if (this.cmbExpiryCurrency.SelectedIndex == 1)
                                {
                                    if (this.currencyScrips != null)
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                }
                                else if (this.cmbExpiryCurrency.SelectedIndex == 2)
                                {
                                    List<MarketWatchItem> tempWeekly = null;
                                    if (this.currencyScripsPreMonthly != null)
                                    {
                                        tempInstrument = (from item in this.currencyScripsPreMonthly.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        tempWeekly = tempInstrument.ToList();
                                    }
                                    if (this.currencyScrips != null)
                                    {
                                        tempInstrument = (from item in this.currencyScrips.Values
                                                          where item.Underlying == this.cmbScripCurrency.SelectedValue.ToString()
                                                          orderby item.ScripName, item.ExpiryDate, item.StrikePrice
                                                          select new MarketWatchItem(item));
                                        if (tempWeekly != null)
                                        {
                                            tempWeekly.AddRange(tempInstrument);
                                            tempInstrument = tempWeekly;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                this.lvwCurrencyScrips.ItemsSource = null;
                this.lvwCurrencyScrips.ItemsSource = tempInstrument;
                if (this.lvwCurrencyScrips.Items.Count == 1)
                {
                    this.lvwCurrencyScrips.SelectAll();
                }
                this.txtShowCur.Text = string.Empty;
            }
           catch (global::System.ArgumentOutOfRangeException ex)
           {
               GeneralEvents.Reference.InvokeApplicationProcessException(this,
                        new ApplicationExceptionEventArgs("10216", ex.Message, "Error", ex.StackTrace));
           }
           catch (global::System.NotSupportedException ex)
           {
               GeneralEvents.Reference.InvokeApplicationProcessException(this,
                        new ApplicationExceptionEventArgs("10216", ex.Message, "Error", ex.StackTrace));
           }
           catch (global::System.Exception ex)
           {
               GeneralEvents.Reference.InvokeApplicationProcessException(this,
                        new ApplicationExceptionEventArgs("10216", ex.Message, "Error", ex.StackTrace));
           }
        }
    }
}
