/*
 * Doubles single quotes so text can sit inside quoted filter literals; the list form escapes each
 * item of a "','"-separated list.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SmartSearch;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private static string EscapeFilterValue(string value)
        {
            // Null becomes empty; "O'Neil" becomes "O''Neil".
            return (value ?? string.Empty).Replace("'", "''");
        }

        private static string EscapeFilterList(string values)
        {
            // Splitting first keeps the separators' own quotes unescaped: "a','b'c" splits into
            // "a" and "b'c", and rejoins as "a','b''c".
            return string.Join("','", (values ?? string.Empty).Split(new[] { "','" }, StringSplitOptions.None).Select(v => EscapeFilterValue(v)));
        }

    }
}
