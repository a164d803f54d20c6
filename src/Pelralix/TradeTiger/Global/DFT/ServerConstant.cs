/*
 * Keeps process-wide connection settings and string values in one static class. Server type, IP,
 * certificate, selected value and API base address are plain static storage: callers write them at
 * run time and read them back later, and nothing here validates or synchronizes them. The ValueNN
 * fields are set during type initialization from global::A.VVD.A, each with its own numeric
 * argument. Most UrlNN properties build their result on every read by passing a base from AIJ.A,
 * EQF.A, BIJ.A or ApiBaseUrl, together with a VVD.A string, to MYD.A. A base that changes between
 * reads therefore changes the returned address.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Because the class is static, one copy of every field is shared by all callers in the
    /// process. Field initializers run in the order they are written, before the fields are first
    /// used, so the declaration order below matters.
    /// </summary>
    public static class ServerConstant
    {
        /// <summary>
        /// Backing field for ServerType; it starts null, and nothing here limits it to the Internal
        /// or External constants.
        /// </summary>
        private static string serverType;
        /// <summary>
        /// Backing field for ServerIp; it is null until the setter is called, and any string is
        /// accepted.
        /// </summary>
        private static string serverIp;
        /// <summary>
        /// Backing field for ServerCerti; it has no initializer, so reads return null until
        /// something assigns it.
        /// </summary>
        private static string serverCerti;
        /// <summary>
        /// Backing field for ApiBaseUrl, with no initializer; Url027, Url028, Url058 and Url072
        /// pass whatever it holds at read time, which is null until it is assigned.
        /// </summary>
        private static string apiBaseUrl;
        /// <summary>
        /// Public constants are copied into any calling assembly at compile time, so changing this
        /// text also requires rebuilding those callers.
        /// </summary>
        public const string Internal = "INTERNAL";
        public const string External = "EXTERNAL";
        /// <summary>
        /// Declared static readonly rather than const, so callers read the character from this
        /// field at run time instead of having it copied into their own code.
        /// </summary>
        internal static readonly char Separator = '/';
        /// <summary>
        /// Readonly like Separator, so the character cannot be reassigned after type
        /// initialization.
        /// </summary>
        internal static readonly char Dash = '-';
        /// <summary>
        /// The field is not readonly and hands out the array reference itself. Any code in the
        /// assembly can replace the whole array or overwrite any of its three elements, and every
        /// other reader sees the change at once.
        /// </summary>
        internal static string[] Values = new string[] { global::A.VVD.A(127225), global::A.VVD.A(78421), global::A.VVD.A(127248) };
        /// <summary>
        /// Each ValueNN is computed once during type initialization from VVD.A with the argument
        /// shown. The readonly ones cannot be reassigned afterwards, so any change to them has to
        /// happen here.
        /// </summary>
        internal static readonly string Value01 = global::A.VVD.A(127295);
        internal static readonly string Value02 = global::A.VVD.A(127344);
        internal static readonly string Value03 = global::A.VVD.A(127401);
        internal static readonly string Value04 = global::A.VVD.A(127460);
        internal static readonly string Value05 = global::A.VVD.A(127513);
        internal static readonly string Value06 = global::A.VVD.A(127562);
        internal static readonly string Value07 = global::A.VVD.A(127611);
        internal static readonly string Value08 = global::A.VVD.A(127666);
        internal static readonly string Value09 = global::A.VVD.A(127721);
        internal static readonly string Value10 = global::A.VVD.A(127772);
        /// <summary>
        /// Value11 is not readonly, so unlike most of its neighbours it can be reassigned at run
        /// time by any code in the assembly.
        /// </summary>
        internal static string Value11 = global::A.VVD.A(127835);
        /// <summary>
        /// Value12 is also writable, and it is fetched with the same VVD.A argument as Value07.
        /// </summary>
        internal static string Value12 = global::A.VVD.A(127611);
        internal static readonly string Value13 = global::A.VVD.A(127886);
        internal static readonly string Value14 = global::A.VVD.A(127935);
        internal static readonly string Value15 = global::A.VVD.A(127980);
        internal static readonly string Value16 = global::A.VVD.A(128027);
        internal static readonly string Value17 = global::A.VVD.A(128090);
        internal static readonly string Value18 = global::A.VVD.A(128141);
        internal static readonly string Value19 = global::A.VVD.A(128208);
        internal static readonly string Value20 = global::A.VVD.A(128259);
        internal static readonly string Value21 = global::A.VVD.A(128306);
        internal static readonly string Value22 = global::A.VVD.A(128357);
        internal static readonly string Value23 = global::A.VVD.A(128416);
        internal static readonly string Value24 = global::A.VVD.A(128475);
        internal static readonly string Value25 = global::A.VVD.A(128538);
        internal static readonly string Value26 = global::A.VVD.A(128599);
        internal static readonly string Value27 = global::A.VVD.A(128660);
        /// <summary>
        /// Value28 uses the same VVD.A argument as Value06, and so does Value30 two lines below.
        /// </summary>
        internal static readonly string Value28 = global::A.VVD.A(127562);
        internal static readonly string Value29 = global::A.VVD.A(128725);
        /// <summary>
        /// Value30 repeats the VVD.A argument of Value06 and Value28.
        /// </summary>
        internal static readonly string Value30 = global::A.VVD.A(127562);
        internal static readonly string Value31 = global::A.VVD.A(128770);
        internal static readonly string Value32 = global::A.VVD.A(128821);
        internal static readonly string Value33 = global::A.VVD.A(128868);
        /// <summary>
        /// Value34, Value35 and Value36 reuse the VVD.A arguments of Value19, Value23 and Value24
        /// respectively.
        /// </summary>
        internal static readonly string Value34 = global::A.VVD.A(128208);
        internal static readonly string Value35 = global::A.VVD.A(128416);
        internal static readonly string Value36 = global::A.VVD.A(128475);
        internal static readonly string Value37 = global::A.VVD.A(128919);
        internal static readonly string Value38 = global::A.VVD.A(128980);
        internal static readonly string Value39 = global::A.VVD.A(129037);
        /// <summary>
        /// This line must stay below Value15. Initializers run top to bottom, so if it moved above
        /// Value15 it would copy null instead of the string. The SelectedValue setter replaces only
        /// this field, and readonly Value15 keeps its original string.
        /// </summary>
        private static string selectedValue = Value15;
        /// <summary>
        /// Value40 is writable like Value11 and Value12, so a read may return a string that was
        /// assigned at run time rather than the initial one.
        /// </summary>
        internal static string Value40 = global::A.VVD.A(129096);
        /// <summary>
        /// Value41 is not readonly either, so it can change after type initialization.
        /// </summary>
        internal static string Value41 = global::A.VVD.A(36314);
        /// <summary>
        /// Value42 is the last field set during type initialization; the members below only read or
        /// store state.
        /// </summary>
        internal static readonly string Value42 = global::A.VVD.A(129113);

        /// <summary>
        /// ServerType, ServerIp, ServerCerti, SelectedValue and ApiBaseUrl are pass-through
        /// accessors. Null, empty or repeated assignments are stored exactly as given, and the last
        /// write wins.
        /// </summary>
        internal static string ServerType
        {
            get { return serverType; }
            set { serverType = value; }
        }
        /// <summary>
        /// A read returns the most recent value written by any caller in the process, or null if
        /// none has been written yet.
        /// </summary>
        internal static string ServerIp
        {
            get { return serverIp; }
            set { serverIp = value; }
        }
        /// <summary>
        /// Stores the string it is given without checking it; readers receive the same reference.
        /// </summary>
        internal static string ServerCerti
        {
            get { return serverCerti; }
            set { serverCerti = value; }
        }
        /// <summary>
        /// Reads return Value15's string until the setter is first used; after that they return the
        /// last assigned value.
        /// </summary>
        internal static string SelectedValue
        {
            get { return selectedValue; }
            set { selectedValue = value; }
        }
        /// <summary>
        /// An assignment here changes the next read of Url027, Url028, Url058 and Url072, because
        /// those getters build their result on every get.
        /// </summary>
        internal static string ApiBaseUrl
        {
            get { return apiBaseUrl; }
            set { apiBaseUrl = value; }
        }
        /// <summary>
        /// Each get calls AIJ.A() again and passes its result and the VVD.A string to MYD.A, so
        /// nothing is cached. Code that needs the same address across several calls should read the
        /// property once and keep the result.
        /// </summary>
        internal static string Url001 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119110)); } }
        internal static string Url002 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119177)); } }
        internal static string Url003 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119258)); } }
        internal static string Url004 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119351)); } }
        internal static string Url005 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119432)); } }
        internal static string Url006 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119527)); } }
        internal static string Url007 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119634)); } }
        internal static string Url008 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119737)); } }
        internal static string Url009 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119824)); } }
        internal static string Url010 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119913)); } }
        internal static string Url011 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(119982)); } }
        internal static string Url012 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120069)); } }
        internal static string Url013 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120150)); } }
        internal static string Url014 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120243)); } }
        /// <summary>
        /// Url015 to Url017, Url037, Url063 and Url066 to Url069 take their base from EQF.A()
        /// instead of AIJ.A().
        /// </summary>
        internal static string Url015 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(120334)); } }
        internal static string Url016 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(120367)); } }
        internal static string Url017 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(120410)); } }
        /// <summary>
        /// Url018 returns a VVD.A string directly, with no base and no MYD.A call, so a change to
        /// any base leaves it unchanged; Url062 works the same way.
        /// </summary>
        internal static string Url018 { get { return global::A.VVD.A(120461); } }
        internal static string Url019 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120574)); } }
        internal static string Url020 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120637)); } }
        internal static string Url021 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120732)); } }
        internal static string Url022 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120827)); } }
        internal static string Url023 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(120930)); } }
        internal static string Url024 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121031)); } }
        internal static string Url025 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121134)); } }
        internal static string Url026 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121235)); } }
        /// <summary>
        /// Url027 and Url028 use the ApiBaseUrl property as their base rather than a method call,
        /// so their result depends on what ApiBaseUrl holds at the moment of the read.
        /// </summary>
        internal static string Url027 { get { return global::A.MYD.A(ApiBaseUrl, global::A.VVD.A(121352)); } }
        internal static string Url028 { get { return global::A.MYD.A(ApiBaseUrl, global::A.VVD.A(121459)); } }
        internal static string Url029 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121562)); } }
        internal static string Url030 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121625)); } }
        internal static string Url031 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121696)); } }
        internal static string Url032 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121811)); } }
        internal static string Url033 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(121910)); } }
        internal static string Url034 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122019)); } }
        internal static string Url035 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122094)); } }
        internal static string Url036 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122175)); } }
        internal static string Url037 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(122254)); } }
        internal static string Url038 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122301)); } }
        internal static string Url039 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122406)); } }
        /// <summary>
        /// Url040 to Url049 and Url061 take their base from BIJ.A().
        /// </summary>
        internal static string Url040 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122511)); } }
        internal static string Url041 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122552)); } }
        internal static string Url042 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(36198)); } }
        internal static string Url043 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122615)); } }
        internal static string Url044 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122676)); } }
        internal static string Url045 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122733)); } }
        internal static string Url046 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122782)); } }
        internal static string Url047 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122823)); } }
        internal static string Url048 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122862)); } }
        internal static string Url049 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(122921)); } }
        internal static string Url050 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(122952)); } }
        internal static string Url051 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123047)); } }
        internal static string Url052 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123154)); } }
        internal static string Url053 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123239)); } }
        internal static string Url054 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123332)); } }
        internal static string Url055 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123421)); } }
        internal static string Url056 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123510)); } }
        internal static string Url057 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123589)); } }
        /// <summary>
        /// Url058 is another address built on ApiBaseUrl, so it is affected by the same setter.
        /// </summary>
        internal static string Url058 { get { return global::A.MYD.A(ApiBaseUrl, global::A.VVD.A(123664)); } }
        internal static string Url059 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123759)); } }
        internal static string Url060 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(123848)); } }
        internal static string Url061 { get { return global::A.MYD.A(global::A.BIJ.A(), global::A.VVD.A(123929)); } }
        /// <summary>
        /// Like Url018, this returns a VVD.A string with no base, so no base setting affects it.
        /// </summary>
        internal static string Url062 { get { return global::A.VVD.A(123966); } }
        internal static string Url063 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(124116)); } }
        internal static string Url064 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124165)); } }
        internal static string Url065 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124256)); } }
        internal static string Url066 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(124355)); } }
        internal static string Url067 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(124400)); } }
        internal static string Url068 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(124441)); } }
        internal static string Url069 { get { return global::A.MYD.A(global::A.EQF.A(), global::A.VVD.A(124486)); } }
        internal static string Url070 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124533)); } }
        internal static string Url071 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124626)); } }
        /// <summary>
        /// Url072 is the last of the four addresses built on ApiBaseUrl.
        /// </summary>
        internal static string Url072 { get { return global::A.MYD.A(ApiBaseUrl, global::A.VVD.A(124719)); } }
        internal static string Url073 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124820)); } }
        internal static string Url074 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124901)); } }
        internal static string Url075 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(124964)); } }
        internal static string Url076 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125053)); } }
        internal static string Url077 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125132)); } }
        internal static string Url078 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125203)); } }
        internal static string Url079 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125294)); } }
        internal static string Url080 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125369)); } }
        internal static string Url081 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125442)); } }
        internal static string Url082 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125505)); } }
        internal static string Url083 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125586)); } }
        internal static string Url084 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125663)); } }
        internal static string Url085 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125734)); } }
        internal static string Url086 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125803)); } }
        internal static string Url087 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125876)); } }
        internal static string Url088 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(125961)); } }
        internal static string Url089 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126050)); } }
        internal static string Url090 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126133)); } }
        internal static string Url091 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126224)); } }
        internal static string Url092 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126299)); } }
        internal static string Url093 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126392)); } }
        internal static string Url094 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126463)); } }
        internal static string Url095 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126552)); } }
        internal static string Url096 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126625)); } }
        internal static string Url097 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126698)); } }
        internal static string Url098 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126791)); } }
        internal static string Url099 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126884)); } }
        internal static string Url100 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(126955)); } }
        internal static string Url101 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(127022)); } }
        internal static string Url102 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(127095)); } }
        /// <summary>
        /// Url103 is the final address built on AIJ.A(); new entries follow the same pattern of a
        /// base and a VVD.A argument passed to MYD.A.
        /// </summary>
        internal static string Url103 { get { return global::A.MYD.A(global::A.AIJ.A(), global::A.VVD.A(127164)); } }
    }
}
