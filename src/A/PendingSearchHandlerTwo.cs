/*
 * Same shape as PendingSearchHandlerOne: it subclasses SDPB, and calling either A(text) or
 * B(input) throws the exception returned by SMPB.A.
 */
namespace A
{
    using Pelralix.TradeTiger.Tools;

    internal class PendingSearchHandlerTwo : SDPB
    {
        public PendingSearchHandlerTwo(string name) : base(name)
        {
        }

        internal override System.Collections.Generic.List<AHPB> A(string text)
        {
            throw SMPB.A();
        }

        internal override void B(SmartSearchInput input)
        {
            throw SMPB.A();
        }
    }
}
