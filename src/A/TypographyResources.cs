namespace A
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class TypographyResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal TypographyResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (QTRB.A(resourceMan, null))
                {
                    ResourceManager manager = OTRB.A(AJPB.A(28370), PTRB.A(YLPB.A(typeof(TypographyResources).TypeHandle)));
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string _0
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8894), resourceCulture);
            }
        }

        internal static string _1
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8899), resourceCulture);
            }
        }

        internal static string _2
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8904), resourceCulture);
            }
        }

        internal static string _3
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8909), resourceCulture);
            }
        }

        internal static string _4
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8914), resourceCulture);
            }
        }

        internal static string _5
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8919), resourceCulture);
            }
        }

        internal static string _6
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8924), resourceCulture);
            }
        }

        internal static string _7
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8929), resourceCulture);
            }
        }

        internal static string _8
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8934), resourceCulture);
            }
        }

        internal static string _9
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8939), resourceCulture);
            }
        }

        internal static string AllPetiteCaps
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28383), resourceCulture);
            }
        }

        internal static string AllSmallCaps
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28410), resourceCulture);
            }
        }

        internal static string AnnotationAlternates
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28435), resourceCulture);
            }
        }

        internal static string Capitals
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28476), resourceCulture);
            }
        }

        internal static string CapitalSpacing
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28493), resourceCulture);
            }
        }

        internal static string CaseSensitiveForms
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28522), resourceCulture);
            }
        }

        internal static string ContextualAlternates
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28559), resourceCulture);
            }
        }

        internal static string ContextualLigatures
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28600), resourceCulture);
            }
        }

        internal static string ContextualSwashes
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28639), resourceCulture);
            }
        }

        internal static string Digits
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8653), resourceCulture);
            }
        }

        internal static string Disabled
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8862), resourceCulture);
            }
        }

        internal static string DiscretionaryLigatures
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28674), resourceCulture);
            }
        }

        internal static string EastAsianExpertForms
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28719), resourceCulture);
            }
        }

        internal static string EastAsianLanguage
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28760), resourceCulture);
            }
        }

        internal static string EastAsianWidths
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28795), resourceCulture);
            }
        }

        internal static string Enabled
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8879), resourceCulture);
            }
        }

        internal static string Fraction
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28826), resourceCulture);
            }
        }

        internal static string Full
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28843), resourceCulture);
            }
        }

        internal static string Half
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28852), resourceCulture);
            }
        }

        internal static string HistoricalForms
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28861), resourceCulture);
            }
        }

        internal static string HistoricalLigatures
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28892), resourceCulture);
            }
        }

        internal static string HojoKanji
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28931), resourceCulture);
            }
        }

        internal static string Inferior
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28950), resourceCulture);
            }
        }

        internal static string Jis04
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28967), resourceCulture);
            }
        }

        internal static string Jis78
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28978), resourceCulture);
            }
        }

        internal static string Jis83
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(28989), resourceCulture);
            }
        }

        internal static string Jis90
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29000), resourceCulture);
            }
        }

        internal static string Kerning
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29011), resourceCulture);
            }
        }

        internal static string Lining
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29026), resourceCulture);
            }
        }

        internal static string MathematicalGreek
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29039), resourceCulture);
            }
        }

        internal static string NlcKanji
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29074), resourceCulture);
            }
        }

        internal static string Normal
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29091), resourceCulture);
            }
        }

        internal static string NumeralAlignment
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29104), resourceCulture);
            }
        }

        internal static string NumeralStyle
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29137), resourceCulture);
            }
        }

        internal static string OldStyle
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29162), resourceCulture);
            }
        }

        internal static string OneHalf
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(8666), resourceCulture);
            }
        }

        internal static string Ordinal
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29179), resourceCulture);
            }
        }

        internal static string PetiteCaps
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29194), resourceCulture);
            }
        }

        internal static string Proportional
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29215), resourceCulture);
            }
        }

        internal static string Quarter
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29240), resourceCulture);
            }
        }

        internal static string Ruby
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29255), resourceCulture);
            }
        }

        internal static string Simplified
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29264), resourceCulture);
            }
        }

        internal static string simulated
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(25522), resourceCulture);
            }
        }

        internal static string Slashed
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29285), resourceCulture);
            }
        }

        internal static string SlashedZero
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29300), resourceCulture);
            }
        }

        internal static string SmallCaps
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29323), resourceCulture);
            }
        }

        internal static string Stacked
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29342), resourceCulture);
            }
        }

        internal static string StandardLigatures
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29357), resourceCulture);
            }
        }

        internal static string StandardSwashes
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29392), resourceCulture);
            }
        }

        internal static string StylisticAlternates
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29423), resourceCulture);
            }
        }

        internal static string StylisticSet1
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29462), resourceCulture);
            }
        }

        internal static string StylisticSet10
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29489), resourceCulture);
            }
        }

        internal static string StylisticSet11
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29518), resourceCulture);
            }
        }

        internal static string StylisticSet12
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29547), resourceCulture);
            }
        }

        internal static string StylisticSet13
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29576), resourceCulture);
            }
        }

        internal static string StylisticSet14
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29605), resourceCulture);
            }
        }

        internal static string StylisticSet15
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29634), resourceCulture);
            }
        }

        internal static string StylisticSet16
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29663), resourceCulture);
            }
        }

        internal static string StylisticSet17
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29692), resourceCulture);
            }
        }

        internal static string StylisticSet18
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29721), resourceCulture);
            }
        }

        internal static string StylisticSet19
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29750), resourceCulture);
            }
        }

        internal static string StylisticSet2
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29779), resourceCulture);
            }
        }

        internal static string StylisticSet20
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29806), resourceCulture);
            }
        }

        internal static string StylisticSet3
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29835), resourceCulture);
            }
        }

        internal static string StylisticSet4
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29862), resourceCulture);
            }
        }

        internal static string StylisticSet5
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29889), resourceCulture);
            }
        }

        internal static string StylisticSet6
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29916), resourceCulture);
            }
        }

        internal static string StylisticSet7
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29943), resourceCulture);
            }
        }

        internal static string StylisticSet8
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29970), resourceCulture);
            }
        }

        internal static string StylisticSet9
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(29997), resourceCulture);
            }
        }

        internal static string Subscript
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30024), resourceCulture);
            }
        }

        internal static string Superscript
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30043), resourceCulture);
            }
        }

        internal static string Tabular
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30066), resourceCulture);
            }
        }

        internal static string Third
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30081), resourceCulture);
            }
        }

        internal static string Titling
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30092), resourceCulture);
            }
        }

        internal static string Traditional
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30107), resourceCulture);
            }
        }

        internal static string TraditionalNames
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30130), resourceCulture);
            }
        }

        internal static string Unicase
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30163), resourceCulture);
            }
        }

        internal static string Variants
        {
            get
            {
                return GKQB.A(IKQB.A(), AJPB.A(30178), resourceCulture);
            }
        }
    }
}
