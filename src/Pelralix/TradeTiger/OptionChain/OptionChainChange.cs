/*
 * Names which option-chain selection changed, with None meaning no change.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    public enum OptionChainChange { None, Segment, Scrip, Expiry, Range }
}
