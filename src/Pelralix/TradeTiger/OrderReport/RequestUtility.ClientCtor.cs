using System;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RequestUtility
    {
        public Action OnNewsNEventsStore;
    }
}
