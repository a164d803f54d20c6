/*
 * Provides string helpers and a ranked scrip lookup. GetScripList scans the NC and/or BC scrip
 * masters held in MarketData and drops index instruments. Unless bonds are requested, it also
 * drops scrips whose ISIN contains one of the Government of India markers. Every other matching
 * scrip goes into a PriorityList under the number of the first rule it satisfies. isAcronymMatch
 * and isFirstNCharCharAndAnyMatch supply the looser rules that are tried after the plain prefix
 * and substring checks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public static class ScripSearch
    {
        /// <summary>
        /// Accepts only what int.TryParse accepts, which is whole numbers within Int32 range. So
        /// "12.5", "99999999999" and null all give false.
        /// </summary>
        public static bool IsNumeric(this string input)
        {
            int d;
            return int.TryParse(input, out d);
        }

        /// <summary>
        /// Drops only the space character, not tabs or other whitespace; for example, "A B C"
        /// becomes "ABC". The buffer is sized for the case where nothing is removed, and n counts
        /// the characters kept. A null input throws.
        /// </summary>
        public static string RemoveAllSpace(this string input)
        {
            var IN = new char[input.Length];
            int n = 0;
            for (int i = 0; i < input.Length; ++i)
            {
                if (input[i] != ' ')
                {
                    IN[n++] = input[i];
                }
            }

            return new string(IN, 0, n);
        }

        /// <summary>
        /// True when input is the first letter of data followed by the letter after each space in
        /// data, with no input left over. For data "TATA STEEL LTD" and input "TSL", T matches
        /// first. The space at 4 pairs S with input[1] and the space at 10 pairs L with input[2],
        /// so j ends at 3, equal to the input length. "TS" fails at the second space because the
        /// input is exhausted. An empty data or input throws when index 0 is read.
        /// </summary>
        public static bool isAcronymMatch(string data, string input)
        {
            if (data[0]!=input[0])
            {
                return false;
            }
            int j = 1;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i]==' ')
                {
                    if (input.Length == j || i + 1 >= data.Length || data[i+1]!=input[j++])
                    {
                        return false;
                    }
                }
            }

            if (input.Length!=j)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires the first startCharLength characters of both strings to be exactly equal, then
        /// the rest of input to appear in data in order, not necessarily adjacent. For data
        /// "RELIANCE", input "RELNC" and n = 3, "REL" matches, N is found at 5 and C at 6. j then
        /// reaches 5, so the result is true. If either string is shorter than n, the result is
        /// false.
        /// </summary>
        public static bool isFirstNCharCharAndAnyMatch(string data, string input,int startCharLength)
        {
            if(input.Length<startCharLength || data.Length<startCharLength || (data.Substring(0,startCharLength)!=input.Substring(0,startCharLength)))
            {
                return false;
            }

            int j = startCharLength;
            for (int i = startCharLength; i < data.Length; i++)
            {
                if (input.Length==j)
                {
                    break;
                }
                if (data[i]== input[j])
                {
                    j++;
                }
            }
            if (input.Length != j)
            {
                return false;
            }
            return true;
        }


        public static PriorityList<CashScripMaster> GetScripList(string input, string originlInput,int ExchangeIndex,bool isBondRequired=false)
        {
            PriorityList<CashScripMaster> scripList = new PriorityList<CashScripMaster>();

            Dictionary<string, CashScripMaster> scripMatser = null;
            try
            {
                // ExchangeIndex 0 searches NC only and 1 searches BC only. A value of 2 runs two
                // passes, NC then BC.
                for (int i = 0; i < 2; i++)
                {
                    if (ExchangeIndex<2)
                    {
                        if (i>0)
                        {
                            break;
                        }
                    }

                    if (ExchangeIndex == 0 || (ExchangeIndex == 2 && i == 0))
                    {
                        scripMatser = MarketData.NCScripmaster;
                    }
                    else
                    {
                        scripMatser = MarketData.BCScripmaster;
                    }

                    foreach (var scrip in scripMatser.Values)
                    {

                        if (scrip.IsinCode == null || isBondRequired || (!scrip.IsinCode.Contains(Constants.GovernmentOfIndiaIsinString) &&
                            !scrip.IsinCode.Contains(Constants.GovernmentOfIndiaIsinString1) &&
                            !scrip.IsinCode.Contains(Constants.GovernmentOfIndiaIsinString2)))
                        {

                            // Each scrip gets at most one entry, from the first rule in this chain
                            // that holds, so the order of checks matters. For example, a symbol
                            // substring match (4) is taken before a company-name prefix match (1).
                            // All comparisons are case-sensitive. TradingSymbol and CompanyName
                            // are tested against input only, while ShortName and AliasName are
                            // also tested against originlInput. An empty input is a prefix of
                            // every symbol, so every scrip gets priority 0.
                            if (scrip.ScripType != (int)InstrumentType.INDEX)
                            {
                                //if row corresponds to TradingSymbol, the first in search order (by priority).
                                if (scrip.TradingSymbol.StartsWith(input))
                                {
                                    scripList.Add(scrip, 0);
                                }
                                else if (scrip.TradingSymbol.Contains(input))
                                {
                                    scripList.Add(scrip, 4);
                                }
                                else if (scrip.CompanyName.StartsWith(input))
                                {
                                    scripList.Add(scrip, 1);
                                }
                                else if (scrip.ShortName.StartsWith(input) || scrip.ShortName.StartsWith(originlInput))
                                {
                                    scripList.Add(scrip, 2);
                                }
                                else if (scrip.CompanyName.Contains(input))
                                {
                                    scripList.Add(scrip, 5);
                                }
                                else
                                {
                                    if (scrip.ShortName != string.Empty)
                                    {
                                        if (scrip.ShortName.Contains(input) || scrip.ShortName.Contains(originlInput))
                                        {
                                            scripList.Add(scrip, 6);
                                            continue;
                                        }
                                    }
                                    if (scrip.AliasName != null)
                                    {
                                        if (scrip.AliasName.Any(e => e.Contains(input)) || scrip.AliasName.Any(e => e.Contains(originlInput)))
                                        {
                                            scripList.Add(scrip, 7);
                                            continue;
                                        }
                                    }

                                    // The empty check is needed because isAcronymMatch reads
                                    // data[0] and would throw on an empty short name.
                                    if (scrip.ShortName != string.Empty)
                                    {
                                        if (isAcronymMatch(scrip.ShortName, input))
                                        {
                                            scripList.Add(scrip, 8);
                                            continue;
                                        }
                                    }

                                    // start of new search rules

                                    if (scrip.CompanyName.Contains(input))
                                    {
                                        scripList.Add(scrip, 9);

                                    }
                                    else if (scrip.ShortName != string.Empty && scrip.ShortName.Contains(input) || scrip.ShortName.Contains(originlInput))
                                    {
                                        scripList.Add(scrip, 10);
                                    }
                                    else if (isFirstNCharCharAndAnyMatch(scrip.CompanyName, input, 3))
                                    {
                                        scripList.Add(scrip, 11);
                                    }
                                    else if (isFirstNCharCharAndAnyMatch(scrip.ShortName, input, 3))
                                    {
                                        scripList.Add(scrip, 12);
                                    }
                                    else if (isFirstNCharCharAndAnyMatch(scrip.CompanyName, input,1))
                                    {
                                        scripList.Add(scrip, 13);
                                    }
                                    else if (isFirstNCharCharAndAnyMatch(scrip.ShortName, input, 1))
                                    {
                                        scripList.Add(scrip, 14);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A throw, for example from a scrip with a null name, ends the scan. It is logged,
                // and the caller still gets the entries added so far.
                GeneralEvents.SendExceptionLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, $"SCRIP_SEARCH", $"{ex.GetType()} : {ex.ToString()}");
            }
            return scripList;
        }
    }
}
