/*
 * SDPB subclass that passes its name to the base constructor. Both overrides, the text query A and
 * the input handler B, throw the exception SMPB.A builds.
 */
namespace A
{
    using Pelralix.TradeTiger.Tools;

    internal class PendingSearchHandlerOne : SDPB
    {
        public PendingSearchHandlerOne(string name) : base(name)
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
