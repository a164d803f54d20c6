/*
 * Holds three read-only values (a keyword, its keyword type and a replace flag), all set once by
 * the constructor.
 */
using Pelralix.TradeTiger.Tools;

namespace A
{
    class AHPB
    {
        UDPB cAHPB;
        public readonly string Keyword;
        public readonly SSConstants.KeyWordType KeyWordType;
        public readonly bool ReplaceWithContent;

        /// <summary>
        /// Callers that omit replaceWithContentIn get ReplaceWithContent set to false.
        /// </summary>
        public AHPB(string keywordIn, SSConstants.KeyWordType keywordTypeIn, UDPB customNotifier, bool replaceWithContentIn = false)
        {
            Keyword = keywordIn;
            KeyWordType = keywordTypeIn;
            ReplaceWithContent = replaceWithContentIn;
        }
    }
}
