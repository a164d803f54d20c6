/*
 * Holds a single public text field, Msg, with no behavior.
 */
namespace Pelralix.TradeTiger
{
    public class JSONData
    {
        public string Msg;


    }
}
