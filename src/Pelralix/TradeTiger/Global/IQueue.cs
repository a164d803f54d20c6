/*
 * One-method contract that queues a report type paired with a string array.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public interface IQueue
    {
        void EnQueue(Tuple<Constants.ReportType, string[]> request);
    }
}
