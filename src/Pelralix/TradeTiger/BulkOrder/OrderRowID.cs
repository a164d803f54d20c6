using System.Threading;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Order Row ID
    /// </summary>
   public class OrderRowID
    {
       /// <summary>
       /// Shared by all instances; starts at 0, so the first row ID handed out is 1.
       /// </summary>
       private static int orderIDRow = 0; 

       /// <summary>
       /// try to genearte the Order ID for scrip order
       /// </summary>
       public static int GetOrderRowID
       {
           get
           {
               return Interlocked.Increment(ref orderIDRow);
           }
       }
    }
}
