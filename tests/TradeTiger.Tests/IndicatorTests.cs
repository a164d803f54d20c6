using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Xunit;

namespace TradeTiger.Tests
{
    public class IndicatorTests
    {
        private static GraphDataItem Bar(int date, float close, long quantity = 100)
        {
            return new GraphDataItem(date, close, close + 1, close - 1, close, quantity, 0m);
        }

        private static MovingAverage SimpleAverage(uint period)
        {
            var average = new MovingAverage();
            average.Parameter.Add("Input", new Param(typeof(string), "CLOSE"));
            average.Parameter.Add("AvgPeriod", new Param(typeof(uint), period));
            average.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), Constants.AverageType.Simple));
            Assert.True(average.ValidateParamter());
            return average;
        }

        private static RelativeStrengthIndex Rsi(uint period)
        {
            var rsi = new RelativeStrengthIndex();
            rsi.Parameter.Add("InputParam", new Param(typeof(string), "CLOSE"));
            rsi.Parameter.Add("RSIPeriod", new Param(typeof(uint), period));
            rsi.Parameter.Add("AvgPeriod", new Param(typeof(uint), 2u));
            rsi.Parameter.Add("StudyType", new Param(typeof(Constants.AverageType), Constants.AverageType.Simple));
            rsi.Parameter.Add("OverBought", new Param(typeof(float), 70f));
            rsi.Parameter.Add("OverSold", new Param(typeof(float), 30f));
            Assert.True(rsi.ValidateParamter());
            return rsi;
        }

        private static CMO Cmo(uint period)
        {
            var cmo = new CMO();
            cmo.Parameter.Add(Constants.ParameterPeriod, new Param(typeof(uint), period));
            cmo.Parameter.Add(Constants.ParameterValue, new Param(typeof(string), "CLOSE"));
            Assert.True(cmo.ValidateParamter());
            return cmo;
        }

        [Fact]
        public void ASimpleMovingAverageAveragesEachWindowOfCloses()
        {
            var average = SimpleAverage(3);
            float[] closes = { 10, 11, 12, 13, 15 };
            for (int i = 0; i < closes.Length; i++)
                average.AddData(Bar(20240102 + i, closes[i]));

            List<ResultData> results = average.ResultData[average.StudyKey];

            Assert.Equal(new[] { 3, 4, 5 }, results.Select(r => r.Index));
            Assert.Equal(11f, results[0].Result, 4);
            Assert.Equal(12f, results[1].Result, 4);
            Assert.Equal(40f / 3, results[2].Result, 4);
            Assert.Equal(40f / 3, average.LastValue(average.StudyKey), 4);
        }

        [Fact]
        public void RsiWaitsForAFullWindowOfChangesThenSmoothsTheWilderWay()
        {
            var rsi = Rsi(3);
            float[] closes = { 10, 11, 10, 12, 11 };
            for (int i = 0; i < 3; i++)
                rsi.AddData(Bar(20240102 + i, closes[i]));
            Assert.Empty(rsi.ResultData[rsi.StudyKey]);

            rsi.AddData(Bar(20240105, closes[3]));
            rsi.AddData(Bar(20240106, closes[4]));
            List<ResultData> results = rsi.ResultData[rsi.StudyKey];

            // Changes +1, -1, +2: up 1, down 1/3, RS 3, RSI 75. Then -1: up 2/3, down 5/9, RS 1.2.
            Assert.Equal(2, results.Count);
            Assert.Equal(75f, results[0].Result, 3);
            Assert.Equal(100f - 100f / 2.2f, results[1].Result, 3);
        }

        [Fact]
        public void AnAverageOverTooFewBarsOrNoneGivesNoValue()
        {
            var average = SimpleAverage(5);
            average.Calculate();
            Assert.Empty(average.ResultData[average.StudyKey]);
            Assert.False(average.HasResultData);

            average.AddData(new List<GraphDataItem> { Bar(20240102, 10), Bar(20240103, 11) });
            average.Calculate();
            Assert.Empty(average.ResultData[average.StudyKey]);
            Assert.Equal(0f, average.LastValue(average.StudyKey));
        }

        [Fact]
        public void TheUlcerIndexIsTheRootOfTheMeanSquaredDrawdown()
        {
            var ulcer = new UlcerIndex();
            ulcer.Parameter.SetValue("Period", 3);
            ulcer.Parameter.SetValue("Input", "CLOSE");
            Assert.True(ulcer.ValidateParamter());
            float[] closes = { 10, 10, 9, 8 };
            for (int i = 0; i < closes.Length; i++)
                ulcer.AddData(Bar(20240102 + i, closes[i]));

            // The first close sets the high of 10; the next three draw down 0%, 10% and 20%.
            List<ResultData> results = ulcer.ResultData[ulcer.StudyKey];
            Assert.Single(results);
            Assert.Equal((float)System.Math.Sqrt((0 + 100 + 400) / 3.0), results[0].Result, 3);
        }

        [Fact]
        public void TheTraditionalVwapWeighsEachNewBarByItsVolume()
        {
            var vwap = new VWAPTraditional();
            Assert.True(vwap.ValidateParamter());
            vwap.AddData(Bar(20240102, 100, 100));
            vwap.AddData(Bar(20240102, 110, 300));

            List<ResultData> results = vwap.ResultData[vwap.StudyKey];
            Assert.Equal(2, results.Count);
            Assert.Equal(100f, results[0].Result, 3);
            Assert.Equal((100f * 100 + 110f * 300) / 400, results[1].Result, 3);
        }

        [Fact]
        public void CmoIsAHundredOverOnlyRisesAndMinusAHundredOverOnlyFalls()
        {
            var cmo = Cmo(3);
            float[] closes = { 10, 11, 12, 13, 12, 11, 10 };
            for (int i = 0; i < closes.Length; i++)
                cmo.AddData(Bar(20240102 + i, closes[i]));

            // Changes +1 +1 +1, then +1 +1 -1, +1 -1 -1 and -1 -1 -1.
            List<ResultData> results = cmo.ResultData[cmo.StudyKey];
            Assert.Equal(4, results.Count);
            Assert.Equal(100f, results[0].Result, 3);
            Assert.Equal(100f / 3, results[1].Result, 3);
            Assert.Equal(-100f / 3, results[2].Result, 3);
            Assert.Equal(-100f, results[3].Result, 3);
        }

        [Fact]
        public void ALiveTickOnTheOnlyBarRecomputesItsAccumulationDistribution()
        {
            var adv = new AccumulationDistributionVolume();
            adv.Parameter.Add("Input", new Param(typeof(string), "CLOSE"));
            Assert.True(adv.ValidateParamter());

            // Close 13 in a 10-14 range: ((13 - 10) - (14 - 13)) / 4 * 1000 = 500.
            adv.AddData(new GraphDataItem(20240102, 10, 14, 10, 13, 1000, 0m));
            Assert.Equal(500f, adv.ResultData[adv.StudyKey].Single().Result, 3);

            // The tick closes the bar at its high: (4 - 0) / 4 * 1000 = 1000.
            adv.UpdateData(new GraphDataItem(20240102, 10, 14, 10, 14, 1000, 0m));
            Assert.Equal(1000f, adv.ResultData[adv.StudyKey].Single().Result, 3);
        }
    }
}
