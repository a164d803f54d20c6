namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd
    {
        public static IGNITEMain igMain = null;

        // The window's fields that its obfuscated members (BasicScan and the window's closures) read.
        /// <summary>The scan last built from the form and saved (its name, trade type, time frame, criteria and conditions go into the usage record).</summary>
        private ConditionCollection dk;
        /// <summary>The scan picked in the tree, whose edit (BeginEdit) the form works on.</summary>
        private static ConditionCollection dr;
        /// <summary>The picked or saved scan's id, name and trade type.</summary>
        private static string dh;
        private static string di;
        private static string dj;
        /// <summary>The scan a load hands to editing when none is picked in the tree (mnuEditScan_Click sets it, the edit btnnEdit_Click reads it).</summary>
        private ConditionCollection dx;
        /// <summary>Set while the window moves the keyboard focus itself, so the focus handler does not run again.</summary>
        private bool dy;
        /// <summary>Whether the mentor saves a mentored scan (the save, btnSaveScan_Click, sets it from the picked scan's name).</summary>
        private bool isMentoredScan;
        /// <summary>The mentor's change of a mentored scan already saved under the name (the save raises it with the scan's name,
        /// trade type and indices, btnSaveScan_Click).</summary>
        public event OnScanModifyRequestHandler pFormerScanModify;
        public delegate void OnScanModifyRequestHandler(string scanName, string tradeType, string scripCode, Pelralix.TradeTiger.Global.Constants.ScanUserType userType);

        // DeleteScan's (BasicScan) closures: the scan it names (CRR) and the step it runs on the dispatcher (DRR, whose
        // method A is declared with the window's other closures), which hands back the set the scan was removed from.
        private sealed partial class DRR
        {
            public ScannerConditionDetWnd.CRR lg;
            public ConditionSet lf;
        }
        // The lambda cache of BasicScan's static lambdas (c.hs.A, c.hs.avs, c.hs.avt), as their callers use them:
        // GetSelectedIndexNames joins the picked indices into the scan's ScripCode, which SelectIndexes splits and
        // matches again by IndexCode.Code (the closure SRR.A), so an index is written by its Code; the operand lookups select
        // a Study's StudyType, which only studyType gives. RaiseTreeItemEvent's two ConditionCollection filters (A, B,
        // split by access) are static, so they read the static dh, di, dj that AddScannCond's save step (the closure FRR.A)
        // sets to the saved scan's id, name and trade type; they compare as the closure RRR does with the same split:
        // A matches trade type, name and scan id, B name and scan id.
        private sealed class c
        {
            public static readonly ScannerConditionDetWnd.c hs = new ScannerConditionDetWnd.c();
            internal string A(Pelralix.TradeTiger.Global.IndexCode e)
            {
                return global::A.PTS.A(e);
            }
            internal bool A(ConditionCollection e)
            {
                return global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.NNS.A(e))), global::A.KTR.A(global::A.XVR.A(ScannerConditionDetWnd.dj))) && global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.OTR.B(e))), global::A.KTR.A(global::A.XVR.A(ScannerConditionDetWnd.di))) && global::A.IVR.A(global::A.JNS.A(e), ScannerConditionDetWnd.dh);
            }
            internal bool B(ConditionCollection e)
            {
                return global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.OTR.B(e))), global::A.KTR.A(global::A.XVR.A(ScannerConditionDetWnd.di))) && global::A.IVR.A(global::A.JNS.A(e), ScannerConditionDetWnd.dh);
            }
            internal StudyType avs(Study e)
            {
                return global::A.JUR.A(e);
            }
            internal StudyType avt(Study e)
            {
                return global::A.JUR.A(e);
            }
        }
        private sealed partial class CRR
        {
            /// <summary>DeleteScan's scanId, updatedTime, tradeType and scanName, and the window.</summary>
            public string kw;
            public string kx;
            public string ky;
            public string kz;
            public ScannerConditionDetWnd la;

            // The scan's stored copy looked up in igMain's sets, compared as the closure RRR compares, with the
            // same access split (A when VMS.A() or IGNITE_PREMIUM, B otherwise): A matches trade type, name and scan
            // id, B name and scan id. The second pass (C, D) looks up the same scan again.
            internal bool A(ConditionCollection e)
            {
                return global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.NNS.A(e))), global::A.KTR.A(global::A.XVR.A(this.ky))) && global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.OTR.B(e))), global::A.KTR.A(global::A.XVR.A(this.kz))) && global::A.IVR.A(global::A.JNS.A(e), this.kw);
            }
            internal bool B(ConditionCollection e)
            {
                return global::A.IVR.A(global::A.KTR.A(global::A.XVR.A(global::A.OTR.B(e))), global::A.KTR.A(global::A.XVR.A(this.kz))) && global::A.IVR.A(global::A.JNS.A(e), this.kw);
            }
            internal bool C(ConditionCollection e)
            {
                return this.A(e);
            }
            internal bool D(ConditionCollection e)
            {
                return this.B(e);
            }
        }
    }
}
