/*
 * Maps StudyType values to indicator objects in three ways. The public switch returns a bare new
 * instance. Hard-coded default Parameters sets are applied and calculated through a private
 * helper. A property reset rewrites an existing study in place. GetStudyWithParam and GetAllStudy
 * each fill a fresh Parameters object per study and pass it to the private two-argument GetStudy,
 * which takes its instance from StudyFactory rather than from the public switch and then calls
 * SetParam followed by CalculateDaily. SetDefaultParam instead casts the study to its concrete
 * class and writes properties whose values mostly equal those in GetStudyWithParam. The class
 * declares no fields, every method is static, and failures are reported through
 * GeneralEvents.Reference.OnErrorOccured before the method returns null or, for SetDefaultParam,
 * returns with no result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.PridaNia.Indicators;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Groups lookup and default-setting logic for studies. No fields are declared, so nothing
    /// carries over between calls and every member can be used without an instance.
    /// </summary>
    public class StudyLookUp
    {
        /// <summary>
        /// The constructor does nothing. Every other member is static, so an instance gives access
        /// to nothing extra and creating one has no side effects.
        /// </summary>
        public StudyLookUp()
        {
        }


        /// <summary>
        /// Get Study
        /// </summary>
        /// <param name="type">StudyType</param>
        /// <returns>IStudy</returns>
        public static IStudy GetStudy(StudyType type)
        {
            // Returns a bare instance with no parameters applied and no calculation run. Use
            // GetStudyWithParam for a configured, calculated study.
            IStudy stud;

            // A new object is constructed on every call, so two calls with the same type return
            // two distinct instances. Nothing is cached or shared between callers.
            switch (type)
            {
                // The instances built by this switch get no SetParam or CalculateDaily call here,
                // so any values they expose are whatever their own constructors set.
                case StudyType.StochRSI:
                    stud = new StochRSI();
                    break;
                #region GVStu

                // HullMovingAverage can be built here, but GetStudyWithParam has no case for it
                // and returns null. SetDefaultParam lists it with an empty case that leaves the
                // study unchanged.
                case StudyType.HullMovingAverage:
                    stud = new HullMovingAverage();
                    break;

                // LinearRegression and LinearRegressionSlope appear only in this switch. Neither
                // GetStudyWithParam nor SetDefaultParam has a case for them, so a reset on such a
                // study does nothing.
                case StudyType.LinearRegression:
                    stud = new LinearRegression();
                    break;

                case StudyType.LinearRegressionSlope:
                    stud = new LinearRegressionSlope();
                    break;
                // AwesomeOscillator is likewise only built here, with no default parameter set
                // anywhere in this class.
                case StudyType.AwesomeOscillator:
                    stud = new AwesomeOscillator();
                    break;
                // Unlike the MACD case below, no type is passed to the constructor, so both labels
                // produce the same object built the same way. Whatever StuType that object reports
                // decides which case SetDefaultParam takes for it.
                case StudyType.BandWidth:
                // PercentB has no class of its own here and is served by a BandWidth instance.
                case StudyType.PercentB:
                    stud = new BandWidth();
                    break;
                #endregion

                case StudyType.MovingAverage:
                    stud = new MovingAverage();
                    break;
                case StudyType.MovingAverageDouble:
                    stud = new MovingAverageDouble();
                    break;
                case StudyType.MovingAverageConvergenceDivergence:
                // Both MACD variants build the same class. The type is passed in so the instance
                // knows which variant it is.
                case StudyType.MovingAverageConvergenceDivergenceH:
                    // This is the only constructor call in this switch that takes an argument.
                    // Passing the type lets one MACD class serve both enum values, and
                    // SetDefaultParam later reads stud.StuType to choose between SIMPLE and
                    // EXPONENTIAL signal types for these two values.
                    stud = new MACD(type);
                    break;
                case StudyType.BollingerBand:
                    stud = new BollingerBand();
                    break;
                case StudyType.RateOfChange:
                    stud = new RateOfChange();
                    break;
                case StudyType.KnowSureThings:
                    stud = new KnowSureThings();
                    break;
                case StudyType.RelativeStrengthIndex:
                    stud = new RelativeStrengthIndex();
                    break;
                case StudyType.Stochastic:
                    stud = new Stochastic();
                    break;
                case StudyType.ADX:
                    stud = new ADX();
                    break;
                case StudyType.HistoricalVol:
                    stud = new HistoricalVol();
                    break;
                case StudyType.AccumulativeSwingIndex:
                    // The enum value is spelled AccumulativeSwingIndex while the class is
                    // AccumulationSwingIndex, so a search by one name will not find the other.
                    stud = new AccumulationSwingIndex();
                    break;
                case StudyType.AdaptiveMovingAverage:
                    stud = new AdaptiveMovingAverage();
                    break;
                case StudyType.UlcerIndex:
                    stud = new UlcerIndex();
                    break;
                case StudyType.VerticalHorizontalFilter:
                    stud = new VerticalHorizontalFilter();
                    break;
                case StudyType.AdvanceVolume:
                    stud = new AdvanceVolume();
                    break;
                case StudyType.DirectionalTrendIndex:
                    stud = new DirectionalTrendIndex();
                    break;
                case StudyType.MassIndex:
                    stud = new MassIndex();
                    break;
                case StudyType.TrueStrengthIndex:
                    stud = new TrueStrengthIndex();
                    break;
                case StudyType.TripleExponentialMovingAvrgOscillator:
                    // TripleExponentialMovingAvrgOscillator maps to the TRIX class, and
                    // SetDefaultParam casts to the same class for this value.
                    stud = new TRIX();
                    break;
                case StudyType.PositiveVolumeIndex:
                    stud = new PositiveVolumeIndex();
                    break;
                case StudyType.PriceOscillator:
                    stud = new PriceOscillator();
                    break;
                case StudyType.AdvanceDecline:
                    // AdvanceDecline is served by the AdvanceDeclineLine class. Its default
                    // Parameters set in GetStudyWithParam is empty.
                    stud = new AdvanceDeclineLine();
                    break;
                case StudyType.AdvanceDeclineRatio:
                    stud = new AdvanceDeclineRatio();
                    break;
                case StudyType.ParabolicSAR:
                    stud = new ParabolicSAR();
                    break;
                case StudyType.NegativeVolumeIndex:
                    stud = new NegativeVolumeIndex();
                    break;
                case StudyType.Ichimoku:
                    stud = new Ichimoku();
                    break;
                case StudyType.EaseOfMovement:
                    stud = new EaseOfMovement();
                    break;
                case StudyType.DonchainChannels:
                    // The enum keeps the spelling DonchainChannels while the class is
                    // DonchianChannel. Every switch in this class uses the enum spelling.
                    stud = new DonchianChannel();
                    break;
                case StudyType.CongessionIndex:
                    stud = new CongessionIndex();
                    break;
                case StudyType.CommodityChannelIndex:
                    stud = new CommodityChannelIndex();
                    break;
                case StudyType.BandEnvelope:
                    stud = new BandEnvelope();
                    break;
                case StudyType.AverageTrueRange:
                    stud = new AverageTrueRange();
                    break;
                case StudyType.AroonOscillator:
                    stud = new AroonOscillator();
                    break;
                case StudyType.ADXR:
                    stud = new ADXR();
                    break;
                case StudyType.AccumulationDistributionPrice:
                    stud = new AccumulationDistributionPrice();
                    break;
                case StudyType.DetrendedPriceOscilator:
                    stud = new DetrendedPriceOscilator();
                    break;
                case StudyType.MoneyFlowIndex:
                    stud = new MoneyFlowIndex();
                    break;
                case StudyType.McClellanOscillator:
                    stud = new McClellanOscillator();
                    break;
                case StudyType.Price:
                    stud = new Price();
                    break;
                case StudyType.Volume:
                    stud = new Volume();
                    break;
                case StudyType.Envelop:
                    // Envelop builds EnvelopsDouble. GetStudyWithParam gives it a default set, but
                    // SetDefaultParam has no case for Envelop, so resetting such a study leaves it
                    // as it is.
                    stud = new EnvelopsDouble();
                    break;
                case StudyType.MovingAverageConvergenceDivergenceOfHistograms:
                    // MovingAverageConvergenceDivergenceOfHistograms is built as BBMACD, a
                    // separate class from the MACD used for the other two MACD values.
                    stud = new BBMACD();
                    break;
                case StudyType.KeltnerChannel:
                    stud = new KeltnerChannel();
                    break;
                case StudyType.StdDeviation:
                    // StdDeviation maps to StandardDeviation. It has no default set in
                    // GetStudyWithParam, so that method returns null for it.
                    stud = new StandardDeviation();
                    break;
                // DirectSpread is served by a NetVolume instance, so the class name does not match
                // the enum name.
                case StudyType.DirectSpread:
                    stud = new NetVolume();
                    break;
                case StudyType.ChaikinMoneyFlow:
                    stud = new ChaikinMoneyFlow();
                    break;
                case StudyType.ChaikinOscillator:
                    stud = new ChaikinOscillator();
                    break;
                case StudyType.ChandeMomentumOscillator:
                    // ChandeMomentumOscillator is built as CMO and has no default set in
                    // GetStudyWithParam.
                    stud = new CMO();
                    break;
                case StudyType.ForceIndex:
                    stud = new ForceIndex();
                    break;
                case StudyType.Momentum:
                    stud = new Momentum();
                    break;
                case StudyType.OnBalanceVolume:
                    stud = new OnBalanceVolume();
                    break;
                case StudyType.PriceVolumeTrend:
                    stud = new PriceVolumeTrend();
                    break;
                case StudyType.RelativeVolatilityIndex:
                    stud = new RelativeVolatilityIndex();
                    break;
                case StudyType.StandardError:
                    stud = new StandardError();
                    break;
                case StudyType.AccelerationDeceleration:
                    stud = new AccelerationDeceleration();
                    break;
                case StudyType.SimpleMovingAvrgHighLow:
                    // SimpleMovingAvrgHighLow is built as MovingAverageHighLow. Its defaults use
                    // the PERIOD_SIGNLE and PERIOD_HL keys rather than PERIOD_MA.
                    stud = new MovingAverageHighLow();
                    break;
                case StudyType.ElderRayBullPower:
                    stud = new ElderRayBullPower();
                    break;
                case StudyType.ElderRayBearPower:
                    stud = new ElderRayBearPower();
                    break;
                case StudyType.VortexIndicator:
                    // VortexIndicator maps to the Vortex class, whose period property in
                    // SetDefaultParam is named Signal.
                    stud = new Vortex();
                    break;
                case StudyType.WilliamR:
                    stud = new WilliamR();
                    break;
                case StudyType.UltimateOscillator:
                    stud = new UltimateOscillator();
                    break;
                case StudyType.Coppock:
                    stud = new Coppock();
                    break;
                case StudyType.Fosc:
                    stud = new Fosc();
                    break;
                case StudyType.WeightedClose:
                    stud = new WeightedClose();
                    break;
                case StudyType.MedianPrice:
                    stud = new MedianPrice();
                    break;
                case StudyType.WildersSmoothing:
                    stud = new WildersSmoothing();
                    break;
                case StudyType.CommoditySelectionIndex:
                    stud = new CommoditySelectionIndex();
                    break;
                case StudyType.SuperTrend:
                    // SuperTrend is the last case. Like WeightedClose, MedianPrice,
                    // WildersSmoothing and CommoditySelectionIndex above, it gets no default set
                    // in GetStudyWithParam.
                    stud = new SuperTrend();
                    break;
                // Any type without a case, including types handled elsewhere in this class, yields
                // null rather than an exception. Callers must check for null.
                default:
                    stud = null;
                    break;
            }

            // Null only comes from the default branch, since each listed case assigns a new
            // object. There is no try block here, so an exception from a constructor reaches the
            // caller instead of being turned into null as in the other public methods.
            return stud;
        }

        /// <summary>
        /// Get Study with default parameters
        /// </summary>
        /// <param name="type">StudyType</param>
        /// <returns>IStudy</returns>
        public static IStudy GetStudyWithParam(StudyType type)
        {
            // Each case builds a fresh Parameters set and goes through the private overload, which
            // applies the set and runs CalculateDaily. Any exception in this method is reported
            // and yields null.
            try
            {
                // Every case and the default assign stud before the break, which is what lets the
                // return below compile without an initial value.
                IStudy stud;
                // A new Parameters object is created inside each case, so no call shares a
                // parameter set with another call or with the study built on a previous call.
                Parameters param;

                // Only the listed types get a study. Others, such as BandWidth, PercentB,
                // HullMovingAverage or SuperTrend, fall to the default and return null even though
                // the public GetStudy can build them.
                switch (type)
                {
                    // These three values line up with Mprice, MaVolume and Ma in SetDefaultParam,
                    // so a study reset with that method gets the same close price, period 10 and
                    // SIMPLE average.
                    case StudyType.MovingAverage:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);

                        stud = GetStudy(type, param);
                        break;
                    // Two periods and two average types travel under
                    // AVERAGE_VOLUME/AVERAGE_VOULME_TYPE and MAXIMUM/MAXIMUMTYOE, and the keys
                    // must be used with these spellings. SetDefaultParam writes the same 10 SIMPLE
                    // and 13 EXPONENTIAL to MaVolume, MaAvgType, Maximum and MaAvgType2.
                    case StudyType.MovingAverageDouble:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.AVERAGE_VOLUME, (int) 10);
                        param.SetValue(PARAM.AVERAGE_VOULME_TYPE, AverageType.Simple);
                        param.SetValue(PARAM.MAXIMUM, (int) 13);
                        param.SetValue(PARAM.MAXIMUMTYOE, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // Period 20 with multiplier 2 under SIMPLE averaging. SetDefaultParam writes
                    // the same numbers to BBVolume and Multiplier.
                    case StudyType.BollingerBand:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 20);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.MULTIPLIER, (int) 2);

                        stud = GetStudy(type, param);
                        break;
                    // The four KST periods step by 6 (6, 12, 18, 24) and the smoothing period is 9
                    // EXPONENTIAL. PeriodOne to PeriodFour in SetDefaultParam receive the same
                    // four values.
                    case StudyType.KnowSureThings:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_ONE, (int) 6);
                        param.SetValue(PARAM.PERIOD_TWO, (int) 12);
                        param.SetValue(PARAM.PERIOD_THREE, (int) 18);
                        param.SetValue(PARAM.PERIOD_FOUR, (int) 24);
                        stud = GetStudy(type, param);
                        break;
                // Both MACD values share one set: PERIOD_MA 9, fast 9 SIMPLE and slow 24 SIMPLE.
                // In SetDefaultParam the 9 under PERIOD_MA matches PeriodSignal in value, and the
                // TYPE_RATE_BY choice matches SignalType.
                case StudyType.MovingAverageConvergenceDivergence:
                case StudyType.MovingAverageConvergenceDivergenceH:
                    param = new Parameters();
                    param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 9);
                        param.SetValue(PARAM.PERIOD_FAST, (int) 9);
                        param.SetValue(PARAM.TYPE_FAST, AverageType.Simple);
                        param.SetValue(PARAM.PERIOD_SLOW, (int) 24);
                        param.SetValue(PARAM.TYPE_SLOW, AverageType.Simple);
                        // This is the only difference between the two MACD variants. TYPE_RATE_BY
                        // is SIMPLE for the plain one and EXPONENTIAL for the H variant, and the
                        // rest is shared.
                        if (type == StudyType.MovingAverageConvergenceDivergence)
                            param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                        else
                            param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // PERIOD_RATE_BY 9 and PERIOD_MA 10 match the 9 in PeriodRoc and the 10 in
                    // Perc that SetDefaultParam writes.
                    case StudyType.RateOfChange:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        stud = GetStudy(type, param);
                        break;
                    // The overbought and oversold levels are passed as float 70 and 30.
                    // SetDefaultParam does not touch any level property, so a reset keeps whatever
                    // levels the study holds.
                    case StudyType.RelativeStrengthIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 14);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                        param.SetValue(PARAM.FIT_TOP, (float) 70);
                        param.SetValue(PARAM.BOT_LEVEL, (float) 30);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // PERIOD_MA 3 matches Smooth in SetDefaultParam, PERIOD_STOCH_D 5 matches
                    // KSlowing and PERIOD_STOCH_KS 3 matches PeriodStochKs. The 80/20 levels have
                    // no counterpart there.
                    case StudyType.Stochastic:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 3);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                            param.SetValue(PARAM.PERIOD_STOCH_D, (int) 5);
                            param.SetValue(PARAM.PERIOD_STOCH_KS, (int) 3);
                        param.SetValue(PARAM.FIT_TOP, (float) 80);
                        param.SetValue(PARAM.BOT_LEVEL, (float) 20);
                        stud = GetStudy(type, param);
                        break;
                    // ADX uses period 14 SIMPLE with levels 40 and 20. The levels are again float,
                    // and again absent from SetDefaultParam.
                    case StudyType.ADX:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 14);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.FIT_TOP, (float) 40);
                        param.SetValue(PARAM.BOT_LEVEL, (float) 20);
                        stud = GetStudy(type, param);
                        break;
                    // The two periods travel under PERIOD_FAST and PERIOD_SLOW, while
                    // SetDefaultParam names them PeriodVol (20) and PeriodYear (200).
                    case StudyType.HistoricalVol:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_FAST, (int) 20);
                        param.SetValue(PARAM.PERIOD_SLOW, (int) 200);
                        stud = GetStudy(type, param);
                        break;
                    // Price and Volume receive identical sets: close price, period 10, SIMPLE.
                    case StudyType.Price:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.Volume:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                    // No PRICE_CLOSE key is set for this study, while SetDefaultParam writes
                    // DIPrice. The three period and type pairs are 14, 10 and 5, all EXPONENTIAL,
                    // in the same order as PDi, PDx and PAdx there.
                    case StudyType.DirectionalTrendIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_DI, (int) 14);
                        param.SetValue(PARAM.TYPE_DI, AverageType.Exponential);
                        param.SetValue(PARAM.AVERAGE_VOLUME, (int) 10);
                        param.SetValue(PARAM.AVERAGE_VOULME_TYPE, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_ADX, (int) 5);
                        param.SetValue(PARAM.TYPE_ADX, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // No price key is set here either. The two EXPONENTIAL periods are both 9,
                    // matching Pema1 and Pema2 in SetDefaultParam.
                    case StudyType.MassIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 9);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_EMA_TWO, (int) 9);
                        param.SetValue(PARAM.TYPE_EMA_TWO, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                        // Fast 12 and slow 26, both EXPONENTIAL, go under the PERIOD_POSCI keys.
                        // The same numbers go to PosciFast and PosciSlow in SetDefaultParam.
                        case StudyType.PriceOscillator:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_POSCI_FAST, (int) 12);
                        param.SetValue(PARAM.TYPE_POSCI_FAST, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_POSCI_SLOW, (int) 26);
                        param.SetValue(PARAM.TYPE_POSCI_SLOW, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // Fast 13 and slow 23 EXPONENTIAL. No price key is set here, although
                    // SetDefaultParam writes TSIPrice.
                    case StudyType.TrueStrengthIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_TSI_FAST, (int) 13);
                        param.SetValue(PARAM.TYPE_TSI_FAST, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_TSI_SLOW, (int) 23);
                        param.SetValue(PARAM.TYPE_TSI_SLOW, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // Only the two step values are set. The price that SetDefaultParam writes to
                    // PrbPrice has no key in this set.
                    case StudyType.ParabolicSAR:
                        param = new Parameters();
                        // The SAR step values are stored as double. Their reset counterparts in
                        // SetDefaultParam use the same 0.02 and 0.2.
                        param.SetValue(PARAM.PARAM_SAR_STEP, (double) 0.02);
                        param.SetValue(PARAM.PARAM_SAR_MAXSTEP, (double) 0.2);
                        stud = GetStudy(type, param);
                        break;
                        // Three EXPONENTIAL periods: 19 under AVERAGE_VOLUME, 39 under MAXIMUM and
                        // 5 under PERIOD_RATE_BY. SetDefaultParam writes them to DmiFast, DmiSlow
                        // and DmiAvg in the same order.
                        case StudyType.McClellanOscillator:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.AVERAGE_VOLUME, (int) 19);
                        param.SetValue(PARAM.AVERAGE_VOULME_TYPE, AverageType.Exponential);
                        param.SetValue(PARAM.MAXIMUM, (int) 39);
                        param.SetValue(PARAM.MAXIMUMTYOE, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 5);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                        // Period 14 SIMPLE on the close price, the same as UlcPeriod and AvgType
                        // in SetDefaultParam.
                        case StudyType.UlcerIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 14);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                        // The lookback goes under PERIOD_RATE_BY while its average type goes under
                        // TYPE_MA, so here the period key and the type key do not form a matching
                        // pair.
                        case StudyType.EaseOfMovement:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 14);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                   // Only the lookback of 20 is passed, with no price or average type.
                   // SetDefaultParam likewise writes only DcLookback.
                   case StudyType.DonchainChannels:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 20);
                        stud = GetStudy(type, param);
                        break;
                    // CongessionIndex also receives only a lookback of 20. SetDefaultParam adds a
                    // close price that is not set here.
                    case StudyType.CongessionIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 20);
                        stud = GetStudy(type, param);
                        break;
                    // Lookback 10 with an offset of 2 and SIMPLE averaging. BeLookback and
                    // BePcOfset in SetDefaultParam get the same 10 and 2.
                    case StudyType.BandEnvelope:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 10);
                        param.SetValue(PARAM.PARAM_BE_PERCENT_OFFSET, (int) 2);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        stud = GetStudy(type, param);
                        break;
                    // The ATR period of 14 goes under PERIOD_RATE_BY, and the same 14 goes to
                    // AtrLookback in SetDefaultParam.
                    case StudyType.AverageTrueRange:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 14);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        stud = GetStudy(type, param);
                        break;
                    // PERIOD_MA 10 and PERIOD_RATE_BY 5 match ArnLookback and ArnInterval in
                    // SetDefaultParam.
                    case StudyType.AroonOscillator:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 5);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        stud = GetStudy(type, param);
                        break;
                        // For ADXR, PERIOD_MA 10 matches AdxrInterval and PERIOD_RATE_BY 20
                        // matches AdxrLookback in SetDefaultParam.
                        case StudyType.ADXR:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 20);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    // The MULTIPLIER of 2 matches the PERCENT_DIFF assignment in SetDefaultParam.
                    // The period 20 EXPONENTIAL matches AddPAvgVolume and AddPAvType.
                    case StudyType.AccumulationDistributionPrice:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 20);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Exponential);
                        param.SetValue(PARAM.MULTIPLIER, (int) 2);
                        stud = GetStudy(type, param);
                        break;
                        // DPO gets a lookback of 20 and a second period of 5 with SIMPLE
                        // averaging, and no price key. The same three values go to DpolookBack,
                        // DposFperiod and DpoAvType in SetDefaultParam.
                        case StudyType.DetrendedPriceOscilator:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 20);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 5);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                    // MFI receives only a period of 14 and SIMPLE averaging.
                    case StudyType.MoneyFlowIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 14);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                        // CCI receives two periods, 20 and 9, and no average type. SetDefaultParam
                        // writes the same two to CciLookback and CciPeriodCci.
                        case StudyType.CommodityChannelIndex:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 20);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                        stud = GetStudy(type, param);
                        break;
                    // The multiplier uses the key PARAM_MUlTIPLIER, spelled with a lowercase l and
                    // distinct from the MULTIPLIER key used by BollingerBand, and it is passed as
                    // float 3.
                    case StudyType.Envelop:
                        param = new Parameters();
                        param.SetValue(PARAM.SMOOTHING_LOOKBACK_PERIOD, (int) 10);
                        param.SetValue(PARAM.PARAM_MUlTIPLIER, (float) 3);
                        param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        stud = GetStudy(type, param);
                        break;
                    // All three periods are EXPONENTIAL, and 21 goes under PERIOD_MA rather than
                    // under a fast or slow key.
                    case StudyType.MovingAverageConvergenceDivergenceOfHistograms:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 21);
                        param.SetValue(PARAM.PERIOD_FAST, (int) 144);
                        param.SetValue(PARAM.TYPE_FAST, AverageType.Exponential);
                        param.SetValue(PARAM.PERIOD_SLOW, (int) 233);
                        param.SetValue(PARAM.TYPE_SLOW, AverageType.Exponential);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.KeltnerChannel:
                        param = new Parameters();
                        // Keltner is the only study here that also receives its type name as a
                        // parameter. It uses PRICE_KELTNER instead of the close price.
                        param.SetValue(PARAM.TYPE, StudyType.KeltnerChannel.ToString());
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_KELTNER);
                        param.SetValue(PARAM.PERIOD_MA, (int) 10);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                        // The smoothing lookback of 10 and PER_BUY_FOR_TRADE of 2 match KcSmothAvg
                        // and PerBuyForTrade, which SetDefaultParam writes after its Keltner
                        // branch.
                        param.SetValue(PARAM.SMOOTHING_LOOKBACK_PERIOD, (int) 10);
                        param.SetValue(PARAM.PER_BUY_FOR_TRADE, (int) 2);
                        stud = GetStudy(type, param);
                        break;
                    // TRIX gets 15 under PERIOD_MA and 9 SIMPLE under PERIOD_RATE_BY. Trixsign,
                    // TriSign and TrisignType receive the same values in SetDefaultParam.
                    case StudyType.TripleExponentialMovingAvrgOscillator:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 15);
                        param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.SimpleMovingAvrgHighLow:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_SIGNLE, (int) 10);
                        param.SetValue(PARAM.PERIOD_HL, (int) 8);
                        param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                        stud = GetStudy(type, param);
                        break;
                    // The two Elder Ray studies and Vortex each take a single period of 13 under
                    // PERIOD_MA.
                    case StudyType.ElderRayBullPower:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 13);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.ElderRayBearPower:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 13);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.VortexIndicator:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 13);
                        stud = GetStudy(type, param);
                        break;
                    // WilliamR takes 14 under PERIOD_MA. SetDefaultParam also writes WrPrice,
                    // which is not set here.
                    case StudyType.WilliamR:
                        param = new Parameters();
                        param.SetValue(PARAM.PERIOD_MA, (int) 14);
                        stud = GetStudy(type, param);
                        break;
                    // The three periods 7, 14 and 28 go under AVERAGE_VOLUME, PERIOD_SIGNAL_SECOND
                    // and MAXIMUM, matching UOFirstSignal, UOSecondSignal and UOThirdSignal.
                    case StudyType.UltimateOscillator:
                        param = new Parameters();
                        param.SetValue(PARAM.AVERAGE_VOLUME, (int) 7);
                        param.SetValue(PARAM.PERIOD_SIGNAL_SECOND, (int) 14);
                        param.SetValue(PARAM.MAXIMUM, (int) 28);
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.StochRSI:
                        param = new Parameters();
                        param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                        param.SetValue(PARAM.PERIOD_MA, (int) 14);
                        // StochRSI levels are decimal fractions (0.8, 0.5, 0.2), while RSI and
                        // Stochastic use float levels on a 0-100 scale (70/30, 80/20).
                        param.SetValue(PARAM.FIT_TOP, 0.8M);
                        param.SetValue(PARAM.MID_TOP, 0.5M);
                        param.SetValue(PARAM.BOT_LEVEL, 0.2M);
                        // VAB is passed as the bool true, and SetDefaultParam writes the same
                        // value to Vab.
                        param.SetValue(PARAM.VAB, true);
                        stud = GetStudy(type, param);
                        break;
                    // These studies are created with an empty Parameters set, so they run on
                    // whatever defaults they hold themselves.
                    case StudyType.AdaptiveMovingAverage:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.AccumulativeSwingIndex:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.AdvanceVolume:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.AdvanceDecline:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.AdvanceDeclineRatio:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.PositiveVolumeIndex:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.VerticalHorizontalFilter:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.NegativeVolumeIndex:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.Ichimoku:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                      #region GVStu
                    // Coppock and Fosc get an empty set here, and SetDefaultParam has empty cases
                    // for both, so neither receives explicit defaults anywhere in this class.
                    case StudyType.Coppock:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                    case StudyType.Fosc:
                        param = new Parameters();
                        stud = GetStudy(type, param);
                        break;
                      #endregion
                    // Null here means the type has no default set in this method, not that
                    // building it failed.
                    default:
                        stud = null;
                        break;
                }

                // The private overload already catches its own exceptions, so the catch below only
                // sees failures raised while the Parameters set is being created or filled.
                return stud;
            }
            catch (Exception ex)
            {
                // The message and exception text are joined without a separator. The sender passed
                // to the event is null.
                GeneralEvents.Reference.OnErrorOccured(null, new TTEventArgs("Error In StudyLookup.GetStudyWithParam" + ex.Message));
                // This null looks to callers the same as the one from the default branch.
                return null;
            }
        }

        /// <summary>
        /// Set Default Parameter
        /// </summary>
        /// <param name="stud">IStudy</param>
        public static void SetDefaultParam(IStudy stud)
        {
            // Resets an existing study in place to the same values GetStudyWithParam would supply.
            // No recalculation is run here.
            try
            {
                // A null stud throws here. The exception, like an InvalidCastException from a cast
                // below whose class does not match StuType, is caught and reported, and the study
                // is left as it was.
                switch (stud.StuType)
                {
                    // Each case writes properties on the cast object instead of passing a
                    // Parameters set, so these property values and the key-based defaults in
                    // GetStudyWithParam are kept in step only by hand.
                    case StudyType.MovingAverage:
                        var mast = (MovingAverage) stud;
                        mast.Mprice = PRICE.PRICE_CLOSE;
                        mast.MaVolume = 10;
                        mast.Ma = AverageType.Simple;
                        break;
                    case StudyType.MovingAverageDouble:
                        var mast2 = (MovingAverageDouble)stud;
                        mast2.Mprice = PRICE.PRICE_CLOSE;
                        mast2.MaVolume = 10;
                        mast2.MaAvgType = AverageType.Simple;
                        mast2.Maximum = 13;
                        mast2.MaAvgType2 = AverageType.Exponential;
                        break;
                    case StudyType.BollingerBand:
                        var bbt = (BollingerBand) stud;
                        bbt.BBPrice = PRICE.PRICE_CLOSE;
                        bbt.BBVolume = 20;
                        bbt.BBType = AverageType.Simple;
                        bbt.Multiplier = 2;
                        break;
                    case StudyType.KnowSureThings:
                        var ksTt = (KnowSureThings) stud;
                        ksTt.KSTPrice = PRICE.PRICE_CLOSE;
                        ksTt.PeriodRateBy = 9;
                        ksTt.RateBytype = AverageType.Exponential;
                        ksTt.PeriodOne = 6;
                        ksTt.PeriodTwo = 12;
                        ksTt.PeriodThree = 18;
                        ksTt.PeriodFour = 24;
                        break;
                    case StudyType.MovingAverageConvergenceDivergence:
                    case StudyType.MovingAverageConvergenceDivergenceH:
                        // One cast covers both MACD values, because the public GetStudy builds a
                        // MACD for each of them.
                        var maCDt = (MACD) stud;
                        maCDt.MaCdPrice = PRICE.PRICE_CLOSE;
                        maCDt.PeriodSignal = 9;
                        // The two MACD variants share every default except the signal average
                        // type: SIMPLE for the plain one, EXPONENTIAL for the H variant. This
                        // matches GetStudyWithParam.
                        if (stud.StuType == StudyType.MovingAverageConvergenceDivergence)
                            maCDt.SignalType = AverageType.Simple;
                        else
                            maCDt.SignalType = AverageType.Exponential;
                        maCDt.PeriodFast = 9;
                        maCDt.FastType = AverageType.Simple;
                        maCDt.PeriodSlow = 24;
                        maCDt.SlowType = AverageType.Simple;
                        break;
                    case StudyType.RateOfChange:
                        var roct = (RateOfChange) stud;
                        roct.ROCPrice = PRICE.PRICE_CLOSE;
                        roct.PeriodRoc = 9;
                        roct.RateBytype = AverageType.Exponential;
                        roct.Perc = 10;
                        break;
                    case StudyType.RelativeStrengthIndex:
                        var rsit = (RelativeStrengthIndex) stud;
                        rsit.RSIPrice = PRICE.PRICE_CLOSE;
                        // The smoothing period is 9 and the RSI period is 14, matching
                        // PERIOD_RATE_BY and PERIOD_MA in GetStudyWithParam.
                        rsit.PeriodRsi = 9;
                        rsit.RateBytype = AverageType.Exponential;
                        rsit.PeriodInitRsi = 14;
                        break;
                    case StudyType.Stochastic:
                        var stocht = (Stochastic) stud;
                        // The price property is named OHLCPrice but receives PRICE_CLOSE like the
                        // other cases.
                        stocht.OHLCPrice = PRICE.PRICE_CLOSE;
                        stocht.Smooth = 3;
                        stocht.SignleAvgType = AverageType.Simple;
                        stocht.KSlowing = 5;
                        stocht.PeriodStochKs = 3;
                        break;
                    case StudyType.ADX:
                        var adxt = (ADX) stud;
                        // For ADX the price goes to a property named Pdx.
                        adxt.Pdx = PRICE.PRICE_CLOSE;
                        adxt.PeriodAdx = 14;
                        adxt.SmoothType = AverageType.Simple;
                        break;
                    case StudyType.HistoricalVol:
                        var hvt = (HistoricalVol) stud;
                        hvt.HVPrice = PRICE.PRICE_CLOSE;
                        hvt.PeriodVol = 20;
                        hvt.PeriodYear = 200;
                        break;
                    case StudyType.Price:
                        var pt = (Price) stud;
                        pt.PPrice = PRICE.PRICE_CLOSE;
                        pt.PAvgVolume = 10;
                        pt.PAvgVolumeType = AverageType.Simple;
                        break;
                    case StudyType.Volume:
                        var ci = (Volume) stud;
                        ci.VPrice = PRICE.PRICE_CLOSE;
                        ci.VAvgVolume = 10;
                        ci.VAvgVolumeType = AverageType.Simple;
                        break;
                    case StudyType.DirectionalTrendIndex:
                        var dit = (DirectionalTrendIndex) stud;
                        dit.DIPrice = PRICE.PRICE_CLOSE;
                        dit.PDi = 14;
                        dit.DiAvgType = AverageType.Exponential;
                        dit.PDx = 10;
                        dit.DxavgType = AverageType.Exponential;
                        dit.PAdx = 5;
                        dit.AdxAvgType = AverageType.Exponential;
                        break;
                    case StudyType.MassIndex:
                        var msIt = (MassIndex) stud;
                        msIt.MiPrice = PRICE.PRICE_CLOSE;
                        msIt.Pema1 = 9;
                        msIt.Avg1 = AverageType.Exponential;
                        msIt.Pema2 = 9;
                        msIt.Avg2 = AverageType.Exponential;
                        break;
                    case StudyType.PriceOscillator:
                        var poscIt = (PriceOscillator) stud;
                        poscIt.OsciPrice = PRICE.PRICE_CLOSE;
                        poscIt.PosciFast = 12;
                        poscIt.FastType = AverageType.Exponential;
                        poscIt.PosciSlow = 26;
                        poscIt.SlowType = AverageType.Exponential;
                        break;
                    case StudyType.TrueStrengthIndex:
                        var tstiT = (TrueStrengthIndex) stud;
                        tstiT.TSIPrice = PRICE.PRICE_CLOSE;
                        tstiT.TsiFast = 13;
                        // fastType and slType are lowercase members among PascalCase properties.
                        // McClellanOscillator below uses the same spelling.
                        tstiT.fastType = AverageType.Exponential;
                        tstiT.TsiSlow = 23;
                        tstiT.slType = AverageType.Exponential;
                        break;
                    case StudyType.ParabolicSAR:
                        var parbst = (ParabolicSAR) stud;
                        parbst.PrbPrice = PRICE.PRICE_CLOSE;
                        // The two SAR steps are the doubles 0.02 and 0.2, so the maximum step is
                        // ten times the starting step.
                        parbst.SarStep = 0.02;
                        parbst.SarMaxStep = 0.2;
                        break;
                    case StudyType.McClellanOscillator:
                        var mcOsT = (McClellanOscillator) stud;
                        mcOsT.SmoPrice = PRICE.PRICE_CLOSE;
                        mcOsT.DmiFast = 19;
                        mcOsT.fastType = AverageType.Exponential;
                        mcOsT.DmiSlow = 39;
                        mcOsT.slType = AverageType.Exponential;
                        mcOsT.DmiAvg = 5;
                        mcOsT.DmiAvgType = AverageType.Exponential;
                        break;
                    case StudyType.UlcerIndex:
                        var uiT = (UlcerIndex) stud;
                        uiT.PriceUlc = PRICE.PRICE_CLOSE;
                        uiT.UlcPeriod = 14;
                        uiT.AvgType = AverageType.Simple;
                        break;
                    case StudyType.EaseOfMovement:
                        // The lookback here is 20, while GetStudyWithParam supplies 14 for this
                        // study.
                        var eomT = (EaseOfMovement) stud;
                        eomT.EomPrice = PRICE.PRICE_CLOSE;
                        eomT.EomMaPeriod = 20;
                        eomT.EomAvType = AverageType.Exponential;
                        break;
                    case StudyType.DonchainChannels:
                        var donT = (DonchianChannel) stud;
                        // Donchian has no price property set here, just as its parameter set has
                        // no price key.
                        donT.DcLookback = 20;
                        break;
                    case StudyType.CongessionIndex:
                        var ciT = (CongessionIndex) stud;
                        ciT.CiPrice = PRICE.PRICE_CLOSE;
                        ciT.CiLookback = 20;
                        break;
                    case StudyType.BandEnvelope:
                        var ebT = (BandEnvelope) stud;
                        ebT.BePrice = PRICE.PRICE_CLOSE;
                        ebT.BeLookback = 10;
                        ebT.BeAvType = AverageType.Simple;
                        ebT.BePcOfset = 2;
                        break;
                    case StudyType.AverageTrueRange:
                        var atR = (AverageTrueRange) stud;
                        atR.AtrPrice = PRICE.PRICE_CLOSE;
                        atR.AtrLookback = 14;
                        atR.AtrAvType = AverageType.Simple;
                        break;
                    case StudyType.AroonOscillator:
                        var arnT = (AroonOscillator) stud;
                        arnT.ArnPrice = PRICE.PRICE_CLOSE;
                        arnT.ArnLookback = 10;
                        arnT.ArnInterval = 5;
                        arnT.ArnAvType = AverageType.Simple;
                        break;
                    case StudyType.ADXR:
                        var adxR = (ADXR) stud;
                        adxR.AdxrPrice = PRICE.PRICE_CLOSE;
                        adxR.AdxrInterval = 10;
                        adxR.AdxrLookback = 20;
                        adxR.AdxrAvType = AverageType.Exponential;
                        break;
                    case StudyType.AccumulationDistributionPrice:
                        var addP = (AccumulationDistributionPrice) stud;
                        addP.AddpPrice = PRICE.PRICE_CLOSE;
                        addP.AddPAvgVolume = 20;
                        addP.AddPAvType = AverageType.Exponential;
                        // PERCENT_DIFF is written in upper case like a constant, but it is
                        // assigned here, so it is a settable member.
                        addP.PERCENT_DIFF = 2;
                        break;
                    case StudyType.DetrendedPriceOscilator:
                        var dpOsT = (DetrendedPriceOscilator) stud;
                        dpOsT.DpoPrice = PRICE.PRICE_CLOSE;
                        dpOsT.DpolookBack = 20;
                        dpOsT.DposFperiod = 5;
                        dpOsT.DpoAvType = AverageType.Simple;
                        break;
                    case StudyType.MoneyFlowIndex:
                        var mfiT = (MoneyFlowIndex) stud;
                        mfiT.MfiPrice = PRICE.PRICE_CLOSE;
                        mfiT.MfiLookback = 14;
                        mfiT.MfiAvType = AverageType.Simple;
                        break;
                    case StudyType.CommodityChannelIndex:
                        var ccT = (CommodityChannelIndex) stud;
                        ccT.CciPrice = PRICE.PRICE_CLOSE;
                        ccT.CciLookback = 20;
                          ccT.CciPeriodCci = 9;
                        break;
                    case StudyType.MovingAverageConvergenceDivergenceOfHistograms:
                        var maCdt = (BBMACD) stud;
                        // These values are 10 / 9 / 24, all SIMPLE, while GetStudyWithParam uses
                        // 21 / 144 / 233 EXPONENTIAL for the same type.
                        maCdt.BbMacdPeriod = 10;
                        maCdt.BbMacdPrice = PRICE.PRICE_CLOSE;
                        maCdt.BbMacdMaType = AverageType.Simple;
                        maCdt.PeriodSmoth = 9;
                        maCdt.SmothType = AverageType.Simple;
                        maCdt.PeriodFast = 24;
                        maCdt.FastType = AverageType.Simple;
                        break;
                    case StudyType.KeltnerChannel:
                        var kct = (KeltnerChannel) stud;
                        // The name is written here before the check below, and that check reads it
                        // back.
                        kct.SET_INDICETOR_NAME(StudyType.KeltnerChannel.ToString());
                        // The name is set on the line above, so the first branch is the one
                        // expected whenever the name reads back unchanged. The else branch holds
                        // the alternative settings: period 20, close price, exponential.
                        if (kct.GET_INDICETOR_NAME().Equals(StudyType.KeltnerChannel.ToString()))
                        {
                            // Period 10, PRICE_KELTNER and SIMPLE are the same values that
                            // GetStudyWithParam supplies under PERIOD_MA, PRICE_CLOSE and
                            // TYPE_RATE_BY for Keltner.
                            kct.KcPeriod = 10;
                            kct.KcPrice = PRICE.PRICE_KELTNER;
                            kct.KcAvType = AverageType.Simple;
                        }
                        else
                        {
                            kct.KcPeriod = 20;
                            kct.KcPrice = PRICE.PRICE_CLOSE;
                            kct.KcAvType = AverageType.Exponential;
                        }
                        // These two values apply whichever branch ran above.
                        kct.KcSmothAvg = 10;
                        kct.PerBuyForTrade = 2;
                        break;
                    case StudyType.TripleExponentialMovingAvrgOscillator:
                        var TRIXt = (TRIX) stud;
                        TRIXt.TRIXPrice = PRICE.PRICE_CLOSE;
                        TRIXt.Trixsign = 15;
                        TRIXt.TriSign = 9;
                        TRIXt.TrisignType = AverageType.Simple;
                        break;
                    case StudyType.SimpleMovingAvrgHighLow:
                        var mavt = (MovingAverageHighLow) stud;
                        mavt.Msignal = 10;
                        mavt.Hl = 8;
                        mavt.MaType = AverageType.Simple;
                        break;
                    case StudyType.ElderRayBullPower:
                        var elrB = (ElderRayBullPower) stud;
                        elrB.EBPSignal = 13;
                        break;
                    case StudyType.ElderRayBearPower:
                        var elrbr = (ElderRayBearPower) stud;
                        // The Elder Ray bear study's period member is the lowercase epSignal,
                        // while the bull study uses EBPSignal.
                        elrbr.epSignal = 13;
                        break;
                    case StudyType.VortexIndicator:
                        var vxi = (Vortex) stud;
                        vxi.Signal = 13;
                        break;
                    case StudyType.WilliamR:
                        var wR = (WilliamR) stud;
                        wR.WrPrice = PRICE.PRICE_CLOSE;
                        wR.WrSignal = 14;
                        break;
                    case StudyType.UltimateOscillator:
                        var uoi = (UltimateOscillator) stud;
                        uoi.UOPrice = PRICE.PRICE_CLOSE;
                        // The three periods are 7, 14 and 28, each twice the one before.
                        uoi.UOFirstSignal = 7;
                        uoi.UOSecondSignal = 14;
                        uoi.UOThirdSignal = 28;
                        break;
                    case StudyType.StochRSI:
                        var stochr = (StochRSI) stud;
                        stochr.StochPrice = PRICE.PRICE_CLOSE;
                        stochr.StochPeriod = 14;
                        stochr.StochTopLevel = 0.8M;
                        stochr.StochMidLevel = 0.5M;
                        stochr.StochBotLevel = 0.2M;
                        stochr.Vab = true;
                        // Types listed here and any type without a case are left untouched. Their
                        // current settings stay in place without an error.
                        break;
                    #region GVStu
                    case StudyType.Coppock:
                        break;
                    case StudyType.Fosc:
                        break;
                    // BandWidth has an empty case, and so does PercentB below. The object the
                    // public GetStudy builds for either value is left as it is, whichever StuType
                    // it reports.
                    case StudyType.BandWidth:
                        break;
                    case StudyType.WeightedClose:
                        break;
                    case StudyType.MedianPrice:
                        break;
                    case StudyType.WildersSmoothing:
                        break;
                    // WilliamsVixFix, ZigZag and TypicalPrice appear only in this switch. The
                    // public GetStudy has no case for them and returns null.
                    case StudyType.WilliamsVixFix:
                        break;
                    case StudyType.ZigZag:
                        break;
                    case StudyType.TypicalPrice:
                        break;
                    case StudyType.PercentB:
                        break;
                    case StudyType.HullMovingAverage:
                        break;
                    // Ichimoku is left untouched here, and GetStudyWithParam gives it an empty
                    // set, so it never receives explicit defaults from this class.
                    case StudyType.Ichimoku:
                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                // Nothing is returned on failure. A study whose reset failed part-way keeps any
                // properties already assigned before the exception.
                GeneralEvents.Reference.OnErrorOccured(null, new TTEventArgs("Error In StudyLookup.SetDefaultParam" + ex.Message));
            }
        }

        /// <summary>
        /// Get All Study
        /// </summary>
        /// <returns>List of IStudy</returns>
        public static List<IStudy> GetAllStudy()
        {
            // This method builds 24 entries and leaves out many types that GetStudyWithParam
            // supports, such as ParabolicSAR, MassIndex and KeltnerChannel.
            try
            {
                // Builds one preconfigured instance per listed type. Each Add runs the factory,
                // SetParam and CalculateDaily, so this method does a full calculation for every
                // study it lists.
                List<IStudy> stud = new List<IStudy>();
                // The first set is created before the first Add, and each later entry replaces
                // param with a new object, so no set is shared between two studies.
                Parameters param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                // Periods in several entries are stored as uint while GetStudyWithParam stores int
                // for the same keys. A study reading the value back must accept whichever type it
                // is given.
                param.SetValue(PARAM.PERIOD_MA, (uint) 10);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                // A null from the private overload is added to the list as it is. Nothing checks
                // it before the sort at the end.
                stud.Add(GetStudy(StudyType.MovingAverage, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.AVERAGE_VOLUME, (uint) 10);
                param.SetValue(PARAM.AVERAGE_VOULME_TYPE, AverageType.Simple);
                param.SetValue(PARAM.MAXIMUM, (uint) 13);
                param.SetValue(PARAM.MAXIMUMTYOE, AverageType.Exponential);
                stud.Add(GetStudy(StudyType.MovingAverageDouble, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (uint) 20);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                // The multiplier here is a float, while GetStudyWithParam stores it as an int.
                param.SetValue(PARAM.MULTIPLIER, (float) 2);
                stud.Add(GetStudy(StudyType.BollingerBand, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_RATE_BY, (uint) 9);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                param.SetValue(PARAM.PERIOD_ONE, (uint) 6);
                param.SetValue(PARAM.PERIOD_TWO, (uint) 12);
                param.SetValue(PARAM.PERIOD_THREE, (uint) 18);
                param.SetValue(PARAM.PERIOD_FOUR, (uint) 24);
                stud.Add(GetStudy(StudyType.KnowSureThings, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (uint) 9);
                // Like GetStudyWithParam, the two MACD entries differ only in TYPE_RATE_BY: SIMPLE
                // for the plain variant and EXPONENTIAL for the H variant below.
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                param.SetValue(PARAM.PERIOD_FAST, (uint) 9);
                param.SetValue(PARAM.TYPE_FAST, AverageType.Simple);
                param.SetValue(PARAM.PERIOD_SLOW, (uint) 24);
                param.SetValue(PARAM.TYPE_SLOW, AverageType.Simple);
                stud.Add(GetStudy(StudyType.MovingAverageConvergenceDivergence, param));
                // A new set is built for the H variant instead of changing TYPE_RATE_BY on the
                // previous one, so the plain MACD keeps its SIMPLE value in the set it was given.
                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (uint) 9);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                param.SetValue(PARAM.PERIOD_FAST, (uint) 9);
                param.SetValue(PARAM.TYPE_FAST, AverageType.Simple);
                param.SetValue(PARAM.PERIOD_SLOW, (uint) 24);
                param.SetValue(PARAM.TYPE_SLOW, AverageType.Simple);
                stud.Add(GetStudy(StudyType.MovingAverageConvergenceDivergenceH, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_RATE_BY, (uint) 9);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                param.SetValue(PARAM.PERIOD_MA, (uint) 10);
                stud.Add(GetStudy(StudyType.RateOfChange, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (uint) 14);
                param.SetValue(PARAM.PERIOD_RATE_BY, (uint) 9);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Exponential);
                param.SetValue(PARAM.FIT_TOP, (float) 70);
                param.SetValue(PARAM.BOT_LEVEL, (float) 30);
                stud.Add(GetStudy(StudyType.RelativeStrengthIndex, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                // Stochastic, ADX and HistoricalVol use int periods, while the Price entry below
                // returns to uint. One list therefore mixes both value types under the same key
                // PERIOD_MA.
                param.SetValue(PARAM.PERIOD_MA, (int) 3);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                param.SetValue(PARAM.PERIOD_STOCH_D, (int) 5);
                param.SetValue(PARAM.PERIOD_STOCH_KS, (int) 3);
                param.SetValue(PARAM.FIT_TOP, (float) 80);
                param.SetValue(PARAM.BOT_LEVEL, (float) 20);
                stud.Add(GetStudy(StudyType.Stochastic, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (int) 14);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                param.SetValue(PARAM.FIT_TOP, (float) 40);
                param.SetValue(PARAM.BOT_LEVEL, (float) 20);
                stud.Add(GetStudy(StudyType.ADX, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_FAST, (int) 20);
                param.SetValue(PARAM.PERIOD_SLOW, (int) 200);
                stud.Add(GetStudy(StudyType.HistoricalVol, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                // Price uses uint 10 while Volume, just below, uses int 10 for the same key and
                // value.
                param.SetValue(PARAM.PERIOD_MA, (uint) 10);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                stud.Add(GetStudy(StudyType.Price, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (int) 10);
                param.SetValue(PARAM.TYPE_MA, AverageType.Simple);
                stud.Add(GetStudy(StudyType.Volume, param));

                // From TRIX through UltimateOscillator, each set matches its GetStudyWithParam
                // counterpart in keys, values and int types.
                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                param.SetValue(PARAM.PERIOD_MA, (int) 15);
                param.SetValue(PARAM.PERIOD_RATE_BY, (int) 9);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                stud.Add(GetStudy(StudyType.TripleExponentialMovingAvrgOscillator, param));

                param = new Parameters();
                param.SetValue(PARAM.PERIOD_SIGNLE, (int) 10);
                param.SetValue(PARAM.PERIOD_HL, (int) 8);
                param.SetValue(PARAM.TYPE_RATE_BY, AverageType.Simple);
                stud.Add(GetStudy(StudyType.SimpleMovingAvrgHighLow, param));
                param = new Parameters();
                param.SetValue(PARAM.PERIOD_MA, (int) 13);
                stud.Add(GetStudy(StudyType.ElderRayBullPower, param));
                param = new Parameters();
                param.SetValue(PARAM.PERIOD_MA, (int) 13);
                stud.Add(GetStudy(StudyType.ElderRayBearPower, param));
                param = new Parameters();
                param.SetValue(PARAM.PERIOD_MA, (int) 13);
                stud.Add(GetStudy(StudyType.VortexIndicator, param));

                param = new Parameters();
                param.SetValue(PARAM.PERIOD_MA, (int) 14);
                stud.Add(GetStudy(StudyType.WilliamR, param));

                param = new Parameters();
                param.SetValue(PARAM.AVERAGE_VOLUME, (int) 7);
                param.SetValue(PARAM.PERIOD_SIGNAL_SECOND, (int) 14);
                param.SetValue(PARAM.MAXIMUM, (int) 28);
                stud.Add(GetStudy(StudyType.UltimateOscillator, param));

                param = new Parameters();
                param.SetValue(PARAM.PRICE_CLOSE, PRICE.PRICE_CLOSE);
                // This StochRSI entry uses period 7 and integer level values 14/28/28, unlike the
                // decimal 0.8/0.5/0.2 levels in GetStudyWithParam.
                param.SetValue(PARAM.PERIOD_MA, (int) 7);
                param.SetValue(PARAM.FIT_TOP, (int) 14);
                param.SetValue(PARAM.MID_TOP, (int) 28);
                param.SetValue(PARAM.BOT_LEVEL, (int) 28);
                param.SetValue(PARAM.VAB, true);
                stud.Add(GetStudy(StudyType.StochRSI, param));

                param = new Parameters();
                param.SetValue(PARAM.PERIOD_MA, (int) 20);
                // Donchian gets the same single lookback of 20 as in GetStudyWithParam.
                stud.Add(GetStudy(StudyType.DonchainChannels, param));

                // Coppock and Fosc are added with empty parameter sets and rely on their own
                // defaults.
                param = new Parameters();
                stud.Add(GetStudy(StudyType.Coppock, param));

                param = new Parameters();
                stud.Add(GetStudy(StudyType.Fosc, param));

                // Ordering uses the enum name's string form under the current culture, so the
                // result does not follow the order of the Add calls. If any entry is null, the
                // lambda throws on t.StuType. The catch then returns null for the whole list
                // rather than a partial one.
                return stud.OrderBy(t => t.StuType.ToString()).ToList();
            }
            catch (Exception ex)
            {
                // On any failure the caller receives null, not an empty list.
                GeneralEvents.Reference.OnErrorOccured(null,
                    new TTEventArgs("Error In StudyLookup.GetAllStudy" + ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Private method for Study
        /// </summary>
        /// <param name="type">StudyType</param>
        /// <param name="param">Parameters</param>
        /// <returns>IStudy</returns>
        private static IStudy GetStudy(StudyType type, Parameters param)
        {
            // Any exception from the factory, SetParam or CalculateDaily is reported through the
            // shared error event and turns into a null result. Callers cannot tell this apart from
            // an unsupported type.
            try
            {
                // The object comes from StudyFactory.GetStudyObject, not from the public GetStudy
                // switch above. Adding a case there does not make a type available to
                // GetStudyWithParam or GetAllStudy.
                var stud = StudyFactory.GetStudyObject(type);
                // The factory may return null for a type it does not build. In that case nothing
                // is configured or calculated and null is passed back.
                if (stud != null)
                {
                    // Parameters are applied before CalculateDaily so that the calculation runs
                    // with these settings rather than the study's own initial ones.
                    stud.SetParam(param);
                    // CalculateDaily runs before this method returns, so every non-null study from
                    // GetStudyWithParam and GetAllStudy has already been calculated once when the
                    // caller receives it.
                    stud.CalculateDaily();
                }
                return stud;
            }
            catch (Exception ex)
            {
                // The error text is concatenated directly onto the exception message, with no
                // separator between them.
                GeneralEvents.Reference.OnErrorOccured(null,
                    new TTEventArgs("Error In StudyLookup.GetStudy" + ex.Message));
                // If SetParam succeeds and CalculateDaily then throws, the configured object is
                // dropped and null is returned in its place.
                return null;
            }
        }
    }
}
