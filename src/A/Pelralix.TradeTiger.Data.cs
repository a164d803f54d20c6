/*
 * Computes a 32-bit FNV-1a hash of a string in FCQ.A, which reads the length through EFQ.A and
 * each character through ASQ.A. Around it sit many sealed classes that each declare one static
 * field typed as their own class (MIQ declares two). None of those fields is assigned here, so
 * each holds null until code elsewhere sets it.
 */
namespace A
{
    internal sealed class FCQ
    {
        /// <summary>
        /// Returns 0 for null. For any other string it starts from the FNV offset basis 0x811c9dc5
        /// and, for each character in order, XORs the character in and then multiplies by the FNV
        /// prime 0x1000193. Example for "a" (0x61): 0x811c9dc5 ^ 0x61 = 0x811c9da4, and 0x811c9da4
        /// * 0x1000193 keeps its low 32 bits, giving 0xe40c292c.
        /// </summary>
        internal static uint A(string value)
        {
            // Zero is the result only for null input, because a non-null string always starts from
            // the offset basis below. A null string and some non-null string whose hash is also 0
            // cannot be told apart by the result.
            uint hash = 0;
            // The null check must come before EFQ.A, because EFQ.A reads value.Length and would
            // throw on null.
            if (value != null)
            {
                // An empty string never enters the loop, so its hash is this offset basis,
                // 0x811c9dc5, not 0.
                hash = 0x811c9dc5;
                int index = 0;
                // EFQ.A is called again on every pass. The string cannot change, so each call
                // returns the same length, and the bound keeps index inside 0..Length-1 for ASQ.A.
                while (index < EFQ.A(value))
                {
                    // The XOR comes before the multiply, which is the FNV-1a order. Each character
                    // is a full 16-bit UTF-16 code unit, not one byte, so for non-ASCII text the
                    // result differs from FNV-1a over UTF-8 bytes. The uint product keeps only its
                    // low 32 bits when the surrounding context is unchecked, the C# default.
                    hash = (ASQ.A(value, index) ^ hash) * 0x1000193;
                    index++;
                }
            }
            // Equal strings always give equal hashes. Different strings can still collide, because
            // the result has only 32 bits.
            return hash;
        }
    }
    internal sealed class IFQ
    {
        protected internal static IFQ nh;
    }
    internal sealed class IGQ
    {
        protected internal static IGQ ni;
    }
    internal sealed class IHQ
    {
        protected internal static IHQ nj;
    }
    internal sealed class IIQ
    {
        internal static IIQ nk;
    }
    internal sealed class IJQ
    {
        protected internal static IJQ nl;
    }
    internal sealed class IKQ
    {
        protected internal static IKQ nm;
    }
    internal sealed class ILQ
    {
        protected internal static ILQ nn;
    }
    internal sealed class IMQ
    {
        protected internal static IMQ no;
    }
    internal sealed class INQ
    {
        protected internal static INQ np;
    }
    internal sealed class IOQ
    {
        internal static IOQ nq;
    }
    internal sealed class IPQ
    {
        protected internal static IPQ nr;
    }
    internal sealed class IQQ
    {
        protected internal static IQQ ns;
    }
    internal sealed class IRQ
    {
        internal static IRQ nt;
    }
    internal sealed class ISQ
    {
        protected internal static ISQ nu;
    }
    internal sealed class ITQ
    {
        protected internal static ITQ nv;
    }
    internal sealed class IUQ
    {
        internal static IUQ nw;
    }
    internal sealed class JDQ
    {
        protected internal static JDQ nx;
    }
    internal sealed class JEQ
    {
        internal static JEQ ny;
    }
    internal sealed class JFQ
    {
        internal static JFQ nz;
    }
    internal sealed class JGQ
    {
        protected internal static JGQ oa;
    }
    internal sealed class JHQ
    {
        protected internal static JHQ ob;
    }
    internal sealed class JIQ
    {
        protected internal static JIQ oc;
    }
    internal sealed class JJQ
    {
        internal static JJQ od;
    }
    internal sealed class JKQ
    {
        protected internal static JKQ oe;
    }
    internal sealed class JLQ
    {
        protected internal static JLQ of;
    }
    internal sealed class JMQ
    {
        protected internal static JMQ og;
    }
    internal sealed class JNQ
    {
        protected internal static JNQ oh;
    }
    internal sealed class JOQ
    {
        protected internal static JOQ oi;
    }
    internal sealed class JPQ
    {
        protected internal static JPQ oj;
    }
    internal sealed class JQQ
    {
        internal static JQQ ok;
    }
    internal sealed class JRQ
    {
        protected internal static JRQ ol;
    }
    internal sealed class JSQ
    {
        internal static JSQ om;
    }
    internal sealed class JTQ
    {
        internal static JTQ oo;
    }
    internal sealed class JUQ
    {
        protected internal static JUQ op;
    }
    internal sealed class KDQ
    {
        internal static KDQ oq;
    }
    internal sealed class KEQ
    {
        protected internal static KEQ os;
    }
    internal sealed class KFQ
    {
        protected internal static KFQ ot;
    }
    internal sealed class KGQ
    {
        protected internal static KGQ ou;
    }
    internal sealed class KHQ
    {
        internal static KHQ ov;
    }
    internal sealed class KIQ
    {
        protected internal static KIQ ow;
    }
    internal sealed class KJQ
    {
        protected internal static KJQ ox;
    }
    internal sealed class KKQ
    {
        protected internal static KKQ oy;
    }
    internal sealed class KLQ
    {
        internal static KLQ oz;
    }
    internal sealed class KMQ
    {
        protected internal static KMQ pa;
    }
    internal sealed class KNQ
    {
        internal static KNQ pb;
    }
    internal sealed class KOQ
    {
        internal static KOQ pc;
    }
    internal sealed class KPQ
    {
        protected internal static KPQ pd;
    }
    internal sealed class KQQ
    {
        protected internal static KQQ pe;
    }
    internal sealed class KRQ
    {
        internal static KRQ pf;
    }
    internal sealed class KSQ
    {
        protected internal static KSQ pg;
    }
    internal sealed class KTQ
    {
        internal static KTQ ph;
    }
    internal sealed class KUQ
    {
        internal static KUQ pi;
    }
    internal sealed class LDQ
    {
        protected internal static LDQ pj;
    }
    internal sealed class LEQ
    {
        protected internal static LEQ pk;
    }
    internal sealed class LFQ
    {
        protected internal static LFQ pl;
    }
    internal sealed class LGQ
    {
        protected internal static LGQ pm;
    }
    internal sealed class LHQ
    {
        internal static LHQ pn;
    }
    internal sealed class LIQ
    {
        protected internal static LIQ po;
    }
    internal sealed class LJQ
    {
        protected internal static LJQ pp;
    }
    internal sealed class LKQ
    {
        internal static LKQ pq;
    }
    internal sealed class LLQ
    {
        internal static LLQ pr;
    }
    internal sealed class LMQ
    {
        internal static LMQ ps;
    }
    internal sealed class LNQ
    {
        protected internal static LNQ pt;
    }
    internal sealed class LOQ
    {
        protected internal static LOQ pu;
    }
    internal sealed class LPQ
    {
        protected internal static LPQ pv;
    }
    internal sealed class LQQ
    {
        internal static LQQ pw;
    }
    internal sealed class LRQ
    {
        protected internal static LRQ px;
    }
    internal sealed class LSQ
    {
        protected internal static LSQ py;
    }
    internal sealed class LTQ
    {
        protected internal static LTQ pz;
    }
    internal sealed class LUQ
    {
        protected internal static LUQ qa;
    }
    internal sealed class MDQ
    {
        protected internal static MDQ qb;
    }
    internal sealed class MEQ
    {
        protected internal static MEQ qc;
    }
    internal sealed class MFQ
    {
        internal static MFQ qd;
    }
    internal sealed class MGQ
    {
        protected internal static MGQ qe;
    }
    internal sealed class MHQ
    {
        internal static MHQ qf;
    }
    internal sealed class MIQ
    {
        protected internal static MIQ qg;
        /// <summary>
        /// MIQ is the one class here with two static fields of its own type, qg and qh, and they
        /// differ in accessibility. They are separate slots, so setting one leaves the other
        /// unchanged.
        /// </summary>
        internal static MIQ qh;
    }
    internal sealed class MJQ
    {
        protected internal static MJQ qi;
    }
    internal sealed class MKQ
    {
        internal static MKQ qj;
    }
    internal sealed class MLQ
    {
        protected internal static MLQ qk;
    }
    internal sealed class MMQ
    {
        internal static MMQ ql;
    }
    internal sealed class MNQ
    {
        protected internal static MNQ qm;
    }
    internal sealed class MOQ
    {
        protected internal static MOQ qn;
    }
    internal sealed class MPQ
    {
        protected internal static MPQ qo;
    }
    internal sealed class MQQ
    {
        internal static MQQ qp;
    }
    internal sealed class MRQ
    {
        internal static MRQ qq;
    }
    internal sealed class MSQ
    {
        protected internal static MSQ qr;
    }
    internal sealed class MTQ
    {
        internal static MTQ qs;
    }
    internal sealed class MUQ
    {
        internal static MUQ qt;
    }
    /// <summary>
    /// Length of the text FCQ hashes.
    /// </summary>
    internal sealed class EFQ
    {
        /// <summary>
        /// Throws on null, so callers must rule out null first, as FCQ.A does before its first
        /// call.
        /// </summary>
        internal static int A(string value) { return value.Length; }
    }
    /// <summary>
    /// Character of the text FCQ hashes at the given position.
    /// </summary>
    internal sealed class ASQ
    {
        /// <summary>
        /// The index must lie in 0..Length-1, or the indexer throws. FCQ.A's loop bound keeps it in
        /// that range.
        /// </summary>
        internal static char A(string value, int index) { return value[index]; }
    }
}
