namespace A
{
    using System;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TypographyResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TypographyResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(NMU.A(27500), typeof(TypographyResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string _0 {
            get {
                return YGV.A(AHV.A(), NMU.A(27511), resourceCulture);
            }
        }

        internal static string _1 {
            get {
                return YGV.A(AHV.A(), NMU.A(27516), resourceCulture);
            }
        }

        internal static string _2 {
            get {
                return YGV.A(AHV.A(), NMU.A(27521), resourceCulture);
            }
        }

        internal static string _3 {
            get {
                return YGV.A(AHV.A(), NMU.A(27526), resourceCulture);
            }
        }

        internal static string _4 {
            get {
                return YGV.A(AHV.A(), NMU.A(27531), resourceCulture);
            }
        }

        internal static string _5 {
            get {
                return YGV.A(AHV.A(), NMU.A(27536), resourceCulture);
            }
        }

        internal static string _6 {
            get {
                return YGV.A(AHV.A(), NMU.A(27541), resourceCulture);
            }
        }

        internal static string _7 {
            get {
                return YGV.A(AHV.A(), NMU.A(27546), resourceCulture);
            }
        }

        internal static string _8 {
            get {
                return YGV.A(AHV.A(), NMU.A(27551), resourceCulture);
            }
        }

        internal static string _9 {
            get {
                return YGV.A(AHV.A(), NMU.A(27556), resourceCulture);
            }
        }

        internal static string AllPetiteCaps {
            get {
                return YGV.A(AHV.A(), NMU.A(27561), resourceCulture);
            }
        }

        internal static string AllSmallCaps {
            get {
                return YGV.A(AHV.A(), NMU.A(27588), resourceCulture);
            }
        }

        internal static string AnnotationAlternates {
            get {
                return YGV.A(AHV.A(), NMU.A(27613), resourceCulture);
            }
        }

        internal static string Capitals {
            get {
                return YGV.A(AHV.A(), NMU.A(27654), resourceCulture);
            }
        }

        internal static string CapitalSpacing {
            get {
                return YGV.A(AHV.A(), NMU.A(27671), resourceCulture);
            }
        }

        internal static string CaseSensitiveForms {
            get {
                return YGV.A(AHV.A(), NMU.A(27700), resourceCulture);
            }
        }

        internal static string ContextualAlternates {
            get {
                return YGV.A(AHV.A(), NMU.A(27737), resourceCulture);
            }
        }

        internal static string ContextualLigatures {
            get {
                return YGV.A(AHV.A(), NMU.A(27778), resourceCulture);
            }
        }

        internal static string ContextualSwashes {
            get {
                return YGV.A(AHV.A(), NMU.A(27817), resourceCulture);
            }
        }

        internal static string Digits {
            get {
                return YGV.A(AHV.A(), NMU.A(11256), resourceCulture);
            }
        }

        internal static string Disabled {
            get {
                return YGV.A(AHV.A(), NMU.A(27852), resourceCulture);
            }
        }

        internal static string DiscretionaryLigatures {
            get {
                return YGV.A(AHV.A(), NMU.A(27869), resourceCulture);
            }
        }

        internal static string EastAsianExpertForms {
            get {
                return YGV.A(AHV.A(), NMU.A(27914), resourceCulture);
            }
        }

        internal static string EastAsianLanguage {
            get {
                return YGV.A(AHV.A(), NMU.A(27955), resourceCulture);
            }
        }

        internal static string EastAsianWidths {
            get {
                return YGV.A(AHV.A(), NMU.A(27990), resourceCulture);
            }
        }

        internal static string Enabled {
            get {
                return YGV.A(AHV.A(), NMU.A(28021), resourceCulture);
            }
        }

        internal static string Fraction {
            get {
                return YGV.A(AHV.A(), NMU.A(28036), resourceCulture);
            }
        }

        internal static string Full {
            get {
                return YGV.A(AHV.A(), NMU.A(28053), resourceCulture);
            }
        }

        internal static string Half {
            get {
                return YGV.A(AHV.A(), NMU.A(28062), resourceCulture);
            }
        }

        internal static string HistoricalForms {
            get {
                return YGV.A(AHV.A(), NMU.A(28071), resourceCulture);
            }
        }

        internal static string HistoricalLigatures {
            get {
                return YGV.A(AHV.A(), NMU.A(28102), resourceCulture);
            }
        }

        internal static string HojoKanji {
            get {
                return YGV.A(AHV.A(), NMU.A(28141), resourceCulture);
            }
        }

        internal static string Inferior {
            get {
                return YGV.A(AHV.A(), NMU.A(28160), resourceCulture);
            }
        }

        internal static string Jis04 {
            get {
                return YGV.A(AHV.A(), NMU.A(28177), resourceCulture);
            }
        }

        internal static string Jis78 {
            get {
                return YGV.A(AHV.A(), NMU.A(28188), resourceCulture);
            }
        }

        internal static string Jis83 {
            get {
                return YGV.A(AHV.A(), NMU.A(28199), resourceCulture);
            }
        }

        internal static string Jis90 {
            get {
                return YGV.A(AHV.A(), NMU.A(28210), resourceCulture);
            }
        }

        internal static string Kerning {
            get {
                return YGV.A(AHV.A(), NMU.A(28221), resourceCulture);
            }
        }

        internal static string Lining {
            get {
                return YGV.A(AHV.A(), NMU.A(28236), resourceCulture);
            }
        }

        internal static string MathematicalGreek {
            get {
                return YGV.A(AHV.A(), NMU.A(28249), resourceCulture);
            }
        }

        internal static string NlcKanji {
            get {
                return YGV.A(AHV.A(), NMU.A(28284), resourceCulture);
            }
        }

        internal static string Normal {
            get {
                return YGV.A(AHV.A(), NMU.A(28301), resourceCulture);
            }
        }

        internal static string NumeralAlignment {
            get {
                return YGV.A(AHV.A(), NMU.A(28314), resourceCulture);
            }
        }

        internal static string NumeralStyle {
            get {
                return YGV.A(AHV.A(), NMU.A(28347), resourceCulture);
            }
        }

        internal static string OldStyle {
            get {
                return YGV.A(AHV.A(), NMU.A(28372), resourceCulture);
            }
        }

        internal static string OneHalf {
            get {
                return YGV.A(AHV.A(), NMU.A(11269), resourceCulture);
            }
        }

        internal static string Ordinal {
            get {
                return YGV.A(AHV.A(), NMU.A(28389), resourceCulture);
            }
        }

        internal static string PetiteCaps {
            get {
                return YGV.A(AHV.A(), NMU.A(28404), resourceCulture);
            }
        }

        internal static string Proportional {
            get {
                return YGV.A(AHV.A(), NMU.A(28425), resourceCulture);
            }
        }

        internal static string Quarter {
            get {
                return YGV.A(AHV.A(), NMU.A(28450), resourceCulture);
            }
        }

        internal static string Ruby {
            get {
                return YGV.A(AHV.A(), NMU.A(28465), resourceCulture);
            }
        }

        internal static string Simplified {
            get {
                return YGV.A(AHV.A(), NMU.A(28474), resourceCulture);
            }
        }

        internal static string simulated {
            get {
                return YGV.A(AHV.A(), NMU.A(11540), resourceCulture);
            }
        }

        internal static string Slashed {
            get {
                return YGV.A(AHV.A(), NMU.A(28495), resourceCulture);
            }
        }

        internal static string SlashedZero {
            get {
                return YGV.A(AHV.A(), NMU.A(28510), resourceCulture);
            }
        }

        internal static string SmallCaps {
            get {
                return YGV.A(AHV.A(), NMU.A(28533), resourceCulture);
            }
        }

        internal static string Stacked {
            get {
                return YGV.A(AHV.A(), NMU.A(28552), resourceCulture);
            }
        }

        internal static string StandardLigatures {
            get {
                return YGV.A(AHV.A(), NMU.A(28567), resourceCulture);
            }
        }

        internal static string StandardSwashes {
            get {
                return YGV.A(AHV.A(), NMU.A(28602), resourceCulture);
            }
        }

        internal static string StylisticAlternates {
            get {
                return YGV.A(AHV.A(), NMU.A(28633), resourceCulture);
            }
        }

        internal static string StylisticSet1 {
            get {
                return YGV.A(AHV.A(), NMU.A(28672), resourceCulture);
            }
        }

        internal static string StylisticSet10 {
            get {
                return YGV.A(AHV.A(), NMU.A(28699), resourceCulture);
            }
        }

        internal static string StylisticSet11 {
            get {
                return YGV.A(AHV.A(), NMU.A(28728), resourceCulture);
            }
        }

        internal static string StylisticSet12 {
            get {
                return YGV.A(AHV.A(), NMU.A(28757), resourceCulture);
            }
        }

        internal static string StylisticSet13 {
            get {
                return YGV.A(AHV.A(), NMU.A(28786), resourceCulture);
            }
        }

        internal static string StylisticSet14 {
            get {
                return YGV.A(AHV.A(), NMU.A(28815), resourceCulture);
            }
        }

        internal static string StylisticSet15 {
            get {
                return YGV.A(AHV.A(), NMU.A(28844), resourceCulture);
            }
        }

        internal static string StylisticSet16 {
            get {
                return YGV.A(AHV.A(), NMU.A(28873), resourceCulture);
            }
        }

        internal static string StylisticSet17 {
            get {
                return YGV.A(AHV.A(), NMU.A(28902), resourceCulture);
            }
        }

        internal static string StylisticSet18 {
            get {
                return YGV.A(AHV.A(), NMU.A(28931), resourceCulture);
            }
        }

        internal static string StylisticSet19 {
            get {
                return YGV.A(AHV.A(), NMU.A(28960), resourceCulture);
            }
        }

        internal static string StylisticSet2 {
            get {
                return YGV.A(AHV.A(), NMU.A(28989), resourceCulture);
            }
        }

        internal static string StylisticSet20 {
            get {
                return YGV.A(AHV.A(), NMU.A(29016), resourceCulture);
            }
        }

        internal static string StylisticSet3 {
            get {
                return YGV.A(AHV.A(), NMU.A(29045), resourceCulture);
            }
        }

        internal static string StylisticSet4 {
            get {
                return YGV.A(AHV.A(), NMU.A(29072), resourceCulture);
            }
        }

        internal static string StylisticSet5 {
            get {
                return YGV.A(AHV.A(), NMU.A(29099), resourceCulture);
            }
        }

        internal static string StylisticSet6 {
            get {
                return YGV.A(AHV.A(), NMU.A(29126), resourceCulture);
            }
        }

        internal static string StylisticSet7 {
            get {
                return YGV.A(AHV.A(), NMU.A(29153), resourceCulture);
            }
        }

        internal static string StylisticSet8 {
            get {
                return YGV.A(AHV.A(), NMU.A(29180), resourceCulture);
            }
        }

        internal static string StylisticSet9 {
            get {
                return YGV.A(AHV.A(), NMU.A(29207), resourceCulture);
            }
        }

        internal static string Subscript {
            get {
                return YGV.A(AHV.A(), NMU.A(29234), resourceCulture);
            }
        }

        internal static string Superscript {
            get {
                return YGV.A(AHV.A(), NMU.A(29253), resourceCulture);
            }
        }

        internal static string Tabular {
            get {
                return YGV.A(AHV.A(), NMU.A(29276), resourceCulture);
            }
        }

        internal static string Third {
            get {
                return YGV.A(AHV.A(), NMU.A(29291), resourceCulture);
            }
        }

        internal static string Titling {
            get {
                return YGV.A(AHV.A(), NMU.A(29302), resourceCulture);
            }
        }

        internal static string Traditional {
            get {
                return YGV.A(AHV.A(), NMU.A(29317), resourceCulture);
            }
        }

        internal static string TraditionalNames {
            get {
                return YGV.A(AHV.A(), NMU.A(29340), resourceCulture);
            }
        }

        internal static string Unicase {
            get {
                return YGV.A(AHV.A(), NMU.A(29373), resourceCulture);
            }
        }

        internal static string Variants {
            get {
                return YGV.A(AHV.A(), NMU.A(29388), resourceCulture);
            }
        }
    }
}
