using A;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for ResearchCallControl.xaml
    /// </summary>
    public partial class ResearchCallControl : UserControl
    {
       
        private sealed partial class SPE
        {
            /// <summary>
            /// The segment code picks the text format for the quantity box: the first set goes
            /// through B, the second through C, and any other code leaves the box unchanged.
            /// </summary>
            internal void B()
            {
                string code = this.afb.jd;
                float value;
                if (code != null)
                {
                    if (code == YRE.A(12169) || code == YRE.A(12174) || (code == YRE.A(12184) || code == YRE.A(12179)) || (code == YRE.A(12194) || code == YRE.A(12189) || (code == YRE.A(14604) || code == YRE.A(14611))) || (code == YRE.A(15085) || code == YRE.A(14640) || (code == YRE.A(15096) || code == YRE.A(14647)) || (code == YRE.A(14618) || code == YRE.A(14629))))
                    {
                        TextBox target = this.afb.GB;
                        value = VXG.A(this.afa);
                        MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                    }
                    else if (code == YRE.A(12199) || code == YRE.A(12204) || (code == YRE.A(15111) || code == YRE.A(15124) || code == YRE.A(15139)))
                    {
                        TextBox target = this.afb.GB;
                        value = VXG.A(this.afa);
                        MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                    }
                }
                // When ke is set, only the quantity box is reformatted below; the per-leg price
                // boxes are left alone.
                if (!this.afb.ke)
                {
                    if (ISE.A(CXE.A(NXG.A(this.afb.kh))) == YRE.A(1079))
                    {
                        if (ODF.A(this.afb.jq) == YRE.A(4850))
                        {
                            // Both checks run, so a tick whose code matches both jf and jg fills
                            // both legs' boxes.
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.lh;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.lm;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                        }
                        else if (ODF.A(this.afb.jq) == YRE.A(4857))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.lq;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.lv;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                        }
                    }
                    else if (ISE.A(CXE.A(NXG.A(this.afb.kh))) == YRE.A(1137))
                    {
                        if (this.afb.jr == YRE.A(4850))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.W;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                                // X is kept as a copy of W, so it must be set after W has been
                                // filled.
                                MNG.A(this.afb.X, GNG.A(this.afb.W));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.AB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                        }
                        else if (this.afb.jr == YRE.A(4857))
                        {
                            if (SFG.A(this.afa) == this.afb.jf)
                            {
                                TextBox target = this.afb.BB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                                // CB mirrors BB in the same way and must follow the write to BB.
                                MNG.A(this.afb.CB, GNG.A(this.afb.BB));
                            }
                            if (SFG.A(this.afa) == this.afb.jg)
                            {
                                TextBox target = this.afb.EB;
                                value = VXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                        }
                    }
                    // The first tick after jm is cleared only sets jm again and fills nothing, so
                    // HB is first refreshed on the second tick.
                    if (this.afb.jm)
                    {
                        // When kl reads 0 or 2, HB takes its value from UXG; any other value takes
                        // it from TXG.
                        if (KPG.A(this.afb.kl) == 0 || KPG.A(this.afb.kl) == 2)
                        {
                            if (this.afb.jd == YRE.A(12199) || this.afb.jd == YRE.A(12204))
                            {
                                TextBox target = this.afb.HB;
                                value = UXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                            else
                            {
                                TextBox target = this.afb.HB;
                                value = UXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            VNG.A(this.afb.IB);
                        }
                        else
                        {
                            if (this.afb.jd == YRE.A(12199) || this.afb.jd == YRE.A(12204))
                            {
                                TextBox target = this.afb.HB;
                                value = TXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.C(SXG.A(ref value)));
                            }
                            else
                            {
                                TextBox target = this.afb.HB;
                                value = TXG.A(this.afa);
                                MNG.A(target, ResearchCallControl.B(SXG.A(ref value)));
                            }
                            VNG.A(this.afb.IB);
                        }
                    }
                    else
                    {
                        this.afb.jm = true;
                    }
                }
                // This runs on every pass, including when ke is set or the code matched nothing
                // above.
                FOG.A(this.afb.HB);
            }
        }

        /// <summary>
        /// Captures the control and the call for a deferred update; ml gets one of two texts by
        /// researchType before the call is passed to B.
        /// </summary>
        private sealed class TPE
        {
            public ResearchCallControl afc;
            public AdvancedResearchCall afd;
            internal void A()
            {
                // Failures are logged rather than thrown, so one bad call leaves the control
                // usable.
                try
                {
                    if (this.afc.researchType == YRE.A(30204))
                    {
                        FMG.A(this.afc.ml, YRE.A(30217));
                    }
                    else
                    {
                        FMG.A(this.afc.ml, YRE.A(1641));
                    }
                    this.afc.B(this.afd);
                }
                catch (Exception e)
                {
                    AYE.A(GeneralEvents.Reference, CYE.A(), e);
                }
            }
        }
        /// <summary>
        /// Captures the control and a string for a deferred call to FCH; exceptions are logged, not
        /// thrown.
        /// </summary>
        private sealed class UPE
        {
            public ResearchCallControl afe;
            public string aff;
            internal void A()
            {
                try
                {
                    FCH.A(this.afe, this.aff);
                }
                catch (Exception e)
                {
                    AYE.A(GeneralEvents.Reference, CYE.A(), e);
                }
            }
        }
    }

}
