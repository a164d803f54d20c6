/*
 * Holds fixed MIME type strings, including the "text/plain" value that Send uses as its default
 * content type.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    public class ContentType
    {
        public static readonly string Text_Plain = "text/plain";
        public static readonly string Text_HTML = "text/html";
        public static readonly string Application_XML = "application/xml";
        public static readonly string Text_Json = "text/json";
    }
}
