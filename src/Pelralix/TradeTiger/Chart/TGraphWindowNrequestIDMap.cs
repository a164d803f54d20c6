/*
 * Declares a dictionary from string keys to ArrayLists, and an empty class.
 */
using System.Collections;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Chart
{
    public class TGraphWindowNrequestIDMap : Dictionary<string, ArrayList>
    {
    }
    public class DateNID
    {
    }
}
