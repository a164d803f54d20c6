/*
 * Declares 130 sealed internal classes, each with one static field typed as the class itself, and
 * in five of them a second such field named AlternateInstance, giving each type an assembly-wide
 * slot for an object of that type. The classes declare no constructors, methods or other state,
 * and nothing here creates an instance or assigns a field, so every slot reads null until other
 * code in the assembly stores an object. No field is readonly, so a stored object can later be
 * replaced or cleared. Fields are internal or protected internal; since every class is sealed,
 * both forms reach the same code.
 */
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indicators;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.IgniteScanner.Internal
{
    /// <summary>
    /// With no constructor declared, the language supplies a public parameterless one, but the
    /// class being internal keeps construction within this assembly; being sealed, nothing can
    /// derive from it.
    /// </summary>
    internal sealed class Reserved001
    {
        /// <summary>
        /// Static, so one reference is shared by all code instead of one per object; it holds null
        /// until something assigns it, so readers must check before dereferencing.
        /// </summary>
        internal static Reserved001 Instance;
    }

    internal sealed class Reserved002
    {
        /// <summary>
        /// Protected internal means internal or derived-class access, and since a sealed class can
        /// have no derived class, this field is reachable from exactly the same code as a plain
        /// internal one.
        /// </summary>
        protected internal static Reserved002 Instance;
    }

    internal sealed class Reserved003
    {
        /// <summary>
        /// Not readonly, so any code in the assembly can overwrite or clear this reference at any
        /// time, and a caller that copied it earlier may keep using an object no longer stored
        /// here.
        /// </summary>
        internal static Reserved003 Instance;
    }

    internal sealed class Reserved004
    {
        /// <summary>
        /// Nothing in this class writes the field, so which object reads return depends entirely on
        /// whatever code elsewhere assigned it last.
        /// </summary>
        internal static Reserved004 Instance;
    }

    internal sealed class Reserved005
    {
        /// <summary>
        /// Constructing a new Reserved005 does not touch this field; the slot and any freshly built
        /// object stay unrelated until code explicitly stores one into the other.
        /// </summary>
        internal static Reserved005 Instance;
    }

    internal sealed class Reserved006
    {
        protected internal static Reserved006 Instance;
    }

    internal sealed class Reserved007
    {
        protected internal static Reserved007 Instance;
    }

    internal sealed class Reserved008
    {
        protected internal static Reserved008 Instance;
    }

    internal sealed class Reserved009
    {
        /// <summary>
        /// With no instance fields or overloaded operators, objects of this class differ only by
        /// reference identity, and == on them compares references.
        /// </summary>
        internal static Reserved009 Instance;
    }

    internal sealed class Reserved010
    {
        protected internal static Reserved010 Instance;
    }

    internal sealed class Reserved011
    {
        protected internal static Reserved011 Instance;
    }

    internal sealed class Reserved012
    {
        protected internal static Reserved012 Instance;
    }

    internal sealed class Reserved013
    {
        protected internal static Reserved013 Instance;
    }

    internal sealed class Reserved014
    {
        protected internal static Reserved014 Instance;
    }

    internal sealed class Reserved015
    {
        /// <summary>
        /// There is no field initializer or static constructor, so the null default stands until an
        /// explicit assignment, and reading the field runs no initialization code of its own.
        /// </summary>
        internal static Reserved015 Instance;
    }

    internal sealed class Reserved016
    {
        protected internal static Reserved016 Instance;
    }

    internal sealed class Reserved017
    {
        protected internal static Reserved017 Instance;
    }

    internal sealed class Reserved018
    {
        protected internal static Reserved018 Instance;
    }

    internal sealed class Reserved019
    {
        protected internal static Reserved019 Instance;
    }

    internal sealed class Reserved020
    {
        /// <summary>
        /// Reads and writes of a reference field are atomic in .NET, so a concurrent reader sees
        /// either the previous object or the new one, never a partial value.
        /// </summary>
        internal static Reserved020 Instance;
    }

    internal sealed class Reserved021
    {
        protected internal static Reserved021 Instance;
    }

    internal sealed class Reserved022
    {
        /// <summary>
        /// Instance and AlternateInstance are independent slots: writing one leaves the other as it
        /// was, and they may hold the same object, two different objects, or null.
        /// </summary>
        internal static Reserved022 Instance;
        /// <summary>
        /// Declared protected internal while Instance above is internal; because the class is
        /// sealed, both fields are accessible from the same code.
        /// </summary>
        protected internal static Reserved022 AlternateInstance;
    }

    internal sealed class Reserved023
    {
        protected internal static Reserved023 Instance;
    }

    internal sealed class Reserved024
    {
        protected internal static Reserved024 Instance;
    }

    internal sealed class Reserved025
    {
        internal static Reserved025 Instance;
    }

    internal sealed class Reserved026
    {
        protected internal static Reserved026 Instance;
    }

    internal sealed class Reserved027
    {
        protected internal static Reserved027 Instance;
    }

    internal sealed class Reserved028
    {
        /// <summary>
        /// Static fields act as garbage-collection roots, so any object stored here stays alive
        /// until the field is cleared or overwritten.
        /// </summary>
        internal static Reserved028 Instance;
    }

    internal sealed class Reserved029
    {
        internal static Reserved029 Instance;
    }

    internal sealed class Reserved030
    {
        internal static Reserved030 Instance;
    }

    internal sealed class Reserved031
    {
        protected internal static Reserved031 Instance;
    }

    internal sealed class Reserved032
    {
        protected internal static Reserved032 Instance;
    }

    internal sealed class Reserved033
    {
        internal static Reserved033 Instance;
    }

    internal sealed class Reserved034
    {
        internal static Reserved034 Instance;
    }

    internal sealed class Reserved035
    {
        protected internal static Reserved035 Instance;
    }

    internal sealed class Reserved036
    {
        /// <summary>
        /// Internal and protected internal fields count as non-public for reflection, so a lookup
        /// of this field by name needs BindingFlags.Static together with BindingFlags.NonPublic.
        /// </summary>
        internal static Reserved036 Instance;
    }

    internal sealed class Reserved037
    {
        internal static Reserved037 Instance;
    }

    internal sealed class Reserved038
    {
        protected internal static Reserved038 Instance;
    }

    internal sealed class Reserved039
    {
        protected internal static Reserved039 Instance;
    }

    internal sealed class Reserved040
    {
        protected internal static Reserved040 Instance;
    }

    internal sealed class Reserved041
    {
        /// <summary>
        /// Without ThreadStatic, every thread reads and writes this same single slot rather than a
        /// copy of its own.
        /// </summary>
        internal static Reserved041 Instance;
    }

    internal sealed class Reserved042
    {
        internal static Reserved042 Instance;
    }

    internal sealed class Reserved043
    {
        protected internal static Reserved043 Instance;
    }

    internal sealed class Reserved044
    {
        protected internal static Reserved044 Instance;
    }

    internal sealed class Reserved045
    {
        protected internal static Reserved045 Instance;
    }

    internal sealed class Reserved046
    {
        protected internal static Reserved046 Instance;
    }

    internal sealed class Reserved047
    {
        internal static Reserved047 Instance;
    }

    internal sealed class Reserved048
    {
        protected internal static Reserved048 Instance;
    }

    internal sealed class Reserved049
    {
        /// <summary>
        /// Internal access extends beyond this assembly only to assemblies it names through
        /// InternalsVisibleTo; other assemblies cannot see this field or the class.
        /// </summary>
        internal static Reserved049 Instance;
    }

    internal sealed class Reserved050
    {
        protected internal static Reserved050 Instance;
    }

    internal sealed class Reserved051
    {
        protected internal static Reserved051 Instance;
    }

    internal sealed class Reserved052
    {
        protected internal static Reserved052 Instance;
    }

    internal sealed class Reserved053
    {
        protected internal static Reserved053 Instance;
    }

    internal sealed class Reserved054
    {
        protected internal static Reserved054 Instance;
    }

    internal sealed class Reserved055
    {
        protected internal static Reserved055 Instance;
    }

    internal sealed class Reserved056
    {
        protected internal static Reserved056 Instance;
    }

    internal sealed class Reserved057
    {
        /// <summary>
        /// Storing null is permitted and is how the slot releases its object; the field's type
        /// allows nothing but null or a Reserved057.
        /// </summary>
        internal static Reserved057 Instance;
    }

    internal sealed class Reserved058
    {
        protected internal static Reserved058 Instance;
    }

    internal sealed class Reserved059
    {
        protected internal static Reserved059 Instance;
    }

    internal sealed class Reserved060
    {
        protected internal static Reserved060 Instance;
    }

    internal sealed class Reserved061
    {
        protected internal static Reserved061 Instance;
    }

    internal sealed class Reserved062
    {
        protected internal static Reserved062 Instance;
    }

    internal sealed class Reserved063
    {
        protected internal static Reserved063 Instance;
    }

    internal sealed class Reserved064
    {
        protected internal static Reserved064 Instance;
    }

    internal sealed class Reserved065
    {
        internal static Reserved065 Instance;
    }

    internal sealed class Reserved066
    {
        protected internal static Reserved066 Instance;
    }

    internal sealed class Reserved067
    {
        /// <summary>
        /// Here the access pairing is reversed from Reserved022, with Instance protected internal
        /// and AlternateInstance internal, yet the sealed class again gives both identical reach.
        /// </summary>
        protected internal static Reserved067 Instance;
        internal static Reserved067 AlternateInstance;
    }

    internal sealed class Reserved068
    {
        internal static Reserved068 Instance;
    }

    internal sealed class Reserved069
    {
        protected internal static Reserved069 Instance;
    }

    internal sealed class Reserved070
    {
        protected internal static Reserved070 Instance;
    }

    internal sealed class Reserved071
    {
        protected internal static Reserved071 Instance;
    }

    internal sealed class Reserved072
    {
        protected internal static Reserved072 Instance;
    }

    internal sealed class Reserved073
    {
        protected internal static Reserved073 Instance;
    }

    internal sealed class Reserved074
    {
        /// <summary>
        /// Because the field type is a sealed class, only an exact Reserved074 object or null can
        /// be stored; no subtype can stand in.
        /// </summary>
        internal static Reserved074 Instance;
    }

    internal sealed class Reserved075
    {
        protected internal static Reserved075 Instance;
    }

    internal sealed class Reserved076
    {
        protected internal static Reserved076 Instance;
    }

    internal sealed class Reserved077
    {
        internal static Reserved077 Instance;
    }

    internal sealed class Reserved078
    {
        internal static Reserved078 Instance;
    }

    internal sealed class Reserved079
    {
        internal static Reserved079 Instance;
    }

    internal sealed class Reserved080
    {
        protected internal static Reserved080 Instance;
    }

    internal sealed class Reserved081
    {
        internal static Reserved081 Instance;
    }

    internal sealed class Reserved082
    {
        protected internal static Reserved082 Instance;
    }

    internal sealed class Reserved083
    {
        internal static Reserved083 Instance;
    }

    internal sealed class Reserved084
    {
        protected internal static Reserved084 Instance;
    }

    internal sealed class Reserved085
    {
        protected internal static Reserved085 Instance;
    }

    internal sealed class Reserved086
    {
        protected internal static Reserved086 Instance;
    }

    internal sealed class Reserved087
    {
        internal static Reserved087 Instance;
        /// <summary>
        /// A second independent slot of the same type; code that needs both populated must assign
        /// each, since setting Instance above does not fill this one.
        /// </summary>
        protected internal static Reserved087 AlternateInstance;
    }

    internal sealed class Reserved088
    {
        internal static Reserved088 Instance;
    }

    internal sealed class Reserved089
    {
        internal static Reserved089 Instance;
    }

    internal sealed class Reserved090
    {
        internal static Reserved090 Instance;
    }

    internal sealed class Reserved091
    {
        protected internal static Reserved091 Instance;
    }

    internal sealed class Reserved092
    {
        protected internal static Reserved092 Instance;
    }

    internal sealed class Reserved093
    {
        protected internal static Reserved093 Instance;
    }

    internal sealed class Reserved094
    {
        protected internal static Reserved094 Instance;
    }

    internal sealed class Reserved095
    {
        protected internal static Reserved095 Instance;
    }

    internal sealed class Reserved096
    {
        protected internal static Reserved096 Instance;
    }

    internal sealed class Reserved097
    {
        protected internal static Reserved097 Instance;
    }

    internal sealed class Reserved098
    {
        internal static Reserved098 Instance;
    }

    internal sealed class Reserved099
    {
        internal static Reserved099 Instance;
    }

    internal sealed class Reserved100
    {
        protected internal static Reserved100 Instance;
    }

    internal sealed class Reserved101
    {
        internal static Reserved101 Instance;
    }

    internal sealed class Reserved102
    {
        internal static Reserved102 Instance;
        /// <summary>
        /// Paired with Instance above; reading one never falls back to the other, so a null here is
        /// returned as null even when Instance holds an object.
        /// </summary>
        protected internal static Reserved102 AlternateInstance;
    }

    internal sealed class Reserved103
    {
        internal static Reserved103 Instance;
    }

    internal sealed class Reserved104
    {
        internal static Reserved104 Instance;
    }

    internal sealed class Reserved105
    {
        protected internal static Reserved105 Instance;
    }

    internal sealed class Reserved106
    {
        protected internal static Reserved106 Instance;
    }

    internal sealed class Reserved107
    {
        protected internal static Reserved107 Instance;
    }

    internal sealed class Reserved108
    {
        protected internal static Reserved108 Instance;
    }

    internal sealed class Reserved109
    {
        protected internal static Reserved109 Instance;
    }

    internal sealed class Reserved110
    {
        protected internal static Reserved110 Instance;
    }

    internal sealed class Reserved111
    {
        internal static Reserved111 Instance;
    }

    internal sealed class Reserved112
    {
        protected internal static Reserved112 Instance;
    }

    internal sealed class Reserved113
    {
        internal static Reserved113 Instance;
    }

    internal sealed class Reserved114
    {
        internal static Reserved114 Instance;
    }

    internal sealed class Reserved115
    {
        protected internal static Reserved115 Instance;
    }

    internal sealed class Reserved116
    {
        protected internal static Reserved116 Instance;
    }

    internal sealed class Reserved117
    {
        protected internal static Reserved117 Instance;
    }

    internal sealed class Reserved118
    {
        internal static Reserved118 Instance;
        /// <summary>
        /// As with the other paired classes, this slot and Instance share a type but not storage,
        /// so clearing Instance leaves this reference in place.
        /// </summary>
        protected internal static Reserved118 AlternateInstance;
    }

    internal sealed class Reserved119
    {
        protected internal static Reserved119 Instance;
    }

    internal sealed class Reserved120
    {
        protected internal static Reserved120 Instance;
    }

    internal sealed class Reserved121
    {
        internal static Reserved121 Instance;
    }

    internal sealed class Reserved122
    {
        protected internal static Reserved122 Instance;
    }

    internal sealed class Reserved123
    {
        /// <summary>
        /// This is a plain field, not a property, so no code runs on read or write and no change
        /// notification is raised.
        /// </summary>
        internal static Reserved123 Instance;
    }

    internal sealed class Reserved124
    {
        protected internal static Reserved124 Instance;
    }

    internal sealed class Reserved125
    {
        protected internal static Reserved125 Instance;
    }

    internal sealed class Reserved126
    {
        protected internal static Reserved126 Instance;
    }

    internal sealed class Reserved127
    {
        protected internal static Reserved127 Instance;
    }

    internal sealed class Reserved128
    {
        protected internal static Reserved128 Instance;
    }

    internal sealed class Reserved129
    {
        internal static Reserved129 Instance;
    }

    internal sealed class Reserved130
    {
        /// <summary>
        /// The last slot in the file follows the same rules as the rest: shared across all code,
        /// null until assigned, replaceable at any time, and internal to this assembly.
        /// </summary>
        internal static Reserved130 Instance;
    }
}
