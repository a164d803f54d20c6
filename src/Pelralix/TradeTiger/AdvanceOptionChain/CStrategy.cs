/*
 * Holds a large set of named numeric, text and list values on one object and tells subscribers,
 * through INotifyPropertyChanged, whenever one of them actually changes. Every public property
 * takes the same path: its setter compares the incoming value with a private backing field, and
 * only when they differ does it store the value and then call NotifyPropertyChanged with the
 * property's name as a string literal. That raises PropertyChanged synchronously on the caller's
 * thread. The class computes nothing itself: the strategy, call-side, put-side, ratio,
 * custom-column and previous-value properties are plain stored values that callers assign, and no
 * property updates another. After the empty constructor, numbers start at zero and strings and
 * lists start at null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that a listener can refresh one value at a time rather
    /// than the whole object. Because the class holds no logic beyond store-and-notify, any figure
    /// that depends on others must be recomputed and assigned by the caller.
    /// </summary>
    public class CStrategy : INotifyPropertyChanged
    {
        #region Private Member Variables
        /// <summary>
        /// Each backing field is read and written through its matching property so that every write
        /// can raise PropertyChanged. Writing one of these fields directly from inside the class
        /// would change the value without any notification.
        /// </summary>
        private string _ExchangeName;
        /// <summary>
        /// Stays 0 until assigned; neither the field nor its property checks the value for sign,
        /// zero or NaN.
        /// </summary>
        private double _Strikeprice;
        /// <summary>
        /// From here most values come in groups of four: two List&lt;string&gt; fields with the TT
        /// and LTT suffixes, followed by a Long and a Short double, as in this straddle group. The
        /// lists start as null, not empty, because no constructor or initializer creates them.
        /// </summary>
        private List<string> _StraddleTT;
        private List<string> _StraddleLTT;
        private double _LongStraddle;
        private double _ShortStraddle;
        /// <summary>
        /// The strangle group repeats the four-field layout for the 1, 2 and 3 variants. Nothing in
        /// code ties the three variants together, so a caller must assign each one separately.
        /// </summary>
        private List<string> _Strike1StrangleTT;
        private List<string> _Strike1StrangleLTT;
        private double _Long1StrikeStrangle;
        private double _Short1StrikeStrangle;
        private List<string> _Strike2StrangleTT;
        private List<string> _Strike2StrangleLTT;
        private double _Long2StrikeStrangle;
        private double _Short2StrikeStrangle;
        private List<string> _Strike3StrangleTT;
        private List<string> _Strike3StrangleLTT;
        private double _Long3StrikeStrangle;
        private double _Short3StrikeStrangle;
        /// <summary>
        /// The guts groups use the same TT, LTT, Long and Short layout with their own fields. None
        /// of them shares storage with the strangle fields above.
        /// </summary>
        private List<string> _Strike1GutsTT;
        private List<string> _Strike1GutsLTT;
        private double _Long1StrikeGuts;
        private double _Short1StrikeGuts;
        private List<string> _Strike2GutsTT;
        private List<string> _Strike2GutsLTT;
        private double _Long2StrikeGuts;
        private double _Short2StrikeGuts;
        private List<string> _Strike3GutsTT;
        private List<string> _Strike3GutsLTT;
        private double _Long3StrikeGuts;
        private double _Short3StrikeGuts;
        /// <summary>
        /// The call butterfly groups use a lowercase "strike" in their names, unlike the
        /// capitalised "Strike" of the strangle and guts doubles. Each property's notification
        /// string copies its exact spelling.
        /// </summary>
        private List<string> _Call1strikeBFTT;
        private List<string> _Call1strikeBFLTT;
        private double _LongCall1strikeBF;
        private double _ShortCall1strikeBF;
        private List<string> _Call2strikeBFTT;
        private List<string> _Call2strikeBFLTT;
        private double _LongCall2strikeBF;
        private double _ShortCall2strikeBF;
        private List<string> _Call3strikeBFTT;
        private List<string> _Call3strikeBFLTT;
        private double _LongCall3strikeBF;
        private double _ShortCall3strikeBF;
        /// <summary>
        /// The iron butterfly fields mirror the call butterfly fields one to one but are stored
        /// separately, so assigning one group leaves the other unchanged.
        /// </summary>
        private List<string> _Iron1strikeBFTT;
        private List<string> _Iron1strikeBFLTT;
        private double _LongIron1strikeBF;
        private double _ShortIron1strikeBF;
        private List<string> _Iron2strikeBFTT;
        private List<string> _Iron2strikeBFLTT;
        private double _LongIron2strikeBF;
        private double _ShortIron2strikeBF;
        private List<string> _Iron3strikeBFTT;
        private List<string> _Iron3strikeBFLTT;
        private double _LongIron3strikeBF;
        private double _ShortIron3strikeBF;
        /// <summary>
        /// The call condor doubles start with "Longcall" and "Shortcall" in lowercase "call", and
        /// the properties keep that casing.
        /// </summary>
        private List<string> _Call1strikeCondorTT;
        private List<string> _Call1strikeCondorLTT;
        private double _Longcall1strikeCondor;
        private double _Shortcall1strikeCondor;
        private List<string> _Call2strikeCondorTT;
        private List<string> _Call2strikeCondorLTT;
        private double _Longcall2strikeCondor;
        /// <summary>
        /// This name is spelled _Shortcal12strikeCondor, and its property and notification string
        /// match that spelling. Any binding or code that refers to it must use the same letters.
        /// </summary>
        private double _Shortcal12strikeCondor;
        private List<string> _Call3strikeCondorTT;
        private List<string> _Call3strikeCondorLTT;
        private double _Longcall3strikeCondor;
        private double _Shortcall3strikeCondor;
        private List<string> _Iron1strikeCondorTT;
        private List<string> _Iron1strikeCondorLTT;
        private double _LongIron1strikeCondor;
        private double _ShortIron1strikeCondor;
        private List<string> _Iron2strikeCondorTT;
        private List<string> _Iron2strikeCondorLTT;
        private double _LongIron2strikeCondor;
        private double _ShortIron2strikeCondor;
        private List<string> _Iron3strikeCondorTT;
        private List<string> _Iron3strikeCondorLTT;
        private double _LongIron3strikeCondor;
        private double _ShortIron3strikeCondor;
        /// <summary>
        /// The synthetic call group has a single variant rather than 1, 2 and 3, but keeps the same
        /// four-member shape.
        /// </summary>
        private List<string> _SyntheticCallTT;
        private List<string> _SyntheticCallLTT;
        private double _LongSyntheticCall;
        private double _ShortSyntheticCall;
        /// <summary>
        /// The bull spread groups return to the 1, 2 and 3 variant pattern, with a lowercase
        /// "strike" in the double names.
        /// </summary>
        private List<string> _Strike1BullSpreadTT;
        private List<string> _Strike1BullSpreadLTT;
        private double _Long1strikeBullSpread;
        private double _Short1strikeBullSpread;
        private List<string> _Strike2BullSpreadTT;
        private List<string> _Strike2BullSpreadLTT;
        private double _Long2strikeBullSpread;
        private double _Short2strikeBullSpread;
        private List<string> _Strike3BullSpreadTT;
        private List<string> _Strike3BullSpreadLTT;
        private double _Long3strikeBullSpread;
        private double _Short3strikeBullSpread;
        /// <summary>
        /// The call-side block starts here. Each of its values is stored independently, so changing
        /// CallOI, for example, never adjusts CallVol, ChgCallVol or any ratio.
        /// </summary>
        private double _CallOI;
        private double _CallVol;
        private double _ChgCallVol;
        /// <summary>
        /// C2C, C2P and ChgC2P are plain doubles with no link to each other or to the call prices
        /// in this class.
        /// </summary>
        private double _C2C;
        /// <summary>
        /// The trade time is held as a string, not a DateTime, so no parsing or format check
        /// happens; any text, including null, is accepted.
        /// </summary>
        private string _Calllasttradedtime;
        private double _C2P;
        private double _ChgC2P;
        /// <summary>
        /// The four call ratio fields are stored values. Nothing here divides one field by another
        /// to produce them, so a division by zero cannot happen inside this class.
        /// </summary>
        private double _Callthetaratio;
        private double _Callvegaratio;
        private double _Calldeltaratio;
        private double _Callpriceratio;
        private double _CallTheta;
        private double _CallVega;
        private double _CallGamma;
        private double _CallDelta;
        private double _CallSellVolatility;
        private double _CallBuyVolatility;
        private double _CallLtpVolatility;
        private double _CallBuyerPrice;
        /// <summary>
        /// Quantities are int while prices are double. An int field accepts negative numbers and
        /// zero, and nothing here rejects them.
        /// </summary>
        private int _CallBuyerQty;
        private double _CallSellerPrice;
        private int _CallSellerqty;
        private double _CallChange;
        private double _CallLTP;
        /// <summary>
        /// The put-side block lists much the same kinds of values as the call side but roughly in
        /// reverse order. The two sides share no storage.
        /// </summary>
        private double _PutLTP;
        private double _PutChange;
        private int _PutSellerqty;
        private double _PutSellerPrice;
        private int _PutBuyerQty;
        private double _PutBuyerPrice;
        private double _PutLtpVolatility;
        private double _PutBuyVolatility;
        private double _PutSellVolatility;
        private double _PutDelta;
        private double _PutGamma;
        private double _PutVega;
        private double _PutTheta;
        private double _Putpriceratio;
        private double _Putdeltaratio;
        private double _Putvegaratio;
        private double _Putthetaratio;
        /// <summary>
        /// A string like its call counterpart: stored as given, with no parsing.
        /// </summary>
        private string _Putlasttradedtime;
        private double _P2P;
        private double _ChgPutVol;
        private double _PutVol;
        private double _PutOI;
        /// <summary>
        /// The bear spread groups declare Short before Long. That is only declaration order and has
        /// no effect on behaviour or notification.
        /// </summary>
        private List<string> _Strike3BearSpreadTT;
        private List<string> _Strike3BearSpreadLTT;
        private double _Short3strikeBearSpread;
        private double _Long3strikeBearSpread;
        private List<string> _Strike2BearSpreadTT;
        private List<string> _Strike2BearSpreadLTT;
        private double _Short2strikeBearSpread;
        private double _Long2strikeBearSpread;
        private List<string> _Strike1BearSpreadTT;
        private List<string> _Strike1BearSpreadLTT;
        private double _Short1strikeBearSpread;
        private double _Long1strikeBearSpread;
        /// <summary>
        /// The synthetic put fields also list Short before Long and have one variant only.
        /// </summary>
        private List<string> _SyntheticPutTT;
        private List<string> _SyntheticPutLTT;
        private double _ShortSyntheticPut;
        private double _LongSyntheticPut;
        /// <summary>
        /// These condor groups are separate from the call condor and iron condor fields above, even
        /// though the names overlap.
        /// </summary>
        private List<string> _Strike3CondorTT;
        private List<string> _Strike3CondorLTT;
        private double _Short3strikeCondor;
        private double _Long3strikeCondor;
        private List<string> _Strike2CondorTT;
        private List<string> _Strike2CondorLTT;
        private double _Short2strikeCondor;
        private double _Long2strikeCondor;
        private List<string> _Strike1CondorTT;
        private List<string> _Strike1CondorLTT;
        private double _Short1strikeCondor;
        private double _Long1strikeCondor;
        /// <summary>
        /// These butterfly groups are separate from the call and iron butterfly fields above.
        /// </summary>
        private List<string> _Strike3BFTT;
        private List<string> _Strike3BFLTT;
        private double _Short3strikeBF;
        private double _Long3strikeBF;
        private List<string> _Strike2BFTT;
        private List<string> _Strike2BFLTT;
        private double _Short2strikeBF;
        private double _Long2strikeBF;
        private List<string> _Strike1BFTT;
        private List<string> _Strike1BFLTT;
        private double _Short1strikeBF;
        private double _Long1strikeBF;
        /// <summary>
        /// The box group has one variant, with Short declared before Long.
        /// </summary>
        private List<string> _BoxTT;
        private List<string> _BoxLTT;
        private double _ShortBox;
        private double _LongBox;
        private List<string> _ConversionReversalTT;
        private List<string> _ConversionReversalLTT;
        /// <summary>
        /// Conversion and Reversal take the place of the usual Long and Short doubles, next to the
        /// shared ConversionReversal lists.
        /// </summary>
        private double _Conversion;
        private double _Reversal;
        /// <summary>
        /// Tokens are plain ints with no range or uniqueness check, so two objects can hold the
        /// same CallToken.
        /// </summary>
        private int _CallToken;
        private int _PutToken;
        /// <summary>
        /// The strip and strap groups keep the four-member shape with a single variant each.
        /// </summary>
        private List<string> _StripTT;
        private List<string> _StripLTT;
        private double _LongStrip;
        private double _ShortStrip;
        private List<string> _StrapTT;
        private List<string> _StrapLTT;
        private double _LongStrap;
        private double _ShortStrap;
        /// <summary>
        /// The ratio groups are named with "1by2", "1by3" and "2by3" for both call and put sides;
        /// each name keeps its own fields.
        /// </summary>
        private List<string> _CallRatio1by2TT;
        private List<string> _CallRatio1by2LTT;
        private double _LongCallRatio1by2;
        private double _ShortCallRatio1by2;
        private List<string> _CallRatio1by3TT;
        private List<string> _CallRatio1by3LTT;
        private double _LongCallRatio1by3;
        private double _ShortCallRatio1by3;
        private List<string> _CallRatio2by3TT;
        private List<string> _CallRatio2by3LTT;
        private double _LongCallRatio2by3;
        private double _ShortCallRatio2by3;
        private List<string> _PutRatio1by2TT;
        private List<string> _PutRatio1by2LTT;
        private double _LongPutRatio1by2;
        private double _ShortPutRatio1by2;
        private List<string> _PutRatio1by3TT;
        private List<string> _PutRatio1by3LTT;
        private double _LongPutRatio1by3;
        private double _ShortPutRatio1by3;
        private List<string> _PutRatio2by3TT;
        private List<string> _PutRatio2by3LTT;
        private double _LongPutRatio2by3;
        private double _ShortPutRatio2by3;
        /// <summary>
        /// The ladder groups have one call and one put variant.
        /// </summary>
        private List<string> _CallLadderTT;
        private List<string> _CallLadderLTT;
        private double _LongCallLadder;
        private double _ShortCallLadder;
        private List<string> _PutLadderTT;
        private List<string> _PutLadderLTT;
        private double _LongPutLadder;
        private double _ShortPutLadder;
        /// <summary>
        /// These two ratios are stored, not derived. Setting CallOI, PutOI, CallVol or PutVol never
        /// changes them.
        /// </summary>
        private double _PutCallRatioOI;
        private double _PutCallRatioVol;
        /// <summary>
        /// The three custom column groups use Longdiff and Shortdiff doubles in place of Long and
        /// Short, alongside their TT and LTT lists.
        /// </summary>
        private List<string> _Customcol1TT;
        private List<string> _Customcol1LTT;
        private double _Customcol1Longdiff;
        private double _Customcol1Shortdiff;
        private List<string> _Customcol2TT;
        private List<string> _Customcol2LTT;
        private double _Customcol2Longdiff;
        private double _Customcol2Shortdiff;
        private List<string> _Customcol3TT;
        private List<string> _Customcol3LTT;
        private double _Customcol3Longdiff;
        private double _Customcol3Shortdiff;
        /// <summary>
        /// The previous-value fields are never filled from the current ones by this class. A caller
        /// that wants a before-and-after pair must copy, for example, CallLTP into PrevCallLTP
        /// itself before assigning the new CallLTP.
        /// </summary>
        private double _PrevCallLTP;
        private double _PrevPutLTP;
        private double _PrevCallOI;
        private double _PrevPutOI;
        #endregion
        #region Public Properties
       
        /// <summary>
        /// Strings compare by value because string overloads !=, so assigning an equal string held
        /// in a different instance raises no event. Assigning null over a non-null name raises one;
        /// null over null raises none.
        /// </summary>
        public string ExchangeName
        {
            get { return _ExchangeName; }
            set
            {
                // Comparing before assigning keeps repeated writes of the same value quiet.
                // Without it, every write would raise PropertyChanged and listeners would redo
                // their work for nothing.
                if (_ExchangeName != value)
                {
                    // The field is written before notifying so that a handler that reads
                    // ExchangeName inside its callback already sees the new value.
                    _ExchangeName = value;
                    // The literal must equal the property name exactly. Listeners that filter on
                    // the name compare against this text, so renaming the property without
                    // changing the string would stop notifications reaching them.
                    NotifyPropertyChanged("ExchangeName");
                }
            }
        }

        /// <summary>
        /// Double comparison follows IEEE rules. Setting 24500 when 24500 is stored raises nothing,
        /// but setting double.NaN raises the event on every write, because NaN never equals itself.
        /// </summary>
        public double Strikeprice
        {
            get { return _Strikeprice; }
            set
            {
                if (_Strikeprice != value)
                {
                    _Strikeprice = value;
                    NotifyPropertyChanged("Strikeprice");
                }
            }
        }

        /// <summary>
        /// List properties compare by reference, since List&lt;string&gt; does not overload !=.
        /// Assigning a new list with the same items raises PropertyChanged, while adding to or
        /// removing from the list already stored raises nothing, because the setter is never
        /// called.
        /// </summary>
        public List<string> StraddleTT
        {
            // The getter hands out the stored list itself, so a caller that edits it changes this
            // object's state without any notification.
            get { return _StraddleTT; }
            set
            {
                if (_StraddleTT != value)
                {
                    _StraddleTT = value;
                    NotifyPropertyChanged("StraddleTT");
                }
            }
        }

        /// <summary>
        /// Follows the same reference rule as StraddleTT. To make listeners see new contents, build
        /// a fresh list and assign it; for example, replace a two-item list with a new three-item
        /// list.
        /// </summary>
        public List<string> StraddleLTT
        {
            get { return _StraddleLTT; }
            set
            {
                if (_StraddleLTT != value)
                {
                    _StraddleLTT = value;
                    NotifyPropertyChanged("StraddleLTT");
                }
            }
        }

        /// <summary>
        /// Any double is stored as given, including negatives. 0.0 and -0.0 compare equal, so
        /// assigning -0.0 when 0.0 is stored raises no event, and the stored zero keeps its
        /// original sign.
        /// </summary>
        public double LongStraddle
        {
            get { return _LongStraddle; }
            set
            {
                if (_LongStraddle != value)
                {
                    _LongStraddle = value;
                    NotifyPropertyChanged("LongStraddle");
                }
            }
        }

        /// <summary>
        /// Independent of LongStraddle. A caller that updates both gets two separate notifications,
        /// one for each property whose value actually changed.
        /// </summary>
        public double ShortStraddle
        {
            get { return _ShortStraddle; }
            set
            {
                if (_ShortStraddle != value)
                {
                    _ShortStraddle = value;
                    NotifyPropertyChanged("ShortStraddle");
                }
            }
        }

        /// <summary>
        /// Starts as null after construction, so a listener that reads it before the first
        /// assignment gets null rather than an empty list.
        /// </summary>
        public List<string> Strike1StrangleTT
        {
            get { return _Strike1StrangleTT; }
            set
            {
                if (_Strike1StrangleTT != value)
                {
                    _Strike1StrangleTT = value;
                    NotifyPropertyChanged("Strike1StrangleTT");
                }
            }
        }

        /// <summary>
        /// Assigning the list instance that is already stored does nothing: no store and no event.
        /// </summary>
        public List<string> Strike1StrangleLTT
        {
            get { return _Strike1StrangleLTT; }
            set
            {
                if (_Strike1StrangleLTT != value)
                {
                    _Strike1StrangleLTT = value;
                    NotifyPropertyChanged("Strike1StrangleLTT");
                }
            }
        }

        /// <summary>
        /// The strangle and guts doubles use a capital S in "Strike", unlike the lowercase "strike"
        /// of later groups. The notification strings copy each spelling exactly.
        /// </summary>
        public double Long1StrikeStrangle
        {
            get { return _Long1StrikeStrangle; }
            set
            {
                if (_Long1StrikeStrangle != value)
                {
                    _Long1StrikeStrangle = value;
                    NotifyPropertyChanged("Long1StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// Writing 120.25, 120.25 and then 118.0 in a row, starting from the initial 0, raises
        /// PropertyChanged twice: once for the first write and once for the third.
        /// </summary>
        public double Short1StrikeStrangle
        {
            get { return _Short1StrikeStrangle; }
            set
            {
                if (_Short1StrikeStrangle != value)
                {
                    _Short1StrikeStrangle = value;
                    NotifyPropertyChanged("Short1StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// The 1, 2 and 3 strangle groups have separate fields. If one list is assigned to two of
        /// these properties, both refer to the same list, and an in-place edit then affects both
        /// with no event from either.
        /// </summary>
        public List<string> Strike2StrangleTT
        {
            get { return _Strike2StrangleTT; }
            set
            {
                if (_Strike2StrangleTT != value)
                {
                    _Strike2StrangleTT = value;
                    NotifyPropertyChanged("Strike2StrangleTT");
                }
            }
        }

        /// <summary>
        /// Setting null over a stored list raises the event and leaves the property null; setting
        /// null again raises nothing.
        /// </summary>
        public List<string> Strike2StrangleLTT
        {
            get { return _Strike2StrangleLTT; }
            set
            {
                if (_Strike2StrangleLTT != value)
                {
                    _Strike2StrangleLTT = value;
                    NotifyPropertyChanged("Strike2StrangleLTT");
                }
            }
        }

        /// <summary>
        /// Computed values can differ from how they look in decimal: 0.1 + 0.2 is
        /// 0.30000000000000004, so assigning it when 0.3 is stored counts as a change and raises
        /// the event.
        /// </summary>
        public double Long2StrikeStrangle
        {
            get { return _Long2StrikeStrangle; }
            set
            {
                if (_Long2StrikeStrangle != value)
                {
                    _Long2StrikeStrangle = value;
                    NotifyPropertyChanged("Long2StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// No rounding or tolerance is applied, so values that differ only in the last bit still
        /// count as a change and notify.
        /// </summary>
        public double Short2StrikeStrangle
        {
            get { return _Short2StrikeStrangle; }
            set
            {
                if (_Short2StrikeStrangle != value)
                {
                    _Short2StrikeStrangle = value;
                    NotifyPropertyChanged("Short2StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// The third strangle variant's lists follow the same null-start and reference-comparison
        /// rules as the first two.
        /// </summary>
        public List<string> Strike3StrangleTT
        {
            get { return _Strike3StrangleTT; }
            set
            {
                if (_Strike3StrangleTT != value)
                {
                    _Strike3StrangleTT = value;
                    NotifyPropertyChanged("Strike3StrangleTT");
                }
            }
        }

        /// <summary>
        /// Equal-looking lists are never compared item by item; only the reference decides whether
        /// the setter stores the value and notifies.
        /// </summary>
        public List<string> Strike3StrangleLTT
        {
            get { return _Strike3StrangleLTT; }
            set
            {
                if (_Strike3StrangleLTT != value)
                {
                    _Strike3StrangleLTT = value;
                    NotifyPropertyChanged("Strike3StrangleLTT");
                }
            }
        }

        /// <summary>
        /// Setting double.PositiveInfinity twice raises the event only once, because infinity
        /// equals itself, unlike NaN.
        /// </summary>
        public double Long3StrikeStrangle
        {
            get { return _Long3StrikeStrangle; }
            set
            {
                if (_Long3StrikeStrangle != value)
                {
                    _Long3StrikeStrangle = value;
                    NotifyPropertyChanged("Long3StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// The last strangle double. Nothing links it to Long3StrikeStrangle, so the pair can hold
        /// any combination of values.
        /// </summary>
        public double Short3StrikeStrangle
        {
            get { return _Short3StrikeStrangle; }
            set
            {
                if (_Short3StrikeStrangle != value)
                {
                    _Short3StrikeStrangle = value;
                    NotifyPropertyChanged("Short3StrikeStrangle");
                }
            }
        }

        /// <summary>
        /// Guts lists behave like the strangle lists: null until assigned and compared by
        /// reference.
        /// </summary>
        public List<string> Strike1GutsTT
        {
            get { return _Strike1GutsTT; }
            set
            {
                // The comparison here is written as value != field, while other setters write
                // field != value. Both orders compare the same two operands, so the result and the
                // notification are identical.
                if (value != _Strike1GutsTT)
                {
                    _Strike1GutsTT = value;
                    NotifyPropertyChanged("Strike1GutsTT");
                }
            }
        }

        /// <summary>
        /// Replacing this list with a new empty list when null is stored counts as a change and
        /// notifies, because an empty list and null are different references.
        /// </summary>
        public List<string> Strike1GutsLTT
        {
            get { return _Strike1GutsLTT; }
            set
            {
                if (value != _Strike1GutsLTT)
                {
                    _Strike1GutsLTT = value;
                    NotifyPropertyChanged("Strike1GutsLTT");
                }
            }
        }

        /// <summary>
        /// Stored as given with no range check; assigning 0 right after construction raises
        /// nothing, because the field already holds 0.
        /// </summary>
        public double Long1StrikeGuts
        {
            get { return _Long1StrikeGuts; }
            set
            {
                if (_Long1StrikeGuts != value)
                {
                    _Long1StrikeGuts = value;
                    NotifyPropertyChanged("Long1StrikeGuts");
                }
            }
        }

        /// <summary>
        /// Example: from 0, assigning 45.5 raises one event; assigning 45.5 again raises none.
        /// </summary>
        public double Short1StrikeGuts
        {
            get { return _Short1StrikeGuts; }
            set
            {
                if (_Short1StrikeGuts != value)
                {
                    _Short1StrikeGuts = value;
                    NotifyPropertyChanged("Short1StrikeGuts");
                }
            }
        }

        /// <summary>
        /// The second guts variant's lists are independent of the first variant's.
        /// </summary>
        public List<string> Strike2GutsTT
        {
            get { return _Strike2GutsTT; }
            set
            {
                if (value != _Strike2GutsTT)
                {
                    _Strike2GutsTT = value;
                    NotifyPropertyChanged("Strike2GutsTT");
                }
            }
        }

        /// <summary>
        /// An in-place Clear on the stored list leaves the property pointing at the same, now
        /// empty, list without raising anything.
        /// </summary>
        public List<string> Strike2GutsLTT
        {
            get { return _Strike2GutsLTT; }
            set
            {
                if (value != _Strike2GutsLTT)
                {
                    _Strike2GutsLTT = value;
                    NotifyPropertyChanged("Strike2GutsLTT");
                }
            }
        }

        /// <summary>
        /// Like the other doubles, the comparison is exact, with no epsilon.
        /// </summary>
        public double Long2StrikeGuts
        {
            get { return _Long2StrikeGuts; }
            set
            {
                if (_Long2StrikeGuts != value)
                {
                    _Long2StrikeGuts = value;
                    NotifyPropertyChanged("Long2StrikeGuts");
                }
            }
        }

        /// <summary>
        /// The setter does not check the value against Long2StrikeGuts or any other field.
        /// </summary>
        public double Short2StrikeGuts
        {
            get { return _Short2StrikeGuts; }
            set
            {
                if (_Short2StrikeGuts != value)
                {
                    _Short2StrikeGuts = value;
                    NotifyPropertyChanged("Short2StrikeGuts");
                }
            }
        }

        /// <summary>
        /// The third guts variant's lists, null until the first assignment.
        /// </summary>
        public List<string> Strike3GutsTT
        {
            get { return _Strike3GutsTT; }
            set
            {
                if (value != _Strike3GutsTT)
                {
                    _Strike3GutsTT = value;
                    NotifyPropertyChanged("Strike3GutsTT");
                }
            }
        }

        /// <summary>
        /// Assigning a copy made with new List&lt;string&gt;(old) raises the event even though its
        /// items match the old list.
        /// </summary>
        public List<string> Strike3GutsLTT
        {
            get { return _Strike3GutsLTT; }
            set
            {
                if (value != _Strike3GutsLTT)
                {
                    _Strike3GutsLTT = value;
                    NotifyPropertyChanged("Strike3GutsLTT");
                }
            }
        }

        /// <summary>
        /// An assignment of NaN here notifies every time, so a caller that writes NaN on each
        /// refresh triggers a listener update on each refresh.
        /// </summary>
        public double Long3StrikeGuts
        {
            get { return _Long3StrikeGuts; }
            set
            {
                if (_Long3StrikeGuts != value)
                {
                    _Long3StrikeGuts = value;
                    NotifyPropertyChanged("Long3StrikeGuts");
                }
            }
        }

        /// <summary>
        /// The last guts double, stored and notified like the others.
        /// </summary>
        public double Short3StrikeGuts
        {
            get { return _Short3StrikeGuts; }
            set
            {
                if (_Short3StrikeGuts != value)
                {
                    _Short3StrikeGuts = value;
                    NotifyPropertyChanged("Short3StrikeGuts");
                }
            }
        }

        /// <summary>
        /// The call butterfly lists use the lowercase "strike" spelling in both the property name
        /// and its notification string.
        /// </summary>
        public List<string> Call1strikeBFTT
        {
            get { return _Call1strikeBFTT; }
            set
            {
                if (value != _Call1strikeBFTT)
                {
                    _Call1strikeBFTT = value;
                    NotifyPropertyChanged("Call1strikeBFTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies: the same list instance reassigned raises nothing, even
        /// after its items were changed.
        /// </summary>
        public List<string> Call1strikeBFLTT
        {
            get { return _Call1strikeBFLTT; }
            set
            {
                if (value != _Call1strikeBFLTT)
                {
                    _Call1strikeBFLTT = value;
                    NotifyPropertyChanged("Call1strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// Stored exactly as assigned; this class does not derive it from the call prices.
        /// </summary>
        public double LongCall1strikeBF
        {
            get { return _LongCall1strikeBF; }
            set
            {
                if (_LongCall1strikeBF != value)
                {
                    _LongCall1strikeBF = value;
                    NotifyPropertyChanged("LongCall1strikeBF");
                }
            }
        }

        /// <summary>
        /// Setting -12.0 and then 12.0 raises two events, since the values differ; the sign of a
        /// nonzero value always counts as a change.
        /// </summary>
        public double ShortCall1strikeBF
        {
            get { return _ShortCall1strikeBF; }
            set
            {
                if (_ShortCall1strikeBF != value)
                {
                    _ShortCall1strikeBF = value;
                    NotifyPropertyChanged("ShortCall1strikeBF");
                }
            }
        }

        /// <summary>
        /// The second call butterfly variant's lists, separate from the first.
        /// </summary>
        public List<string> Call2strikeBFTT
        {
            get { return _Call2strikeBFTT; }
            set
            {
                if (value != _Call2strikeBFTT)
                {
                    _Call2strikeBFTT = value;
                    NotifyPropertyChanged("Call2strikeBFTT");
                }
            }
        }

        /// <summary>
        /// Starts null, like every list here, until the caller assigns one.
        /// </summary>
        public List<string> Call2strikeBFLTT
        {
            get { return _Call2strikeBFLTT; }
            set
            {
                if (value != _Call2strikeBFLTT)
                {
                    _Call2strikeBFLTT = value;
                    NotifyPropertyChanged("Call2strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// Exact comparison: 15.0 followed by 15.000001 raises a second event.
        /// </summary>
        public double LongCall2strikeBF
        {
            get { return _LongCall2strikeBF; }
            set
            {
                if (_LongCall2strikeBF != value)
                {
                    _LongCall2strikeBF = value;
                    NotifyPropertyChanged("LongCall2strikeBF");
                }
            }
        }

        /// <summary>
        /// Independent of its Long partner; no cross-field rule is enforced.
        /// </summary>
        public double ShortCall2strikeBF
        {
            get { return _ShortCall2strikeBF; }
            set
            {
                if (_ShortCall2strikeBF != value)
                {
                    _ShortCall2strikeBF = value;
                    NotifyPropertyChanged("ShortCall2strikeBF");
                }
            }
        }

        /// <summary>
        /// The third call butterfly variant's lists.
        /// </summary>
        public List<string> Call3strikeBFTT
        {
            get { return _Call3strikeBFTT; }
            set
            {
                if (value != _Call3strikeBFTT)
                {
                    _Call3strikeBFTT = value;
                    NotifyPropertyChanged("Call3strikeBFTT");
                }
            }
        }

        /// <summary>
        /// Assigning null after a list was stored raises the event so listeners can clear their
        /// view.
        /// </summary>
        public List<string> Call3strikeBFLTT
        {
            get { return _Call3strikeBFLTT; }
            set
            {
                if (value != _Call3strikeBFLTT)
                {
                    _Call3strikeBFLTT = value;
                    NotifyPropertyChanged("Call3strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// Stored as given; 0 means either never assigned or explicitly set to 0, and the class
        /// cannot tell the two apart.
        /// </summary>
        public double LongCall3strikeBF
        {
            get { return _LongCall3strikeBF; }
            set
            {
                if (_LongCall3strikeBF != value)
                {
                    _LongCall3strikeBF = value;
                    NotifyPropertyChanged("LongCall3strikeBF");
                }
            }
        }

        /// <summary>
        /// Notifies under the name "ShortCall3strikeBF", matching this property exactly.
        /// </summary>
        public double ShortCall3strikeBF
        {
            get { return _ShortCall3strikeBF; }
            set
            {
                if (_ShortCall3strikeBF != value)
                {
                    _ShortCall3strikeBF = value;
                    NotifyPropertyChanged("ShortCall3strikeBF");
                }
            }
        }

        /// <summary>
        /// The iron butterfly lists are separate from the call butterfly lists with the same
        /// variant number.
        /// </summary>
        public List<string> Iron1strikeBFTT
        {
            get { return _Iron1strikeBFTT; }
            set
            {
                if (value != _Iron1strikeBFTT)
                {
                    _Iron1strikeBFTT = value;
                    NotifyPropertyChanged("Iron1strikeBFTT");
                }
            }
        }

        /// <summary>
        /// Same reference-based change check as the other list properties.
        /// </summary>
        public List<string> Iron1strikeBFLTT
        {
            get { return _Iron1strikeBFLTT; }
            set
            {
                if (value != _Iron1strikeBFLTT)
                {
                    _Iron1strikeBFLTT = value;
                    NotifyPropertyChanged("Iron1strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// Uses the same exact double comparison as the call butterfly doubles.
        /// </summary>
        public double LongIron1strikeBF
        {
            get { return _LongIron1strikeBF; }
            set
            {
                if (_LongIron1strikeBF != value)
                {
                    _LongIron1strikeBF = value;
                    NotifyPropertyChanged("LongIron1strikeBF");
                }
            }
        }

        /// <summary>
        /// Example: from 0, assigning 8.25 and then 8.25 again raises one event in total.
        /// </summary>
        public double ShortIron1strikeBF
        {
            get { return _ShortIron1strikeBF; }
            set
            {
                if (_ShortIron1strikeBF != value)
                {
                    _ShortIron1strikeBF = value;
                    NotifyPropertyChanged("ShortIron1strikeBF");
                }
            }
        }

        /// <summary>
        /// The second iron butterfly variant's lists.
        /// </summary>
        public List<string> Iron2strikeBFTT
        {
            get { return _Iron2strikeBFTT; }
            set
            {
                if (value != _Iron2strikeBFTT)
                {
                    _Iron2strikeBFTT = value;
                    NotifyPropertyChanged("Iron2strikeBFTT");
                }
            }
        }

        /// <summary>
        /// An in-place Add to the stored list raises nothing; assign a new list to notify.
        /// </summary>
        public List<string> Iron2strikeBFLTT
        {
            get { return _Iron2strikeBFLTT; }
            set
            {
                if (value != _Iron2strikeBFLTT)
                {
                    _Iron2strikeBFLTT = value;
                    NotifyPropertyChanged("Iron2strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// No validation; negative, zero and NaN values are all stored.
        /// </summary>
        public double LongIron2strikeBF
        {
            get { return _LongIron2strikeBF; }
            set
            {
                if (_LongIron2strikeBF != value)
                {
                    _LongIron2strikeBF = value;
                    NotifyPropertyChanged("LongIron2strikeBF");
                }
            }
        }

        /// <summary>
        /// Independent of LongIron2strikeBF.
        /// </summary>
        public double ShortIron2strikeBF
        {
            get { return _ShortIron2strikeBF; }
            set
            {
                if (_ShortIron2strikeBF != value)
                {
                    _ShortIron2strikeBF = value;
                    NotifyPropertyChanged("ShortIron2strikeBF");
                }
            }
        }

        /// <summary>
        /// The third iron butterfly variant's lists.
        /// </summary>
        public List<string> Iron3strikeBFTT
        {
            get { return _Iron3strikeBFTT; }
            set
            {
                if (value != _Iron3strikeBFTT)
                {
                    _Iron3strikeBFTT = value;
                    NotifyPropertyChanged("Iron3strikeBFTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned; the getter returns null before that.
        /// </summary>
        public List<string> Iron3strikeBFLTT
        {
            get { return _Iron3strikeBFLTT; }
            set
            {
                if (value != _Iron3strikeBFLTT)
                {
                    _Iron3strikeBFLTT = value;
                    NotifyPropertyChanged("Iron3strikeBFLTT");
                }
            }
        }

        /// <summary>
        /// Stored and notified like the other iron butterfly doubles.
        /// </summary>
        public double LongIron3strikeBF
        {
            get { return _LongIron3strikeBF; }
            set
            {
                if (_LongIron3strikeBF != value)
                {
                    _LongIron3strikeBF = value;
                    NotifyPropertyChanged("LongIron3strikeBF");
                }
            }
        }

        /// <summary>
        /// Notifies with "ShortIron3strikeBF".
        /// </summary>
        public double ShortIron3strikeBF
        {
            get { return _ShortIron3strikeBF; }
            set
            {
                if (_ShortIron3strikeBF != value)
                {
                    _ShortIron3strikeBF = value;
                    NotifyPropertyChanged("ShortIron3strikeBF");
                }
            }
        }

        /// <summary>
        /// The call condor lists, one pair per variant from 1 to 3.
        /// </summary>
        public List<string> Call1strikeCondorTT
        {
            get { return _Call1strikeCondorTT; }
            set
            {
                if (value != _Call1strikeCondorTT)
                {
                    _Call1strikeCondorTT = value;
                    NotifyPropertyChanged("Call1strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// Same reference rule: an equal but distinct list still counts as a change.
        /// </summary>
        public List<string> Call1strikeCondorLTT
        {
            get { return _Call1strikeCondorLTT; }
            set
            {
                if (value != _Call1strikeCondorLTT)
                {
                    _Call1strikeCondorLTT = value;
                    NotifyPropertyChanged("Call1strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// The property name keeps the lowercase "call" of its field, and the notification string
        /// "Longcall1strikeCondor" matches it.
        /// </summary>
        public double Longcall1strikeCondor
        {
            get { return _Longcall1strikeCondor; }
            set
            {
                if (_Longcall1strikeCondor != value)
                {
                    _Longcall1strikeCondor = value;
                    NotifyPropertyChanged("Longcall1strikeCondor");
                }
            }
        }

        /// <summary>
        /// Independent of Longcall1strikeCondor; the two can be set in either order.
        /// </summary>
        public double Shortcall1strikeCondor
        {
            get { return _Shortcall1strikeCondor; }
            set
            {
                if (_Shortcall1strikeCondor != value)
                {
                    _Shortcall1strikeCondor = value;
                    NotifyPropertyChanged("Shortcall1strikeCondor");
                }
            }
        }

        /// <summary>
        /// The second call condor variant's lists.
        /// </summary>
        public List<string> Call2strikeCondorTT
        {
            get { return _Call2strikeCondorTT; }
            set
            {
                if (value != _Call2strikeCondorTT)
                {
                    _Call2strikeCondorTT = value;
                    NotifyPropertyChanged("Call2strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance is a no-op.
        /// </summary>
        public List<string> Call2strikeCondorLTT
        {
            get { return _Call2strikeCondorLTT; }
            set
            {
                if (value != _Call2strikeCondorLTT)
                {
                    _Call2strikeCondorLTT = value;
                    NotifyPropertyChanged("Call2strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// Exact double comparison with no tolerance.
        /// </summary>
        public double Longcall2strikeCondor
        {
            get { return _Longcall2strikeCondor; }
            set
            {
                if (_Longcall2strikeCondor != value)
                {
                    _Longcall2strikeCondor = value;
                    NotifyPropertyChanged("Longcall2strikeCondor");
                }
            }
        }

        /// <summary>
        /// The name reads Shortcal12strikeCondor, with a 1 between "cal" and "2". Code must use
        /// that exact name, and listeners filtering on it must use the string
        /// "Shortcal12strikeCondor".
        /// </summary>
        public double Shortcal12strikeCondor
        {
            get { return _Shortcal12strikeCondor; }
            set
            {
                if (_Shortcal12strikeCondor != value)
                {
                    _Shortcal12strikeCondor = value;
                    NotifyPropertyChanged("Shortcal12strikeCondor");
                }
            }
        }

        /// <summary>
        /// The third call condor variant's lists.
        /// </summary>
        public List<string> Call3strikeCondorTT
        {
            get { return _Call3strikeCondorTT; }
            set
            {
                if (value != _Call3strikeCondorTT)
                {
                    _Call3strikeCondorTT = value;
                    NotifyPropertyChanged("Call3strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Call3strikeCondorLTT
        {
            get { return _Call3strikeCondorLTT; }
            set
            {
                if (value != _Call3strikeCondorLTT)
                {
                    _Call3strikeCondorLTT = value;
                    NotifyPropertyChanged("Call3strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned, with no range check.
        /// </summary>
        public double Longcall3strikeCondor
        {
            get { return _Longcall3strikeCondor; }
            set
            {
                if (_Longcall3strikeCondor != value)
                {
                    _Longcall3strikeCondor = value;
                    NotifyPropertyChanged("Longcall3strikeCondor");
                }
            }
        }

        /// <summary>
        /// Follows the lowercase "call" naming of the other call condor doubles.
        /// </summary>
        public double Shortcall3strikeCondor
        {
            get { return _Shortcall3strikeCondor; }
            set
            {
                if (_Shortcall3strikeCondor != value)
                {
                    _Shortcall3strikeCondor = value;
                    NotifyPropertyChanged("Shortcall3strikeCondor");
                }
            }
        }

        /// <summary>
        /// The iron condor lists, separate from the call condor ones with the same number.
        /// </summary>
        public List<string> Iron1strikeCondorTT
        {
            get { return _Iron1strikeCondorTT; }
            set
            {
                if (value != _Iron1strikeCondorTT)
                {
                    _Iron1strikeCondorTT = value;
                    NotifyPropertyChanged("Iron1strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// The change check is reference-based, as for every list property here.
        /// </summary>
        public List<string> Iron1strikeCondorLTT
        {
            get { return _Iron1strikeCondorLTT; }
            set
            {
                if (value != _Iron1strikeCondorLTT)
                {
                    _Iron1strikeCondorLTT = value;
                    NotifyPropertyChanged("Iron1strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// Exact comparison; NaN assignments notify every time.
        /// </summary>
        public double LongIron1strikeCondor
        {
            get { return _LongIron1strikeCondor; }
            set
            {
                if (_LongIron1strikeCondor != value)
                {
                    _LongIron1strikeCondor = value;
                    NotifyPropertyChanged("LongIron1strikeCondor");
                }
            }
        }

        /// <summary>
        /// Independent of LongIron1strikeCondor.
        /// </summary>
        public double ShortIron1strikeCondor
        {
            get { return _ShortIron1strikeCondor; }
            set
            {
                if (_ShortIron1strikeCondor != value)
                {
                    _ShortIron1strikeCondor = value;
                    NotifyPropertyChanged("ShortIron1strikeCondor");
                }
            }
        }

        /// <summary>
        /// The second iron condor variant's lists.
        /// </summary>
        public List<string> Iron2strikeCondorTT
        {
            get { return _Iron2strikeCondorTT; }
            set
            {
                if (value != _Iron2strikeCondorTT)
                {
                    _Iron2strikeCondorTT = value;
                    NotifyPropertyChanged("Iron2strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// An in-place edit of the stored list raises no event.
        /// </summary>
        public List<string> Iron2strikeCondorLTT
        {
            get { return _Iron2strikeCondorLTT; }
            set
            {
                if (value != _Iron2strikeCondorLTT)
                {
                    _Iron2strikeCondorLTT = value;
                    NotifyPropertyChanged("Iron2strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// Example: from 0, assigning 30 raises one event; assigning 30.0 again raises none,
        /// because the values compare equal.
        /// </summary>
        public double LongIron2strikeCondor
        {
            get { return _LongIron2strikeCondor; }
            set
            {
                if (_LongIron2strikeCondor != value)
                {
                    _LongIron2strikeCondor = value;
                    NotifyPropertyChanged("LongIron2strikeCondor");
                }
            }
        }

        /// <summary>
        /// Stored and notified like its siblings.
        /// </summary>
        public double ShortIron2strikeCondor
        {
            get { return _ShortIron2strikeCondor; }
            set
            {
                if (_ShortIron2strikeCondor != value)
                {
                    _ShortIron2strikeCondor = value;
                    NotifyPropertyChanged("ShortIron2strikeCondor");
                }
            }
        }

        /// <summary>
        /// The third iron condor variant's lists.
        /// </summary>
        public List<string> Iron3strikeCondorTT
        {
            get { return _Iron3strikeCondorTT; }
            set
            {
                if (value != _Iron3strikeCondorTT)
                {
                    _Iron3strikeCondorTT = value;
                    NotifyPropertyChanged("Iron3strikeCondorTT");
                }
            }
        }

        /// <summary>
        /// Null after construction.
        /// </summary>
        public List<string> Iron3strikeCondorLTT
        {
            get { return _Iron3strikeCondorLTT; }
            set
            {
                if (value != _Iron3strikeCondorLTT)
                {
                    _Iron3strikeCondorLTT = value;
                    NotifyPropertyChanged("Iron3strikeCondorLTT");
                }
            }
        }

        /// <summary>
        /// No validation on assignment.
        /// </summary>
        public double LongIron3strikeCondor
        {
            get { return _LongIron3strikeCondor; }
            set
            {
                if (_LongIron3strikeCondor != value)
                {
                    _LongIron3strikeCondor = value;
                    NotifyPropertyChanged("LongIron3strikeCondor");
                }
            }
        }

        /// <summary>
        /// Notifies with "ShortIron3strikeCondor".
        /// </summary>
        public double ShortIron3strikeCondor
        {
            get { return _ShortIron3strikeCondor; }
            set
            {
                if (_ShortIron3strikeCondor != value)
                {
                    _ShortIron3strikeCondor = value;
                    NotifyPropertyChanged("ShortIron3strikeCondor");
                }
            }
        }

        /// <summary>
        /// The synthetic call lists have a single variant, with no 1, 2 or 3 numbering.
        /// </summary>
        public List<string> SyntheticCallTT
        {
            get { return _SyntheticCallTT; }
            set
            {
                if (value != _SyntheticCallTT)
                {
                    _SyntheticCallTT = value;
                    NotifyPropertyChanged("SyntheticCallTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison decides whether the setter notifies.
        /// </summary>
        public List<string> SyntheticCallLTT
        {
            get { return _SyntheticCallLTT; }
            set
            {
                if (value != _SyntheticCallLTT)
                {
                    _SyntheticCallLTT = value;
                    NotifyPropertyChanged("SyntheticCallLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned; this class does not derive it from CallLTP, PutLTP or Strikeprice.
        /// </summary>
        public double LongSyntheticCall
        {
            get { return _LongSyntheticCall; }
            set
            {
                if (_LongSyntheticCall != value)
                {
                    _LongSyntheticCall = value;
                    NotifyPropertyChanged("LongSyntheticCall");
                }
            }
        }

        /// <summary>
        /// Independent of LongSyntheticCall.
        /// </summary>
        public double ShortSyntheticCall
        {
            get { return _ShortSyntheticCall; }
            set
            {
                if (_ShortSyntheticCall != value)
                {
                    _ShortSyntheticCall = value;
                    NotifyPropertyChanged("ShortSyntheticCall");
                }
            }
        }

        /// <summary>
        /// The bull spread lists, variant 1.
        /// </summary>
        public List<string> Strike1BullSpreadTT
        {
            get { return _Strike1BullSpreadTT; }
            set
            {
                if (value != _Strike1BullSpreadTT)
                {
                    _Strike1BullSpreadTT = value;
                    NotifyPropertyChanged("Strike1BullSpreadTT");
                }
            }
        }

        /// <summary>
        /// Same list rules: null start and reference-based change detection.
        /// </summary>
        public List<string> Strike1BullSpreadLTT
        {
            get { return _Strike1BullSpreadLTT; }
            set
            {
                if (value != _Strike1BullSpreadLTT)
                {
                    _Strike1BullSpreadLTT = value;
                    NotifyPropertyChanged("Strike1BullSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Lowercase "strike" in the name, copied exactly in the notification string.
        /// </summary>
        public double Long1strikeBullSpread
        {
            get { return _Long1strikeBullSpread; }
            set
            {
                if (_Long1strikeBullSpread != value)
                {
                    _Long1strikeBullSpread = value;
                    NotifyPropertyChanged("Long1strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// Example: assigning 5, then 5, then 6 from the initial 0 raises two events.
        /// </summary>
        public double Short1strikeBullSpread
        {
            get { return _Short1strikeBullSpread; }
            set
            {
                if (_Short1strikeBullSpread != value)
                {
                    _Short1strikeBullSpread = value;
                    NotifyPropertyChanged("Short1strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// Bull spread lists, variant 2.
        /// </summary>
        public List<string> Strike2BullSpreadTT
        {
            get { return _Strike2BullSpreadTT; }
            set
            {
                if (value != _Strike2BullSpreadTT)
                {
                    _Strike2BullSpreadTT = value;
                    NotifyPropertyChanged("Strike2BullSpreadTT");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance raises nothing.
        /// </summary>
        public List<string> Strike2BullSpreadLTT
        {
            get { return _Strike2BullSpreadLTT; }
            set
            {
                if (value != _Strike2BullSpreadLTT)
                {
                    _Strike2BullSpreadLTT = value;
                    NotifyPropertyChanged("Strike2BullSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Exact double comparison.
        /// </summary>
        public double Long2strikeBullSpread
        {
            get { return _Long2strikeBullSpread; }
            set
            {
                if (_Long2strikeBullSpread != value)
                {
                    _Long2strikeBullSpread = value;
                    NotifyPropertyChanged("Long2strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// No link to Long2strikeBullSpread.
        /// </summary>
        public double Short2strikeBullSpread
        {
            get { return _Short2strikeBullSpread; }
            set
            {
                if (_Short2strikeBullSpread != value)
                {
                    _Short2strikeBullSpread = value;
                    NotifyPropertyChanged("Short2strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// Bull spread lists, variant 3.
        /// </summary>
        public List<string> Strike3BullSpreadTT
        {
            get { return _Strike3BullSpreadTT; }
            set
            {
                if (value != _Strike3BullSpreadTT)
                {
                    _Strike3BullSpreadTT = value;
                    NotifyPropertyChanged("Strike3BullSpreadTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Strike3BullSpreadLTT
        {
            get { return _Strike3BullSpreadLTT; }
            set
            {
                if (value != _Strike3BullSpreadLTT)
                {
                    _Strike3BullSpreadLTT = value;
                    NotifyPropertyChanged("Strike3BullSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Long3strikeBullSpread
        {
            get { return _Long3strikeBullSpread; }
            set
            {
                if (_Long3strikeBullSpread != value)
                {
                    _Long3strikeBullSpread = value;
                    NotifyPropertyChanged("Long3strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// The last bull spread double, after which the call-side properties begin.
        /// </summary>
        public double Short3strikeBullSpread
        {
            get { return _Short3strikeBullSpread; }
            set
            {
                if (_Short3strikeBullSpread != value)
                {
                    _Short3strikeBullSpread = value;
                    NotifyPropertyChanged("Short3strikeBullSpread");
                }
            }
        }

        /// <summary>
        /// A double, not an integer, so fractional values are accepted and stored exactly as
        /// assigned.
        /// </summary>
        public double CallOI
        {
            get { return _CallOI; }
            set
            {
                if (_CallOI != value)
                {
                    _CallOI = value;
                    NotifyPropertyChanged("CallOI");
                }
            }
        }

        /// <summary>
        /// Stored independently of CallOI and ChgCallVol; updating volume does not recompute the
        /// change.
        /// </summary>
        public double CallVol
        {
            get { return _CallVol; }
            set
            {
                if (_CallVol != value)
                {
                    _CallVol = value;
                    NotifyPropertyChanged("CallVol");
                }
            }
        }

        /// <summary>
        /// Held as its own value; the class does not subtract any previous volume to produce it.
        /// </summary>
        public double ChgCallVol
        {
            get { return _ChgCallVol; }
            set
            {
                if (_ChgCallVol != value)
                {
                    _ChgCallVol = value;
                    NotifyPropertyChanged("ChgCallVol");
                }
            }
        }

        /// <summary>
        /// Stored as assigned with no formula applied.
        /// </summary>
        public double C2C
        {
            get { return _C2C; }
            set
            {
                if (value != _C2C)
                {
                    _C2C = value;
                    NotifyPropertyChanged("C2C");
                }
            }
        }

        /// <summary>
        /// String comparison is by value: assigning "10:15:00" when "10:15:00" is stored raises
        /// nothing, while "10:15:01" raises one event.
        /// </summary>
        public string Calllasttradedtime
        {
            get { return _Calllasttradedtime; }
            set
            {
                if (_Calllasttradedtime != value)
                {
                    _Calllasttradedtime = value;
                    NotifyPropertyChanged("Calllasttradedtime");
                }
            }
        }

        /// <summary>
        /// Stored independently of C2C and ChgC2P.
        /// </summary>
        public double C2P
        {
            get { return _C2P; }
            set
            {
                if (value != _C2P)
                {
                    _C2P = value;
                    NotifyPropertyChanged("C2P");
                }
            }
        }

        /// <summary>
        /// Not derived from C2P; the caller supplies it.
        /// </summary>
        public double ChgC2P
        {
            get { return _ChgC2P; }
            set
            {
                if (value != _ChgC2P)
                {
                    _ChgC2P = value;
                    NotifyPropertyChanged("ChgC2P");
                }
            }
        }

        /// <summary>
        /// A stored ratio. A caller that divides by a zero denominator before assigning could pass
        /// NaN or infinity, and NaN then notifies on every write.
        /// </summary>
        public double Callthetaratio
        {
            get { return _Callthetaratio; }
            set
            {
                if (value != _Callthetaratio)
                {
                    _Callthetaratio = value;
                    NotifyPropertyChanged("Callthetaratio");
                }
            }
        }

        /// <summary>
        /// Stored like the other call ratios, with no computation.
        /// </summary>
        public double Callvegaratio
        {
            get { return _Callvegaratio; }
            set
            {
                if (_Callvegaratio != value)
                {
                    _Callvegaratio = value;
                    NotifyPropertyChanged("Callvegaratio");
                }
            }
        }

        /// <summary>
        /// Independent of CallDelta; changing CallDelta leaves this value untouched.
        /// </summary>
        public double Calldeltaratio
        {
            get { return _Calldeltaratio; }
            set
            {
                if (value != _Calldeltaratio)
                {
                    _Calldeltaratio = value;
                    NotifyPropertyChanged("Calldeltaratio");
                }
            }
        }

        /// <summary>
        /// Independent of CallLTP.
        /// </summary>
        public double Callpriceratio
        {
            get { return _Callpriceratio; }
            set
            {
                if (value != _Callpriceratio)
                {
                    _Callpriceratio = value;
                    NotifyPropertyChanged("Callpriceratio");
                }
            }
        }

        /// <summary>
        /// Stored as given; negative values are accepted.
        /// </summary>
        public double CallTheta
        {
            get { return _CallTheta; }
            set
            {
                if (value != _CallTheta)
                {
                    _CallTheta = value;
                    NotifyPropertyChanged("CallTheta");
                }
            }
        }

        /// <summary>
        /// Exact comparison with no tolerance.
        /// </summary>
        public double CallVega
        {
            get { return _CallVega; }
            set
            {
                if (value != _CallVega)
                {
                    _CallVega = value;
                    NotifyPropertyChanged("CallVega");
                }
            }
        }

        /// <summary>
        /// Stored and notified like the other call values.
        /// </summary>
        public double CallGamma
        {
            get { return _CallGamma; }
            set
            {
                if (value != _CallGamma)
                {
                    _CallGamma = value;
                    NotifyPropertyChanged("CallGamma");
                }
            }
        }

        /// <summary>
        /// No range check, so values outside any expected band are stored unchanged.
        /// </summary>
        public double CallDelta
        {
            get { return _CallDelta; }
            set
            {
                if (value != _CallDelta)
                {
                    _CallDelta = value;
                    NotifyPropertyChanged("CallDelta");
                }
            }
        }

        /// <summary>
        /// The three call volatility values are independent of each other and of the prices.
        /// </summary>
        public double CallSellVolatility
        {
            get { return _CallSellVolatility; }
            set
            {
                if (value != _CallSellVolatility)
                {
                    _CallSellVolatility = value;
                    NotifyPropertyChanged("CallSellVolatility");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double CallBuyVolatility
        {
            get { return _CallBuyVolatility; }
            set
            {
                if (value != _CallBuyVolatility)
                {
                    _CallBuyVolatility = value;
                    NotifyPropertyChanged("CallBuyVolatility");
                }
            }
        }

        /// <summary>
        /// Not derived from CallLTP in this class.
        /// </summary>
        public double CallLtpVolatility
        {
            get { return _CallLtpVolatility; }
            set
            {
                if (value != _CallLtpVolatility)
                {
                    _CallLtpVolatility = value;
                    NotifyPropertyChanged("CallLtpVolatility");
                }
            }
        }

        /// <summary>
        /// A double price kept separate from its int quantity, CallBuyerQty.
        /// </summary>
        public double CallBuyerPrice
        {
            get { return _CallBuyerPrice; }
            set
            {
                if (value != _CallBuyerPrice)
                {
                    _CallBuyerPrice = value;
                    NotifyPropertyChanged("CallBuyerPrice");
                }
            }
        }

        /// <summary>
        /// Int comparison is exact: 75 to 75 raises nothing, 75 to 150 raises one event, and
        /// negative quantities are stored as given.
        /// </summary>
        public int CallBuyerQty
        {
            get { return _CallBuyerQty; }
            set
            {
                if (value != _CallBuyerQty)
                {
                    _CallBuyerQty = value;
                    NotifyPropertyChanged("CallBuyerQty");
                }
            }
        }
       
        /// <summary>
        /// Independent of CallBuyerPrice; a caller can store a seller price below the buyer price.
        /// </summary>
        public double CallSellerPrice
        {
            get { return _CallSellerPrice; }
            set
            {
                if (value != _CallSellerPrice)
                {
                    _CallSellerPrice = value;
                    NotifyPropertyChanged("CallSellerPrice");
                }
            }
        }

        /// <summary>
        /// The name uses a lowercase "qty", and the notification string "CallSellerqty" matches it.
        /// </summary>
        public int CallSellerqty
        {
            get { return _CallSellerqty; }
            set
            {
                if (value != _CallSellerqty)
                {
                    _CallSellerqty = value;
                    NotifyPropertyChanged("CallSellerqty");
                }
            }
        }

        /// <summary>
        /// Stored as given; not derived from CallLTP or PrevCallLTP.
        /// </summary>
        public double CallChange
        {
            get { return _CallChange; }
            set
            {
                if (value != _CallChange)
                {
                    _CallChange = value;
                    NotifyPropertyChanged("CallChange");
                }
            }
        }

        /// <summary>
        /// Changing this does not update PrevCallLTP, CallChange or any strategy value.
        /// </summary>
        public double CallLTP
        {
            get { return _CallLTP; }
            set
            {
                if (value != _CallLTP)
                {
                    _CallLTP = value;
                    NotifyPropertyChanged("CallLTP");
                }
            }
        }

        /// <summary>
        /// Changing this does not update PrevPutLTP, PutChange or any strategy value.
        /// </summary>
        public double PutLTP
        {
            get { return _PutLTP; }
            set
            {
                if (value != _PutLTP)
                {
                    _PutLTP = value;
                    NotifyPropertyChanged("PutLTP");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double PutChange
        {
            get { return _PutChange; }
            set
            {
                if (value != _PutChange)
                {
                    _PutChange = value;
                    NotifyPropertyChanged("PutChange");
                }
            }
        }

        /// <summary>
        /// An int like PutBuyerQty; the lowercase "qty" spelling is kept in the notification
        /// string.
        /// </summary>
        public int PutSellerqty
        {
            get { return _PutSellerqty; }
            set
            {
                if (value != _PutSellerqty)
                {
                    _PutSellerqty = value;
                    NotifyPropertyChanged("PutSellerqty");
                }
            }
        }

        /// <summary>
        /// Independent of PutBuyerPrice.
        /// </summary>
        public double PutSellerPrice
        {
            get { return _PutSellerPrice; }
            set
            {
                if (value != _PutSellerPrice)
                {
                    _PutSellerPrice = value;
                    NotifyPropertyChanged("PutSellerPrice");
                }
            }
        }

        /// <summary>
        /// Exact int comparison, with no lower bound.
        /// </summary>
        public int PutBuyerQty
        {
            get { return _PutBuyerQty; }
            set
            {
                if (value != _PutBuyerQty)
                {
                    _PutBuyerQty = value;
                    NotifyPropertyChanged("PutBuyerQty");
                }
            }
        }

        /// <summary>
        /// A double price paired by name with PutBuyerQty but stored separately.
        /// </summary>
        public double PutBuyerPrice
        {
            get { return _PutBuyerPrice; }
            set
            {
                if (value != _PutBuyerPrice)
                {
                    _PutBuyerPrice = value;
                    NotifyPropertyChanged("PutBuyerPrice");
                }
            }
        }

        /// <summary>
        /// The three put volatility values are independent of each other.
        /// </summary>
        public double PutLtpVolatility
        {
            get { return _PutLtpVolatility; }
            set
            {
                if (value != _PutLtpVolatility)
                {
                    _PutLtpVolatility = value;
                    NotifyPropertyChanged("PutLtpVolatility");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double PutBuyVolatility
        {
            get { return _PutBuyVolatility; }
            set
            {
                if (value != _PutBuyVolatility)
                {
                    _PutBuyVolatility = value;
                    NotifyPropertyChanged("PutBuyVolatility");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double PutSellVolatility
        {
            get { return _PutSellVolatility; }
            set
            {
                if (value != _PutSellVolatility)
                {
                    _PutSellVolatility = value;
                    NotifyPropertyChanged("PutSellVolatility");
                }
            }
        }

        /// <summary>
        /// Stored as given; its sign is not checked.
        /// </summary>
        public double PutDelta
        {
            get { return _PutDelta; }
            set
            {
                if (value != _PutDelta)
                {
                    _PutDelta = value;
                    NotifyPropertyChanged("PutDelta");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double PutGamma
        {
            get { return _PutGamma; }
            set
            {
                if (value != _PutGamma)
                {
                    _PutGamma = value;
                    NotifyPropertyChanged("PutGamma");
                }
            }
        }

        /// <summary>
        /// Stored and notified like the other put values.
        /// </summary>
        public double PutVega
        {
            get { return _PutVega; }
            set
            {
                if (value != _PutVega)
                {
                    _PutVega = value;
                    NotifyPropertyChanged("PutVega");
                }
            }
        }

        /// <summary>
        /// Stored as given.
        /// </summary>
        public double PutTheta
        {
            get { return _PutTheta; }
            set
            {
                if (value != _PutTheta)
                {
                    _PutTheta = value;
                    NotifyPropertyChanged("PutTheta");
                }
            }
        }

        /// <summary>
        /// Not derived from PutLTP.
        /// </summary>
        public double Putpriceratio
        {
            get { return _Putpriceratio; }
            set
            {
                if (value != _Putpriceratio)
                {
                    _Putpriceratio = value;
                    NotifyPropertyChanged("Putpriceratio");
                }
            }
        }

        /// <summary>
        /// Independent of PutDelta.
        /// </summary>
        public double Putdeltaratio
        {
            get { return _Putdeltaratio; }
            set
            {
                if (_Putdeltaratio != value)
                {
                    _Putdeltaratio = value;
                    NotifyPropertyChanged("Putdeltaratio");
                }
            }
        }

        /// <summary>
        /// Independent of PutVega.
        /// </summary>
        public double Putvegaratio
        {
            get { return _Putvegaratio; }
            set
            {
                if (_Putvegaratio != value)
                {
                    _Putvegaratio = value;
                    NotifyPropertyChanged("Putvegaratio");
                }
            }
        }

        /// <summary>
        /// Independent of PutTheta.
        /// </summary>
        public double Putthetaratio
        {
            get { return _Putthetaratio; }
            set
            {
                if (_Putthetaratio != value)
                {
                    _Putthetaratio = value;
                    NotifyPropertyChanged("Putthetaratio");
                }
            }
        }

        /// <summary>
        /// A string compared by value, like Calllasttradedtime.
        /// </summary>
        public string Putlasttradedtime
        {
            get { return _Putlasttradedtime; }
            set
            {
                if (_Putlasttradedtime != value)
                {
                    _Putlasttradedtime = value;
                    NotifyPropertyChanged("Putlasttradedtime");
                }
            }
        }

        /// <summary>
        /// Stored as assigned with no formula.
        /// </summary>
        public double P2P
        {
            get { return _P2P; }
            set
            {
                if (value != _P2P)
                {
                    _P2P = value;
                    NotifyPropertyChanged("P2P");
                }
            }
        }

        /// <summary>
        /// Not computed from PutVol.
        /// </summary>
        public double ChgPutVol
        {
            get { return _ChgPutVol; }
            set
            {
                if (value != _ChgPutVol)
                {
                    _ChgPutVol = value;
                    NotifyPropertyChanged("ChgPutVol");
                }
            }
        }

        /// <summary>
        /// Setting this does not change PutCallRatioVol.
        /// </summary>
        public double PutVol
        {
            get { return _PutVol; }
            set
            {
                if (value != _PutVol)
                {
                    _PutVol = value;
                    NotifyPropertyChanged("PutVol");
                }
            }
        }

        /// <summary>
        /// Setting this does not change PutCallRatioOI or PrevPutOI.
        /// </summary>
        public double PutOI
        {
            get { return _PutOI; }
            set
            {
                if (value != _PutOI)
                {
                    _PutOI = value;
                    NotifyPropertyChanged("PutOI");
                }
            }
        }

        /// <summary>
        /// The bear spread lists for variant 3, declared before variants 2 and 1.
        /// </summary>
        public List<string> Strike3BearSpreadTT
        {
            get { return _Strike3BearSpreadTT; }
            set
            {
                if (value != _Strike3BearSpreadTT)
                {
                    _Strike3BearSpreadTT = value;
                    NotifyPropertyChanged("Strike3BearSpreadTT");
                }
            }
        }

        /// <summary>
        /// Reference-based change check, as for all list properties.
        /// </summary>
        public List<string> Strike3BearSpreadLTT
        {
            get { return _Strike3BearSpreadLTT; }
            set
            {
                if (value != _Strike3BearSpreadLTT)
                {
                    _Strike3BearSpreadLTT = value;
                    NotifyPropertyChanged("Strike3BearSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Short is declared before Long in these groups, but that order has no effect: each
        /// property notifies on its own.
        /// </summary>
        public double Short3strikeBearSpread
        {
            get { return _Short3strikeBearSpread; }
            set
            {
                if (value != _Short3strikeBearSpread)
                {
                    _Short3strikeBearSpread = value;
                    NotifyPropertyChanged("Short3strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Long3strikeBearSpread
        {
            get { return _Long3strikeBearSpread; }
            set
            {
                if (value != _Long3strikeBearSpread)
                {
                    _Long3strikeBearSpread = value;
                    NotifyPropertyChanged("Long3strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// Bear spread lists, variant 2.
        /// </summary>
        public List<string> Strike2BearSpreadTT
        {
            get { return _Strike2BearSpreadTT; }
            set
            {
                if (value != _Strike2BearSpreadTT)
                {
                    _Strike2BearSpreadTT = value;
                    NotifyPropertyChanged("Strike2BearSpreadTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Strike2BearSpreadLTT
        {
            get { return _Strike2BearSpreadLTT; }
            set
            {
                if (value != _Strike2BearSpreadLTT)
                {
                    _Strike2BearSpreadLTT = value;
                    NotifyPropertyChanged("Strike2BearSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Exact double comparison.
        /// </summary>
        public double Short2strikeBearSpread
        {
            get { return _Short2strikeBearSpread; }
            set
            {
                if (value != _Short2strikeBearSpread)
                {
                    _Short2strikeBearSpread = value;
                    NotifyPropertyChanged("Short2strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// Independent of Short2strikeBearSpread.
        /// </summary>
        public double Long2strikeBearSpread
        {
            get { return _Long2strikeBearSpread; }
            set
            {
                if (value != _Long2strikeBearSpread)
                {
                    _Long2strikeBearSpread = value;
                    NotifyPropertyChanged("Long2strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// Bear spread lists, variant 1.
        /// </summary>
        public List<string> Strike1BearSpreadTT
        {
            get { return _Strike1BearSpreadTT; }
            set
            {
                if (value != _Strike1BearSpreadTT)
                {
                    _Strike1BearSpreadTT = value;
                    NotifyPropertyChanged("Strike1BearSpreadTT");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance raises nothing.
        /// </summary>
        public List<string> Strike1BearSpreadLTT
        {
            get { return _Strike1BearSpreadLTT; }
            set
            {
                if (value != _Strike1BearSpreadLTT)
                {
                    _Strike1BearSpreadLTT = value;
                    NotifyPropertyChanged("Strike1BearSpreadLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short1strikeBearSpread
        {
            get { return _Short1strikeBearSpread; }
            set
            {
                if (value != _Short1strikeBearSpread)
                {
                    _Short1strikeBearSpread = value;
                    NotifyPropertyChanged("Short1strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// The last bear spread value.
        /// </summary>
        public double Long1strikeBearSpread
        {
            get { return _Long1strikeBearSpread; }
            set
            {
                if (value != _Long1strikeBearSpread)
                {
                    _Long1strikeBearSpread = value;
                    NotifyPropertyChanged("Long1strikeBearSpread");
                }
            }
        }

        /// <summary>
        /// The synthetic put lists have a single variant.
        /// </summary>
        public List<string> SyntheticPutTT
        {
            get { return _SyntheticPutTT; }
            set
            {
                if (value != _SyntheticPutTT)
                {
                    _SyntheticPutTT = value;
                    NotifyPropertyChanged("SyntheticPutTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> SyntheticPutLTT
        {
            get { return _SyntheticPutLTT; }
            set
            {
                if (value != _SyntheticPutLTT)
                {
                    _SyntheticPutLTT = value;
                    NotifyPropertyChanged("SyntheticPutLTT");
                }
            }
        }

        /// <summary>
        /// Not derived from PutLTP, CallLTP or Strikeprice here.
        /// </summary>
        public double ShortSyntheticPut
        {
            get { return _ShortSyntheticPut; }
            set
            {
                if (value != _ShortSyntheticPut)
                {
                    _ShortSyntheticPut = value;
                    NotifyPropertyChanged("ShortSyntheticPut");
                }
            }
        }

        /// <summary>
        /// Independent of ShortSyntheticPut.
        /// </summary>
        public double LongSyntheticPut
        {
            get { return _LongSyntheticPut; }
            set
            {
                if (value != _LongSyntheticPut)
                {
                    _LongSyntheticPut = value;
                    NotifyPropertyChanged("LongSyntheticPut");
                }
            }
        }

        /// <summary>
        /// These condor lists are distinct from the call condor and iron condor lists.
        /// </summary>
        public List<string> Strike3CondorTT
        {
            get { return _Strike3CondorTT; }
            set
            {
                if (value != _Strike3CondorTT)
                {
                    _Strike3CondorTT = value;
                    NotifyPropertyChanged("Strike3CondorTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Strike3CondorLTT
        {
            get { return _Strike3CondorLTT; }
            set
            {
                if (value != _Strike3CondorLTT)
                {
                    _Strike3CondorLTT = value;
                    NotifyPropertyChanged("Strike3CondorLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short3strikeCondor
        {
            get { return _Short3strikeCondor; }
            set
            {
                if (value != _Short3strikeCondor)
                {
                    _Short3strikeCondor = value;
                    NotifyPropertyChanged("Short3strikeCondor");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double Long3strikeCondor
        {
            get { return _Long3strikeCondor; }
            set
            {
                if (value != _Long3strikeCondor)
                {
                    _Long3strikeCondor = value;
                    NotifyPropertyChanged("Long3strikeCondor");
                }
            }
        }

        /// <summary>
        /// Condor lists, variant 2.
        /// </summary>
        public List<string> Strike2CondorTT
        {
            get { return _Strike2CondorTT; }
            set
            {
                if (value != _Strike2CondorTT)
                {
                    _Strike2CondorTT = value;
                    NotifyPropertyChanged("Strike2CondorTT");
                }
            }
        }

        /// <summary>
        /// An in-place edit raises no event.
        /// </summary>
        public List<string> Strike2CondorLTT
        {
            get { return _Strike2CondorLTT; }
            set
            {
                if (value != _Strike2CondorLTT)
                {
                    _Strike2CondorLTT = value;
                    NotifyPropertyChanged("Strike2CondorLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short2strikeCondor
        {
            get { return _Short2strikeCondor; }
            set
            {
                if (value != _Short2strikeCondor)
                {
                    _Short2strikeCondor = value;
                    NotifyPropertyChanged("Short2strikeCondor");
                }
            }
        }

        /// <summary>
        /// Independent of Short2strikeCondor.
        /// </summary>
        public double Long2strikeCondor
        {
            get { return _Long2strikeCondor; }
            set
            {
                if (value != _Long2strikeCondor)
                {
                    _Long2strikeCondor = value;
                    NotifyPropertyChanged("Long2strikeCondor");
                }
            }
        }

        /// <summary>
        /// Condor lists, variant 1.
        /// </summary>
        public List<string> Strike1CondorTT
        {
            get { return _Strike1CondorTT; }
            set
            {
                if (value != _Strike1CondorTT)
                {
                    _Strike1CondorTT = value;
                    NotifyPropertyChanged("Strike1CondorTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> Strike1CondorLTT
        {
            get { return _Strike1CondorLTT; }
            set
            {
                if (value != _Strike1CondorLTT)
                {
                    _Strike1CondorLTT = value;
                    NotifyPropertyChanged("Strike1CondorLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short1strikeCondor
        {
            get { return _Short1strikeCondor; }
            set
            {
                if (value != _Short1strikeCondor)
                {
                    _Short1strikeCondor = value;
                    NotifyPropertyChanged("Short1strikeCondor");
                }
            }
        }

        /// <summary>
        /// Notifies with "Long1strikeCondor".
        /// </summary>
        public double Long1strikeCondor
        {
            get { return _Long1strikeCondor; }
            set
            {
                if (value != _Long1strikeCondor)
                {
                    _Long1strikeCondor = value;
                    NotifyPropertyChanged("Long1strikeCondor");
                }
            }
        }

        /// <summary>
        /// These butterfly lists are distinct from the call and iron butterfly lists.
        /// </summary>
        public List<string> Strike3BFTT
        {
            get { return _Strike3BFTT; }
            set
            {
                if (value != _Strike3BFTT)
                {
                    _Strike3BFTT = value;
                    NotifyPropertyChanged("Strike3BFTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Strike3BFLTT
        {
            get { return _Strike3BFLTT; }
            set
            {
                if (value != _Strike3BFLTT)
                {
                    _Strike3BFLTT = value;
                    NotifyPropertyChanged("Strike3BFLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short3strikeBF
        {
            get { return _Short3strikeBF; }
            set
            {
                if (value != _Short3strikeBF)
                {
                    _Short3strikeBF = value;
                    NotifyPropertyChanged("Short3strikeBF");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double Long3strikeBF
        {
            get { return _Long3strikeBF; }
            set
            {
                if (value != _Long3strikeBF)
                {
                    _Long3strikeBF = value;
                    NotifyPropertyChanged("Long3strikeBF");
                }
            }
        }

        /// <summary>
        /// Butterfly lists, variant 2.
        /// </summary>
        public List<string> Strike2BFTT
        {
            get { return _Strike2BFTT; }
            set
            {
                if (value != _Strike2BFTT)
                {
                    _Strike2BFTT = value;
                    NotifyPropertyChanged("Strike2BFTT");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance is a no-op.
        /// </summary>
        public List<string> Strike2BFLTT
        {
            get { return _Strike2BFLTT; }
            set
            {
                if (value != _Strike2BFLTT)
                {
                    _Strike2BFLTT = value;
                    NotifyPropertyChanged("Strike2BFLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short2strikeBF
        {
            get { return _Short2strikeBF; }
            set
            {
                if (value != _Short2strikeBF)
                {
                    _Short2strikeBF = value;
                    NotifyPropertyChanged("Short2strikeBF");
                }
            }
        }

        /// <summary>
        /// Independent of Short2strikeBF.
        /// </summary>
        public double Long2strikeBF
        {
            get { return _Long2strikeBF; }
            set
            {
                if (value != _Long2strikeBF)
                {
                    _Long2strikeBF = value;
                    NotifyPropertyChanged("Long2strikeBF");
                }
            }
        }

        /// <summary>
        /// Butterfly lists, variant 1.
        /// </summary>
        public List<string> Strike1BFTT
        {
            get { return _Strike1BFTT; }
            set
            {
                if (value != _Strike1BFTT)
                {
                    _Strike1BFTT = value;
                    NotifyPropertyChanged("Strike1BFTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> Strike1BFLTT
        {
            get { return _Strike1BFLTT; }
            set
            {
                if (value != _Strike1BFLTT)
                {
                    _Strike1BFLTT = value;
                    NotifyPropertyChanged("Strike1BFLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Short1strikeBF
        {
            get { return _Short1strikeBF; }
            set
            {
                if (value != _Short1strikeBF)
                {
                    _Short1strikeBF = value;
                    NotifyPropertyChanged("Short1strikeBF");
                }
            }
        }

        /// <summary>
        /// Notifies with "Long1strikeBF".
        /// </summary>
        public double Long1strikeBF
        {
            get { return _Long1strikeBF; }
            set
            {
                if (value != _Long1strikeBF)
                {
                    _Long1strikeBF = value;
                    NotifyPropertyChanged("Long1strikeBF");
                }
            }
        }

        /// <summary>
        /// The box lists have a single variant.
        /// </summary>
        public List<string> BoxTT
        {
            get { return _BoxTT; }
            set
            {
                if (value != _BoxTT)
                {
                    _BoxTT = value;
                    NotifyPropertyChanged("BoxTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> BoxLTT
        {
            get { return _BoxLTT; }
            set
            {
                if (value != _BoxLTT)
                {
                    _BoxLTT = value;
                    NotifyPropertyChanged("BoxLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned; Short is declared before Long, with no effect on behaviour.
        /// </summary>
        public double ShortBox
        {
            get { return _ShortBox; }
            set
            {
                if (value != _ShortBox)
                {
                    _ShortBox = value;
                    NotifyPropertyChanged("ShortBox");
                }
            }
        }

        /// <summary>
        /// Independent of ShortBox.
        /// </summary>
        public double LongBox
        {
            get { return _LongBox; }
            set
            {
                if (value != _LongBox)
                {
                    _LongBox = value;
                    NotifyPropertyChanged("LongBox");
                }
            }
        }

        /// <summary>
        /// This list pair is shared by name between the Conversion and Reversal doubles, not split
        /// per value.
        /// </summary>
        public List<string> ConversionReversalTT
        {
            get { return _ConversionReversalTT; }
            set
            {
                if (value != _ConversionReversalTT)
                {
                    _ConversionReversalTT = value;
                    NotifyPropertyChanged("ConversionReversalTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> ConversionReversalLTT
        {
            get { return _ConversionReversalLTT; }
            set
            {
                if (value != _ConversionReversalLTT)
                {
                    _ConversionReversalLTT = value;
                    NotifyPropertyChanged("ConversionReversalLTT");
                }
            }
        }

        /// <summary>
        /// A stored double with no link to Reversal.
        /// </summary>
        public double Conversion
        {
            get { return _Conversion; }
            set
            {
                if (value != _Conversion)
                {
                    _Conversion = value;
                    NotifyPropertyChanged("Conversion");
                }
            }
        }

        /// <summary>
        /// Changing Reversal does not touch Conversion, and the reverse is also true.
        /// </summary>
        public double Reversal
        {
            get { return _Reversal; }
            set
            {
                if (value != _Reversal)
                {
                    _Reversal = value;
                    NotifyPropertyChanged("Reversal");
                }
            }
        }

        /// <summary>
        /// Int comparison is exact; assigning 0 right after construction raises nothing, because 0
        /// is already stored.
        /// </summary>
        public int CallToken
        {
            get { return _CallToken; }
            set
            {
                if (value != _CallToken)
                {
                    _CallToken = value;
                    NotifyPropertyChanged("CallToken");
                }
            }
        }

        /// <summary>
        /// Independent of CallToken; the class does not check that the two differ.
        /// </summary>
        public int PutToken
        {
            get { return _PutToken; }
            set
            {
                if (value != _PutToken)
                {
                    _PutToken = value;
                    NotifyPropertyChanged("PutToken");
                }
            }
        }

        /// <summary>
        /// The strip lists have a single variant.
        /// </summary>
        public List<string> StripTT
        {
            get { return _StripTT; }
            set
            {
                if (value != _StripTT)
                {
                    _StripTT = value;
                    NotifyPropertyChanged("StripTT");
                }
            }
        }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> StripLTT
        {
            get { return _StripLTT; }
            set
            {
                if (value != _StripLTT)
                {
                    _StripLTT = value;
                    NotifyPropertyChanged("StripLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongStrip
        {
            get { return _LongStrip; }
            set
            {
                if (value != _LongStrip)
                {
                    _LongStrip = value;
                    NotifyPropertyChanged("LongStrip");
                }
            }
        }

        /// <summary>
        /// Independent of LongStrip.
        /// </summary>
        public double ShortStrip
        {
            get { return _ShortStrip; }
            set
            {
                if (value != _ShortStrip)
                {
                    _ShortStrip = value;
                    NotifyPropertyChanged("ShortStrip");
                }
            }
        }

        /// <summary>
        /// The strap lists have a single variant.
        /// </summary>
        public List<string> StrapTT
        {
            get { return _StrapTT; }
            set
            {
                if (value != _StrapTT)
                {
                    _StrapTT = value;
                    NotifyPropertyChanged("StrapTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> StrapLTT
        {
            get { return _StrapLTT; }
            set
            {
                if (value != _StrapLTT)
                {
                    _StrapLTT = value;
                    NotifyPropertyChanged("StrapLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongStrap
        {
            get { return _LongStrap; }
            set
            {
                if (value != _LongStrap)
                {
                    _LongStrap = value;
                    NotifyPropertyChanged("LongStrap");
                }
            }
        }

        /// <summary>
        /// Independent of LongStrap.
        /// </summary>
        public double ShortStrap
        {
            get { return _ShortStrap; }
            set
            {
                if (value != _ShortStrap)
                {
                    _ShortStrap = value;
                    NotifyPropertyChanged("ShortStrap");
                }
            }
        }

        /// <summary>
        /// The call ratio lists for the 1by2 name.
        /// </summary>
        public List<string> CallRatio1by2TT
        {
            get { return _CallRatio1by2TT; }
            set
            {
                if (value != _CallRatio1by2TT)
                {
                    _CallRatio1by2TT = value;
                    NotifyPropertyChanged("CallRatio1by2TT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> CallRatio1by2LTT
        {
            get { return _CallRatio1by2LTT; }
            set
            {
                if (value != _CallRatio1by2LTT)
                {
                    _CallRatio1by2LTT = value;
                    NotifyPropertyChanged("CallRatio1by2LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned; the 1by2 in the name is not used in any calculation here.
        /// </summary>
        public double LongCallRatio1by2
        {
            get { return _LongCallRatio1by2; }
            set
            {
                if (value != _LongCallRatio1by2)
                {
                    _LongCallRatio1by2 = value;
                    NotifyPropertyChanged("LongCallRatio1by2");
                }
            }
        }

        /// <summary>
        /// Independent of LongCallRatio1by2.
        /// </summary>
        public double ShortCallRatio1by2
        {
            get { return _ShortCallRatio1by2; }
            set
            {
                if (value != _ShortCallRatio1by2)
                {
                    _ShortCallRatio1by2 = value;
                    NotifyPropertyChanged("ShortCallRatio1by2");
                }
            }
        }

        /// <summary>
        /// The call ratio lists for the 1by3 name.
        /// </summary>
        public List<string> CallRatio1by3TT
        {
            get { return _CallRatio1by3TT; }
            set
            {
                if (value != _CallRatio1by3TT)
                {
                    _CallRatio1by3TT = value;
                    NotifyPropertyChanged("CallRatio1by3TT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> CallRatio1by3LTT
        {
            get { return _CallRatio1by3LTT; }
            set
            {
                if (value != _CallRatio1by3LTT)
                {
                    _CallRatio1by3LTT = value;
                    NotifyPropertyChanged("CallRatio1by3LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongCallRatio1by3
        {
            get { return _LongCallRatio1by3; }
            set
            {
                if (value != _LongCallRatio1by3)
                {
                    _LongCallRatio1by3 = value;
                    NotifyPropertyChanged("LongCallRatio1by3");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double ShortCallRatio1by3
        {
            get { return _ShortCallRatio1by3; }
            set
            {
                if (value != _ShortCallRatio1by3)
                {
                    _ShortCallRatio1by3 = value;
                    NotifyPropertyChanged("ShortCallRatio1by3");
                }
            }
        }

        /// <summary>
        /// The call ratio lists for the 2by3 name.
        /// </summary>
        public List<string> CallRatio2by3TT
        {
            get { return _CallRatio2by3TT; }
            set
            {
                if (value != _CallRatio2by3TT)
                {
                    _CallRatio2by3TT = value;
                    NotifyPropertyChanged("CallRatio2by3TT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> CallRatio2by3LTT
        {
            get { return _CallRatio2by3LTT; }
            set
            {
                if (value != _CallRatio2by3LTT)
                {
                    _CallRatio2by3LTT = value;
                    NotifyPropertyChanged("CallRatio2by3LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongCallRatio2by3
        {
            get { return _LongCallRatio2by3; }
            set
            {
                if (value != _LongCallRatio2by3)
                {
                    _LongCallRatio2by3 = value;
                    NotifyPropertyChanged("LongCallRatio2by3");
                }
            }
        }

        /// <summary>
        /// Independent of LongCallRatio2by3.
        /// </summary>
        public double ShortCallRatio2by3
        {
            get { return _ShortCallRatio2by3; }
            set
            {
                if (value != _ShortCallRatio2by3)
                {
                    _ShortCallRatio2by3 = value;
                    NotifyPropertyChanged("ShortCallRatio2by3");
                }
            }
        }

        /// <summary>
        /// The put ratio lists mirror the call ratio names but are separate fields.
        /// </summary>
        public List<string> PutRatio1by2TT
        {
            get { return _PutRatio1by2TT; }
            set
            {
                if (value != _PutRatio1by2TT)
                {
                    _PutRatio1by2TT = value;
                    NotifyPropertyChanged("PutRatio1by2TT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> PutRatio1by2LTT
        {
            get { return _PutRatio1by2LTT; }
            set
            {
                if (value != _PutRatio1by2LTT)
                {
                    _PutRatio1by2LTT = value;
                    NotifyPropertyChanged("PutRatio1by2LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongPutRatio1by2
        {
            get { return _LongPutRatio1by2; }
            set
            {
                if (value != _LongPutRatio1by2)
                {
                    _LongPutRatio1by2 = value;
                    NotifyPropertyChanged("LongPutRatio1by2");
                }
            }
        }

        /// <summary>
        /// Independent of LongPutRatio1by2.
        /// </summary>
        public double ShortPutRatio1by2
        {
            get { return _ShortPutRatio1by2; }
            set
            {
                if (value != _ShortPutRatio1by2)
                {
                    _ShortPutRatio1by2 = value;
                    NotifyPropertyChanged("ShortPutRatio1by2");
                }
            }
        }

        /// <summary>
        /// The put ratio lists for the 1by3 name.
        /// </summary>
        public List<string> PutRatio1by3TT
        {
            get { return _PutRatio1by3TT; }
            set
            {
                if (value != _PutRatio1by3TT)
                {
                    _PutRatio1by3TT = value;
                    NotifyPropertyChanged("PutRatio1by3TT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> PutRatio1by3LTT
        {
            get { return _PutRatio1by3LTT; }
            set
            {
                if (value != _PutRatio1by3LTT)
                {
                    _PutRatio1by3LTT = value;
                    NotifyPropertyChanged("PutRatio1by3LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongPutRatio1by3
        {
            get { return _LongPutRatio1by3; }
            set
            {
                if (value != _LongPutRatio1by3)
                {
                    _LongPutRatio1by3 = value;
                    NotifyPropertyChanged("LongPutRatio1by3");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double ShortPutRatio1by3
        {
            get { return _ShortPutRatio1by3; }
            set
            {
                if (value != _ShortPutRatio1by3)
                {
                    _ShortPutRatio1by3 = value;
                    NotifyPropertyChanged("ShortPutRatio1by3");
                }
            }
        }

        /// <summary>
        /// The put ratio lists for the 2by3 name.
        /// </summary>
        public List<string> PutRatio2by3TT
        {
            get { return _PutRatio2by3TT; }
            set
            {
                if (value != _PutRatio2by3TT)
                {
                    _PutRatio2by3TT = value;
                    NotifyPropertyChanged("PutRatio2by3TT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> PutRatio2by3LTT
        {
            get { return _PutRatio2by3LTT; }
            set
            {
                if (value != _PutRatio2by3LTT)
                {
                    _PutRatio2by3LTT = value;
                    NotifyPropertyChanged("PutRatio2by3LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongPutRatio2by3
        {
            get { return _LongPutRatio2by3; }
            set
            {
                if (value != _LongPutRatio2by3)
                {
                    _LongPutRatio2by3 = value;
                    NotifyPropertyChanged("LongPutRatio2by3");
                }
            }
        }

        /// <summary>
        /// Independent of LongPutRatio2by3.
        /// </summary>
        public double ShortPutRatio2by3
        {
            get { return _ShortPutRatio2by3; }
            set
            {
                if (value != _ShortPutRatio2by3)
                {
                    _ShortPutRatio2by3 = value;
                    NotifyPropertyChanged("ShortPutRatio2by3");
                }
            }
        }

        /// <summary>
        /// The call ladder lists have a single variant.
        /// </summary>
        public List<string> CallLadderTT
        {
            get { return _CallLadderTT; }
            set
            {
                if (value != _CallLadderTT)
                {
                    _CallLadderTT = value;
                    NotifyPropertyChanged("CallLadderTT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> CallLadderLTT
        {
            get { return _CallLadderLTT; }
            set
            {
                if (value != _CallLadderLTT)
                {
                    _CallLadderLTT = value;
                    NotifyPropertyChanged("CallLadderLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongCallLadder
        {
            get { return _LongCallLadder; }
            set
            {
                if (value != _LongCallLadder)
                {
                    _LongCallLadder = value;
                    NotifyPropertyChanged("LongCallLadder");
                }
            }
        }

        /// <summary>
        /// Independent of LongCallLadder.
        /// </summary>
        public double ShortCallLadder
        {
            get { return _ShortCallLadder; }
            set
            {
                if (value != _ShortCallLadder)
                {
                    _ShortCallLadder = value;
                    NotifyPropertyChanged("ShortCallLadder");
                }
            }
        }

        /// <summary>
        /// The put ladder lists have a single variant.
        /// </summary>
        public List<string> PutLadderTT
        {
            get { return _PutLadderTT; }
            set
            {
                if (value != _PutLadderTT)
                {
                    _PutLadderTT = value;
                    NotifyPropertyChanged("PutLadderTT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> PutLadderLTT
        {
            get { return _PutLadderLTT; }
            set
            {
                if (value != _PutLadderLTT)
                {
                    _PutLadderLTT = value;
                    NotifyPropertyChanged("PutLadderLTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double LongPutLadder
        {
            get { return _LongPutLadder; }
            set
            {
                if (value != _LongPutLadder)
                {
                    _LongPutLadder = value;
                    NotifyPropertyChanged("LongPutLadder");
                }
            }
        }

        /// <summary>
        /// Independent of LongPutLadder.
        /// </summary>
        public double ShortPutLadder
        {
            get { return _ShortPutLadder; }
            set
            {
                if (value != _ShortPutLadder)
                {
                    _ShortPutLadder = value;
                    NotifyPropertyChanged("ShortPutLadder");
                }
            }
        }

        /// <summary>
        /// This value only changes when it is assigned. For example, with PutOI at 1500 and CallOI
        /// at 1000, it keeps whatever was last assigned until a caller assigns a new figure.
        /// </summary>
        public double PutCallRatioOI
        {
            get { return _PutCallRatioOI; }
            set
            {
                if (value != _PutCallRatioOI)
                {
                    _PutCallRatioOI = value;
                    NotifyPropertyChanged("PutCallRatioOI");
                }
            }
        }

        /// <summary>
        /// Like PutCallRatioOI, this is never recomputed from PutVol or CallVol inside the class.
        /// </summary>
        public double PutCallRatioVol
        {
            get { return _PutCallRatioVol; }
            set
            {
                if (value != _PutCallRatioVol)
                {
                    _PutCallRatioVol = value;
                    NotifyPropertyChanged("PutCallRatioVol");
                }
            }
        }

        /// <summary>
        /// The first custom column's lists, with the same null start and reference rule as the
        /// strategy lists.
        /// </summary>
        public List<string> Customcol1TT
        {
            get { return _Customcol1TT; }
            set
            {
                if (value != _Customcol1TT)
                {
                    _Customcol1TT = value;
                    NotifyPropertyChanged("Customcol1TT");
                }
            }
        }

        /// <summary>
        /// An in-place edit raises no event.
        /// </summary>
        public List<string> Customcol1LTT
        {
            get { return _Customcol1LTT; }
            set
            {
                if (value != _Customcol1LTT)
                {
                    _Customcol1LTT = value;
                    NotifyPropertyChanged("Customcol1LTT");
                }
            }
        }

        /// <summary>
        /// Uses "Longdiff" rather than "Long", and the notification string matches that spelling.
        /// </summary>
        public double Customcol1Longdiff
        {
            get { return _Customcol1Longdiff; }
            set
            {
                if (value != _Customcol1Longdiff)
                {
                    _Customcol1Longdiff = value;
                    NotifyPropertyChanged("Customcol1Longdiff");
                }
            }
        }

        /// <summary>
        /// Independent of Customcol1Longdiff.
        /// </summary>
        public double Customcol1Shortdiff
        {
            get { return _Customcol1Shortdiff; }
            set
            {
                if (value != _Customcol1Shortdiff)
                {
                    _Customcol1Shortdiff = value;
                    NotifyPropertyChanged("Customcol1Shortdiff");
                }
            }
        }

        /// <summary>
        /// The second custom column's lists.
        /// </summary>
        public List<string> Customcol2TT
        {
            get { return _Customcol2TT; }
            set
            {
                if (value != _Customcol2TT)
                {
                    _Customcol2TT = value;
                    NotifyPropertyChanged("Customcol2TT");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Customcol2LTT
        {
            get { return _Customcol2LTT; }
            set
            {
                if (value != _Customcol2LTT)
                {
                    _Customcol2LTT = value;
                    NotifyPropertyChanged("Customcol2LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Customcol2Longdiff
        {
            get { return _Customcol2Longdiff; }
            set
            {
                if (value != _Customcol2Longdiff)
                {
                    _Customcol2Longdiff = value;
                    NotifyPropertyChanged("Customcol2Longdiff");
                }
            }
        }

        /// <summary>
        /// Exact comparison.
        /// </summary>
        public double Customcol2Shortdiff
        {
            get { return _Customcol2Shortdiff; }
            set
            {
                if (value != _Customcol2Shortdiff)
                {
                    _Customcol2Shortdiff = value;
                    NotifyPropertyChanged("Customcol2Shortdiff");
                }
            }
        }

        /// <summary>
        /// The third custom column's lists.
        /// </summary>
        public List<string> Customcol3TT
        {
            get { return _Customcol3TT; }
            set
            {
                if (value != _Customcol3TT)
                {
                    _Customcol3TT = value;
                    NotifyPropertyChanged("Customcol3TT");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies.
        /// </summary>
        public List<string> Customcol3LTT
        {
            get { return _Customcol3LTT; }
            set
            {
                if (value != _Customcol3LTT)
                {
                    _Customcol3LTT = value;
                    NotifyPropertyChanged("Customcol3LTT");
                }
            }
        }

        /// <summary>
        /// Stored as assigned.
        /// </summary>
        public double Customcol3Longdiff
        {
            get { return _Customcol3Longdiff; }
            set
            {
                if (value != _Customcol3Longdiff)
                {
                    _Customcol3Longdiff = value;
                    NotifyPropertyChanged("Customcol3Longdiff");
                }
            }
        }

        /// <summary>
        /// Independent of Customcol3Longdiff.
        /// </summary>
        public double Customcol3Shortdiff
        {
            get { return _Customcol3Shortdiff; }
            set
            {
                if (value != _Customcol3Shortdiff)
                {
                    _Customcol3Shortdiff = value;
                    NotifyPropertyChanged("Customcol3Shortdiff");
                }
            }
        }

        /// <summary>
        /// Filled only by an explicit assignment. To keep a before-and-after pair, assign the old
        /// CallLTP here before assigning the new CallLTP; assigning in the reverse order would
        /// store the new price in both.
        /// </summary>
        public double PrevCallLTP
        {
            get { return _PrevCallLTP; }
            set
            {
                if (value!=_PrevCallLTP)
                {
                    _PrevCallLTP = value;
                    NotifyPropertyChanged("PrevCallLTP");
                }
            }
        }

        /// <summary>
        /// Same ordering rule as PrevCallLTP, applied to PutLTP.
        /// </summary>
        public double PrevPutLTP
        {
            get { return _PrevPutLTP; }
            set
            {
                if (value != _PrevPutLTP)
                {
                    _PrevPutLTP = value;
                    NotifyPropertyChanged("PrevPutLTP");
                }
            }
        }

        /// <summary>
        /// Not updated when CallOI changes; the caller copies the value across.
        /// </summary>
        public double PrevCallOI
        {
            get { return _PrevCallOI; }
            set
            {
                if (value != _PrevCallOI)
                {
                    _PrevCallOI = value;
                    NotifyPropertyChanged("PrevCallOI");
                }
            }
        }

        /// <summary>
        /// Not updated when PutOI changes; the caller copies the value across.
        /// </summary>
        public double PrevPutOI
        {
            get { return _PrevPutOI; }
            set
            {
                if (value != _PrevPutOI)
                {
                    _PrevPutOI = value;
                    NotifyPropertyChanged("PrevPutOI");
                }
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Does nothing, so every double and int starts at 0 and every string and list starts at
        /// null. No event is raised during construction, and a first assignment of 0 or null raises
        /// nothing either.
        /// </summary>
        public CStrategy()
        {
        }
        #endregion

        #region Private Event
        /// <summary>
        /// Listeners attach with += and receive this object as the sender; the event is raised only
        /// from NotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name. It is private, so only the setters here can
        /// raise the event, and each subscribed handler runs synchronously before the setter
        /// returns. An exception thrown by a handler propagates back through the setter to the code
        /// that assigned the property, after the field has already been updated.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null and invoking it would throw, so this
            // check lets setters run quietly on an object nobody listens to.
            if (PropertyChanged != null)
            {
                // Each call creates new event args carrying only the name, not the old or new
                // value, so handlers must read the property to get its value.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
