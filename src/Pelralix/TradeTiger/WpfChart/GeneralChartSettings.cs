/*
 * A serializable settings class that has no members.
 */
using System;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable ]
    public class GeneralChartSettings
    {    }
}
