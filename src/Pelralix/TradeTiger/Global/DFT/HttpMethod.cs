/*
 * HTTP verbs; Post aliases POST, so both share value 1.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum HttpMethod
    {
        GET,
        POST,
        PUT,
        DELETE,
        Post = POST
    }
}
