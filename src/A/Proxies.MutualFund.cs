/*
 * Declares a long run of sealed partial classes in namespace A, each of which gets a single static
 * field whose type is the class itself. No field has an initializer, and nothing here assigns one,
 * so each starts as null. The classes work together only through their names. Other code refers to
 * several of them, such as HUCB, IUCB and DVCB, through static calls named A.
 */
namespace A
{
    internal sealed partial class AVCB
    {
        /// <summary>
        /// A sealed class can have no derived types, so the protected part of protected internal
        /// adds no extra access here. The field is reachable exactly like the internal ones around
        /// it.
        /// </summary>
        protected internal static AVCB al;
    }
    internal sealed partial class AWCB
    {
        /// <summary>
        /// A static field is one slot shared by all code that touches the class, not one per
        /// instance, and a read before any assignment yields null.
        /// </summary>
        internal static AWCB am;
    }
    internal sealed partial class AXCB
    {
        protected internal static AXCB an;
    }
    internal sealed partial class BVCB
    {
        internal static BVCB ao;
    }
    internal sealed partial class BWCB
    {
        internal static BWCB ap;
    }
    internal sealed partial class BXCB
    {
        protected internal static BXCB aq;
    }
    internal sealed partial class CVCB
    {
        protected internal static CVCB ar;
    }
    internal sealed partial class CWCB
    {
        /// <summary>
        /// None of these fields is readonly, so any code with internal access can replace the
        /// reference at any time. Readers cannot rely on it staying the same between two reads.
        /// </summary>
        internal static CWCB at;
    }
    internal sealed partial class CXCB
    {
        protected internal static CXCB au;
    }
    internal sealed partial class DVCB
    {
        protected internal static DVCB av;
    }
    internal sealed partial class DWCB
    {
        internal static DWCB aw;
    }
    internal sealed partial class DXCB
    {
        protected internal static DXCB ax;
    }
    internal sealed partial class EVCB
    {
        protected internal static EVCB ay;
    }
    internal sealed partial class EWCB
    {
        internal static EWCB az;
    }
    internal sealed partial class EXCB
    {
        protected internal static EXCB ba;
    }
    internal sealed partial class FVCB
    {
        internal static FVCB bb;
    }
    internal sealed partial class FWCB
    {
        internal static FWCB bc;
    }
    internal sealed partial class FXCB
    {
        protected internal static FXCB bd;
    }
    internal sealed partial class GVCB
    {
        internal static GVCB be;
    }
    internal sealed partial class GWCB
    {
        internal static GWCB bf;
    }
    internal sealed partial class GXCB
    {
        protected internal static GXCB bg;
    }
    internal sealed partial class HUCB
    {
        /// <summary>
        /// HUCB is among the classes whose static A calls the record types make on every property
        /// write. This declaration only adds the static field and does not change those calls.
        /// </summary>
        protected internal static HUCB bh;
    }
    internal sealed partial class HVCB
    {
        internal static HVCB bi;
    }
    internal sealed partial class HWCB
    {
        protected internal static HWCB bj;
    }
    internal sealed partial class HXCB
    {
        internal static HXCB bk;
    }
    internal sealed partial class IUCB
    {
        protected internal static IUCB bl;
    }
    internal sealed partial class IVCB
    {
        internal static IVCB bm;
    }
    internal sealed partial class IWCB
    {
        internal static IWCB bn;
    }
    internal sealed partial class IXCB
    {
        protected internal static IXCB bo;
    }
    internal sealed partial class JUCB
    {
        protected internal static JUCB bp;
    }
    internal sealed partial class JVCB
    {
        internal static JVCB bq;
    }
    internal sealed partial class JWCB
    {
        internal static JWCB br;
    }
    internal sealed partial class JXCB
    {
        internal static JXCB bs;
    }
    internal sealed partial class KUCB
    {
        internal static KUCB bt;
    }
    internal sealed partial class KVCB
    {
        internal static KVCB bu;
    }
    internal sealed partial class KWCB
    {
        protected internal static KWCB bv;
    }
    internal sealed partial class KXCB
    {
        protected internal static KXCB bw;
    }
    internal sealed partial class LUCB
    {
        internal static LUCB bx;
    }
    internal sealed partial class LVCB
    {
        internal static LVCB bz;
    }
    internal sealed partial class LWCB
    {
        protected internal static LWCB ca;
    }
    internal sealed partial class LXCB
    {
        internal static LXCB cb;
    }
    internal sealed partial class MUCB
    {
        protected internal static MUCB cc;
    }
    internal sealed partial class MVCB
    {
        internal static MVCB cd;
    }
    internal sealed partial class MWCB
    {
        internal static MWCB ce;
    }
    internal sealed partial class MXCB
    {
        protected internal static MXCB cf;
    }
    internal sealed partial class NUCB
    {
        protected internal static NUCB cg;
    }
    internal sealed partial class NVCB
    {
        internal static NVCB ch;
    }
    internal sealed partial class NWCB
    {
        protected internal static NWCB ci;
    }
    internal sealed partial class NXCB
    {
        internal static NXCB cj;
    }
    internal sealed partial class OUCB
    {
        protected internal static OUCB ck;
    }
    internal sealed partial class OVCB
    {
        internal static OVCB cl;
    }
    internal sealed partial class OWCB
    {
        internal static OWCB cm;
    }
    internal sealed partial class OXCB
    {
        protected internal static OXCB cn;
    }
    internal sealed partial class PUCB
    {
        protected internal static PUCB co;
    }
    internal sealed partial class PVCB
    {
        internal static PVCB cp;
    }
    internal sealed partial class PWCB
    {
        internal static PWCB cq;
    }
    internal sealed partial class PXCB
    {
        internal static PXCB cr;
    }
    internal sealed partial class QUCB
    {
        internal static QUCB cs;
    }
    internal sealed partial class QVCB
    {
        internal static QVCB ct;
    }
    internal sealed partial class QWCB
    {
        internal static QWCB cu;
    }
    internal sealed partial class QXCB
    {
        protected internal static QXCB cv;
    }
    internal sealed partial class RUCB
    {
        internal static RUCB cw;
    }
    internal sealed partial class RVCB
    {
        internal static RVCB cx;
    }
    internal sealed partial class RWCB
    {
        protected internal static RWCB cy;
    }
    internal sealed partial class RXCB
    {
        internal static RXCB cz;
    }
    internal sealed partial class SUCB
    {
        internal static SUCB da;
    }
    internal sealed partial class SVCB
    {
        internal static SVCB db;
    }
    internal sealed partial class SWCB
    {
        protected internal static SWCB dc;
    }
    internal sealed partial class TUCB
    {
        internal static TUCB dd;
    }
    internal sealed partial class TVCB
    {
        internal static TVCB de;
    }
    internal sealed partial class TWCB
    {
        protected internal static TWCB df;
    }
    internal sealed partial class UUCB
    {
        protected internal static UUCB dg;
    }
    internal sealed partial class UVCB
    {
        internal static UVCB dh;
    }
    internal sealed partial class UWCB
    {
        protected internal static UWCB di;
    }
    internal sealed partial class VUCB
    {
        internal static VUCB dj;
    }
    internal sealed partial class VVCB
    {
        internal static VVCB dk;
    }
    internal sealed partial class VWCB
    {
        protected internal static VWCB dl;
    }
    internal sealed partial class WUCB
    {
        internal static WUCB dm;
    }
    internal sealed partial class WVCB
    {
        internal static WVCB dn;
    }
    internal sealed partial class WWCB
    {
        internal static WWCB dp;
    }
    internal sealed partial class XUCB
    {
        internal static XUCB dq;
    }
    internal sealed partial class XVCB
    {
        internal static XVCB dr;
    }
    internal sealed partial class XWCB
    {
        protected internal static XWCB ds;
    }
    internal sealed partial class YUCB
    {
        internal static YUCB dt;
    }
    internal sealed partial class YVCB
    {
        internal static YVCB du;
    }
    internal sealed partial class YWCB
    {
        internal static YWCB dv;
    }
    internal sealed partial class ZUCB
    {
        protected internal static ZUCB dw;
    }
    internal sealed partial class ZVCB
    {
        internal static ZVCB dx;
    }
    internal sealed partial class ZWCB
    {
        /// <summary>
        /// Like every field above, this one is declared without an initializer, so its value stays
        /// null until some code assigns it.
        /// </summary>
        protected internal static ZWCB dy;
    }
}
