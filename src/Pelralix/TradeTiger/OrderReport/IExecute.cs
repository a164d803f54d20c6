/*
 * Contract pairing a read-only report options value with a parameterless Execute action.
 */
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    public interface IExecute
    {
        Global.ReportOptions rptCommand
        {
            get;
        }

        void Execute();
    }
}
