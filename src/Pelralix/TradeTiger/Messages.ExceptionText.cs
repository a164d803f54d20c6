using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public static partial class Messages
    {
        /// <summary>The text of an exception for the log (NewsController's catch blocks): the program's full exception text.</summary>
        public static string cGetErrorMessage(Exception ex)
        {
            return ex.GetFullException();
        }
    }
}
