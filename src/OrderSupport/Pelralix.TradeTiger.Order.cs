/*
 * Declares ninety-nine sealed classes, Holder01 through Holder99, each with one static field typed
 * as its own class, and, in a second namespace, an order interface with two methods. No field has
 * an initializer, so each reads as null until some code assigns it. The fields are not readonly,
 * so any assignment from code with access replaces the one value that every later reader of that
 * class sees. The fields differ only in being internal or protected internal, and since every
 * class is sealed both modifiers give the same reach. Holder59 is the one class with a second
 * static field.
 */
namespace OrderSupport
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Order;

    internal sealed class Holder01
    {
        /// <summary>
        /// Protected internal here reaches no further than internal would: the class is sealed, so
        /// no derived type can ever use the protected half, and only code in the same assembly can
        /// read or write this field.
        /// </summary>
        protected internal static Holder01 Instance;
    }
    internal sealed class Holder02
    {
        /// <summary>
        /// Plain internal, which gives the same reach as the protected internal fields on the
        /// neighbouring sealed classes, so mixing the two modifiers across this series changes
        /// nothing about who can touch a field.
        /// </summary>
        internal static Holder02 Instance;
    }
    internal sealed class Holder03
    {
        protected internal static Holder03 Instance;
    }
    internal sealed class Holder04
    {
        protected internal static Holder04 Instance;
    }
    internal sealed class Holder05
    {
        protected internal static Holder05 Instance;
    }
    internal sealed class Holder06
    {
        protected internal static Holder06 Instance;
    }
    internal sealed class Holder07
    {
        protected internal static Holder07 Instance;
    }
    internal sealed class Holder08
    {
        protected internal static Holder08 Instance;
    }
    internal sealed class Holder09
    {
        protected internal static Holder09 Instance;
    }
    internal sealed class Holder10
    {
        protected internal static Holder10 Instance;
    }
    internal sealed class Holder11
    {
        internal static Holder11 Instance;
    }
    internal sealed class Holder12
    {
        internal static Holder12 Instance;
    }
    internal sealed class Holder13
    {
        protected internal static Holder13 Instance;
    }
    internal sealed class Holder14
    {
        protected internal static Holder14 Instance;
    }
    internal sealed class Holder15
    {
        protected internal static Holder15 Instance;
    }
    internal sealed class Holder16
    {
        internal static Holder16 Instance;
    }
    internal sealed class Holder17
    {
        protected internal static Holder17 Instance;
    }
    internal sealed class Holder18
    {
        protected internal static Holder18 Instance;
    }
    internal sealed class Holder19
    {
        protected internal static Holder19 Instance;
    }
    internal sealed class Holder20
    {
        protected internal static Holder20 Instance;
    }
    internal sealed class Holder21
    {
        internal static Holder21 Instance;
    }
    internal sealed class Holder22
    {
        protected internal static Holder22 Instance;
    }
    internal sealed class Holder23
    {
        internal static Holder23 Instance;
    }
    internal sealed class Holder24
    {
        protected internal static Holder24 Instance;
    }
    internal sealed class Holder25
    {
        protected internal static Holder25 Instance;
    }
    internal sealed class Holder26
    {
        internal static Holder26 Instance;
    }
    internal sealed class Holder27
    {
        protected internal static Holder27 Instance;
    }
    internal sealed class Holder28
    {
        protected internal static Holder28 Instance;
    }
    internal sealed class Holder29
    {
        protected internal static Holder29 Instance;
    }
    internal sealed class Holder30
    {
        protected internal static Holder30 Instance;
    }
    internal sealed class Holder31
    {
        protected internal static Holder31 Instance;
    }
    internal sealed class Holder32
    {
        protected internal static Holder32 Instance;
    }
    internal sealed class Holder33
    {
        protected internal static Holder33 Instance;
    }
    internal sealed class Holder34
    {
        protected internal static Holder34 Instance;
    }
    internal sealed class Holder35
    {
        protected internal static Holder35 Instance;
    }
    internal sealed class Holder36
    {
        protected internal static Holder36 Instance;
    }
    internal sealed class Holder37
    {
        protected internal static Holder37 Instance;
    }
    internal sealed class Holder38
    {
        protected internal static Holder38 Instance;
    }
    internal sealed class Holder39
    {
        internal static Holder39 Instance;
    }
    internal sealed class Holder40
    {
        protected internal static Holder40 Instance;
    }
    internal sealed class Holder41
    {
        internal static Holder41 Instance;
    }
    internal sealed class Holder42
    {
        protected internal static Holder42 Instance;
    }
    internal sealed class Holder43
    {
        protected internal static Holder43 Instance;
    }
    internal sealed class Holder44
    {
        protected internal static Holder44 Instance;
    }
    internal sealed class Holder45
    {
        internal static Holder45 Instance;
    }
    internal sealed class Holder46
    {
        protected internal static Holder46 Instance;
    }
    internal sealed class Holder47
    {
        protected internal static Holder47 Instance;
    }
    internal sealed class Holder48
    {
        internal static Holder48 Instance;
    }
    internal sealed class Holder49
    {
        internal static Holder49 Instance;
    }
    internal sealed class Holder50
    {
        protected internal static Holder50 Instance;
    }
    internal sealed class Holder51
    {
        internal static Holder51 Instance;
    }
    internal sealed class Holder52
    {
        protected internal static Holder52 Instance;
    }
    internal sealed class Holder53
    {
        protected internal static Holder53 Instance;
    }
    internal sealed class Holder54
    {
        protected internal static Holder54 Instance;
    }
    internal sealed class Holder55
    {
        protected internal static Holder55 Instance;
    }
    internal sealed class Holder56
    {
        protected internal static Holder56 Instance;
    }
    internal sealed class Holder57
    {
        protected internal static Holder57 Instance;
    }
    internal sealed class Holder58
    {
        protected internal static Holder58 Instance;
    }
    internal sealed class Holder59
    {
        /// <summary>
        /// Declared with internal, while the second field below uses protected internal; in this
        /// sealed class both are open to exactly the same code.
        /// </summary>
        internal static Holder59 Instance;
        /// <summary>
        /// A second static slot of the same type, separate from Instance: both start as null, and
        /// assigning one leaves the other unchanged, so code must pick the right field by name
        /// rather than treat them as aliases.
        /// </summary>
        protected internal static Holder59 SharedInstance;
    }
    internal sealed class Holder60
    {
        protected internal static Holder60 Instance;
    }
    internal sealed class Holder61
    {
        protected internal static Holder61 Instance;
    }
    internal sealed class Holder62
    {
        protected internal static Holder62 Instance;
    }
    internal sealed class Holder63
    {
        protected internal static Holder63 Instance;
    }
    internal sealed class Holder64
    {
        protected internal static Holder64 Instance;
    }
    internal sealed class Holder65
    {
        protected internal static Holder65 Instance;
    }
    internal sealed class Holder66
    {
        protected internal static Holder66 Instance;
    }
    internal sealed class Holder67
    {
        internal static Holder67 Instance;
    }
    internal sealed class Holder68
    {
        protected internal static Holder68 Instance;
    }
    internal sealed class Holder69
    {
        internal static Holder69 Instance;
    }
    internal sealed class Holder70
    {
        protected internal static Holder70 Instance;
    }
    internal sealed class Holder71
    {
        internal static Holder71 Instance;
    }
    internal sealed class Holder72
    {
        protected internal static Holder72 Instance;
    }
    internal sealed class Holder73
    {
        internal static Holder73 Instance;
    }
    internal sealed class Holder74
    {
        protected internal static Holder74 Instance;
    }
    internal sealed class Holder75
    {
        protected internal static Holder75 Instance;
    }
    internal sealed class Holder76
    {
        protected internal static Holder76 Instance;
    }
    internal sealed class Holder77
    {
        internal static Holder77 Instance;
    }
    internal sealed class Holder78
    {
        internal static Holder78 Instance;
    }
    internal sealed class Holder79
    {
        internal static Holder79 Instance;
    }
    internal sealed class Holder80
    {
        protected internal static Holder80 Instance;
    }
    internal sealed class Holder81
    {
        protected internal static Holder81 Instance;
    }
    internal sealed class Holder82
    {
        protected internal static Holder82 Instance;
    }
    internal sealed class Holder83
    {
        protected internal static Holder83 Instance;
    }
    internal sealed class Holder84
    {
        protected internal static Holder84 Instance;
    }
    internal sealed class Holder85
    {
        protected internal static Holder85 Instance;
    }
    internal sealed class Holder86
    {
        protected internal static Holder86 Instance;
    }
    internal sealed class Holder87
    {
        internal static Holder87 Instance;
    }
    internal sealed class Holder88
    {
        protected internal static Holder88 Instance;
    }
    internal sealed class Holder89
    {
        protected internal static Holder89 Instance;
    }
    internal sealed class Holder90
    {
        protected internal static Holder90 Instance;
    }
    internal sealed class Holder91
    {
        protected internal static Holder91 Instance;
    }
    internal sealed class Holder92
    {
        protected internal static Holder92 Instance;
    }
    internal sealed class Holder93
    {
        protected internal static Holder93 Instance;
    }
    internal sealed class Holder94
    {
        protected internal static Holder94 Instance;
    }
    internal sealed class Holder95
    {
        internal static Holder95 Instance;
    }
    internal sealed class Holder96
    {
        protected internal static Holder96 Instance;
    }
    internal sealed class Holder97
    {
        protected internal static Holder97 Instance;
    }
    internal sealed class Holder98
    {
        protected internal static Holder98 Instance;
    }
    internal sealed class Holder99
    {
        /// <summary>
        /// Last of the series and shaped like the rest: a static, non-readonly field declared
        /// without a value, so it holds null until assigned and each assignment is shared by all
        /// code that reads Holder99.Instance.
        /// </summary>
        protected internal static Holder99 Instance;
    }
}
namespace Pelralix.TradeTiger.Order
{
    using Pelralix.TradeTiger.Global;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implementers turn an OrderInfo into a string through one of two entry points; the interface
    /// fixes only these signatures, so what the returned string contains, whether null input is
    /// accepted and whether a failure throws or returns a value are left to each implementation.
    /// </summary>
    public interface IOrder
    {
        /// <summary>
        /// One of the two entry points; it takes the same OrderInfo type as the method below, so a
        /// caller that holds an OrderInfo chooses which form to request by which method it calls,
        /// not by any flag in the signature.
        /// </summary>
        string PopulateAdvanceOrder(OrderInfo orderInfo);
        /// <summary>
        /// Has the same signature as the method above, so the compiler cannot tell the two apart by
        /// their arguments, and a caller that calls the wrong one still compiles.
        /// </summary>
        string PopulateNormalOrder(OrderInfo orderInfo);
    }
}
