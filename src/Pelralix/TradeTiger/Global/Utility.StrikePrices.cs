/*
 * Finds the derivative contracts listed for a symbol and expiry, either all of them or a band
 * around a chosen strike. Both methods pick one of five scrip masters in MarketData by matching
 * the exchange against two StringTable entries per master. They keep the rows whose Name and
 * ExpiryDate match, copy them into StrikePriceDetails and sort them by strike. GetStrikePriceRange
 * then finds an anchor row for the given strike and gathers rows on either side of it, stepping
 * two rows at a time. Errors are logged through GeneralEvents and turned into a null result.
 */
using A;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Returns every contract for the symbol and expiry on the chosen exchange, ordered by
        /// strike price.
        /// </summary>
        public static List<StrikePriceDetails> GetStrikePrices(string exchange, string symbol, string expiry)
        {
            try
            {
                // A missing symbol or expiry gives null, while an exchange that matches no branch
                // gives an empty list, so callers see two different "nothing" results.
                if (string.IsNullOrEmpty(expiry) || string.IsNullOrEmpty(symbol)) return null;
                // Calling Values.ToList() copies the master's values into a list before filtering,
                // so the query runs over that list and not over the live collection.
                if (exchange == StringTable.Get(9347) || exchange == StringTable.Get(20480))
                    return MarketData.NFScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                if (exchange == StringTable.Get(9352) || exchange == StringTable.Get(20498))
                    return MarketData.BFScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                if (exchange == StringTable.Get(8799) || exchange == StringTable.Get(20527))
                    return MarketData.NRScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                if (exchange == StringTable.Get(8804) || exchange == StringTable.Get(20542))
                    return MarketData.RMScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                // This branch fills FutOption from the row's FutOption, where the other four
                // branches use OptionType.
                if (exchange == StringTable.Get(9357) || exchange == StringTable.Get(20509))
                    return MarketData.MXScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.FutOption }).OrderBy(e => e.StrikePrice).ToList();
                return new List<StrikePriceDetails>();
            }
            catch (Exception ex)
            {
                // Any exception is logged under a StringTable message and reported as null, the
                // same result as missing arguments.
                GeneralEvents.Reference.Error(StringTable.Get(107874), ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a band of rows around strikePrice, whose width is set by strikeRange and which
        /// is sorted by strike. Unlike GetStrikePrices, it does not check for an empty symbol or
        /// expiry, and an unknown exchange gives null.
        /// </summary>
        public static List<StrikePriceDetails> GetStrikePriceRange(string exchange, string symbol, string expiry, string strikePrice, float strikeRange)
        {
            try
            {
                List<StrikePriceDetails> dataSource;
                if (exchange == StringTable.Get(9347) || exchange == StringTable.Get(20480))
                    dataSource = MarketData.NFScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                else if (exchange == StringTable.Get(9352) || exchange == StringTable.Get(20498))
                    dataSource = MarketData.BFScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                else if (exchange == StringTable.Get(8799) || exchange == StringTable.Get(20527))
                    dataSource = MarketData.NRScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                else if (exchange == StringTable.Get(8804) || exchange == StringTable.Get(20542))
                    dataSource = MarketData.RMScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.OptionType }).OrderBy(e => e.StrikePrice).ToList();
                else if (exchange == StringTable.Get(9357) || exchange == StringTable.Get(20509))
                    dataSource = MarketData.MXScripmaster.Values.ToList().Where(e => e.Name == symbol && e.ExpiryDate == expiry).Select(e => new StrikePriceDetails { ScripCode = e.ScripCode, StrikePrice = e.StrikePrice, FutOption = e.FutOption }).OrderBy(e => e.StrikePrice).ToList();
                else
                    return null;
                // An empty match skips the whole block and reaches the final return null.
                if (dataSource.Count > 0)
                {
                    // The strike text is parsed with the current culture, so a decimal separator
                    // that differs from that culture throws here and the catch returns null.
                    float num1 = Convert.ToSingle(strikePrice, CultureInfo.CurrentCulture.NumberFormat);
                    float num2 = 0.0f;
                    float num3 = 0.0f;
                    int num4 = 0;
                    int index1 = -1;
                    List<StrikePriceDetails> objList = new List<StrikePriceDetails>();
                    for (int index2 = 0; index2 < dataSource.Count; ++index2)
                    {
                        StrikePriceDetails strikePriceDetails = dataSource[index2];
                        // Because rows are sorted, num2 ends as the highest strike below the
                        // target and num4 as the first row holding that strike, since later rows
                        // with the same value fail the strictly-greater test.
                        if ((double) strikePriceDetails.StrikePrice < (double) num1 && ((double) strikePriceDetails.StrikePrice > (double) num2 && (double) num2 != (double) strikePriceDetails.StrikePrice))
                        {
                            num2 = strikePriceDetails.StrikePrice;
                            num4 = index2;
                        }
                        // The first strike above the target sets num3, and the check after this
                        // stops the scan on that row.
                        if ((double) strikePriceDetails.StrikePrice > (double) num1)
                            num3 = strikePriceDetails.StrikePrice;
                        else if ((double) strikePriceDetails.StrikePrice == (double) num1)
                        {
                            // An exact match becomes the anchor at once.
                            index1 = index2;
                            num3 = strikePriceDetails.StrikePrice;
                            break;
                        }
                        if ((double) num3 > 0.0)
                            break;
                    }
                    if (index1 == -1)
                    {
                        // Half the gap between the strikes either side, cut to whole numbers. For
                        // strikes 100 and 110 this gives 5, so the band starts at row num4 unless
                        // the target reaches 105, and then two rows higher. A target below every
                        // strike leaves num2 at 0 and keeps row num4.
                        float num5 = Math.Abs(Convert.ToInt32(num2) - Convert.ToInt32(num3)) * 50f / 100f;
                        // With no strike above the target, num3 stays 0 and num5 becomes half of
                        // num2. For strikes 100 and 110 with a target of 200, num5 is 55, the
                        // anchor is num4 + 2, and that index can fall past the end of the list.
                        index1 = (double) num2 > 0.0 && (double) num1 >= (double) num2 + (double) num5 ? num4 + 2 : num4;
                    }
                    // A range of 2 or less keeps only the anchor row and the next one. For
                    // strikeRange 6 and anchor 10 in 20 rows, three steps add rows 4 to 9 below
                    // and rows 12 to 17 above, and then rows 10 and 11 are added, 14 rows in all.
                    if ((double) strikeRange > 2.0)
                    {
                        // Convert.ToInt32 rounds strikeRange to the nearest whole number, with
                        // halves going to even, before halving. So a range of 5 gives two steps.
                        for (int index2 = Convert.ToInt32(strikeRange) / 2; index2 > 0; --index2)
                        {
                            int num5 = index2 * 2;
                            // Rows below are taken only when the anchor is not the first row.
                            // Indices that would be negative are skipped, so near the start of the
                            // list the band is lopsided.
                            if (index1 > 0)
                            {
                                if (index1 - num5 >= 0 && index1 - num5 < dataSource.Count)
                                    objList.Add(dataSource[index1 - num5]);
                                if (index1 - (num5 - 1) >= 0 && index1 - (num5 - 1) < dataSource.Count)
                                    objList.Add(dataSource[index1 - (num5 - 1)]);
                            }
                            // The rows above need only the upper bound check, because the anchor
                            // is never negative at this point.
                            if (index1 + 1 + num5 < dataSource.Count)
                                objList.Add(dataSource[index1 + 1 + num5]);
                            if (index1 + 1 + (num5 - 1) < dataSource.Count)
                                objList.Add(dataSource[index1 + 1 + (num5 - 1)]);
                        }
                    }
                    if (index1 < dataSource.Count)
                        objList.Add(dataSource[index1]);
                    if (index1 + 1 < dataSource.Count)
                        objList.Add(dataSource[index1 + 1]);
                    // The rows were collected outward from the anchor, so this sort puts them back
                    // in strike order.
                    objList = objList.OrderBy(e => e.StrikePrice).ToList();
                    return objList;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(StringTable.Get(107913), ex);
                return null;
            }
            // This return is reached only when no rows matched the symbol and expiry.
            return null;
        }
    }
}
