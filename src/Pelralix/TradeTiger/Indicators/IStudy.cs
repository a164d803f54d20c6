using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// A Study class must implement this interface
    /// despite of using it direclty
    /// use the wrapper class provided called Study to use the following methods/variable
    /// </summary>
    public interface IStudy
    {

        /// <summary>
        /// Unique Key to identify the indicator, proposed to stored in xml and C Sharp format
        /// </summary>
        string StudyKey { get; }
        /// <summary>
        /// eg: Stochastic (True % D Period-1, Fast K, K Period Slow-1, K Period Fast: 7)
        /// also key to show the indicator or chart in a chart control
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// All Parameters required for a study 
        /// eg: Fast K, K Period Slow , K Period Fast, True % D Period-1 for Stocahstic
        /// </summary>
        Parameters Parameter { get; set; }
     
        /// <summary>
        /// After a use Study.AddData, he can fetches the data in the same format it was inserted using
        /// Study.Data and foreach method
        /// </summary>        
        List<GraphDataItem> Data { get; }
        /// <summary>
        ///  Minumum Y Value to set the minimum Scales for Y Reading of the indicator. otherwise it will Automatically
        /// decide the scales
        /// </summary>
        float MinValue { get; }
        /// <summary>
        ///  Maximum Y Value to set the Minumum Scales for Y Reading of the indicator. otherwise it will Automatically
        /// decide the scales
        /// </summary>
        float MaxValue { get; }

        /// <summary>
        /// Base[This] Study Results can itself Custom input to it. eg: DMA on Stochastic then RSI on DMA
        /// DMA will take input of Stochastics values and Process it.
        /// Similarly RSI will take input of Dma(7) and Process it
        /// </summary>
        string Input { get; set; }

        /// <summary>
        /// A Process key is a unique key linking all dependent study/Bases
        /// used to uniquely identify a study and self exclude it from 
        /// dependents in findProcessKey(), it is not important in this version of libs,
        /// next version of libs foesee to carry important functions 
        /// eg Dma depends on Stochastic, RSI depends on Dma, CCI Depends on RSI. 
        /// process key will be "Dma:Stochastic,RSI:Dma,CCI:RSI"
        /// result by method IStudy[Dma key].findProcessKey();
        /// </summary>
        string ProcessKey { get; set; }

        /// <summary>
        /// Method GetValueAt(key,index) returns the Result for a Date-Time index 
        /// eg Kraft.datetime.ToString=>(parameter for GetValueAt) 
        /// Datetime (GetValueAt) => Stochastic Parameter treeDPeriod1.
        /// This methods 1st Key (parent key) will be 
        /// List[x]-value[0] where x is study value like D or FDK. and 
        /// 2nd key will be all available  parameters 6,1 and 6,2 like 
        /// </summary>
        Dictionary<string, List<ResultData>> ResultData { get; }

        /// <summary>
        /// Last Result Data is Preferable for Live Study as it will process base on Live data
        /// All Study Data must be processed and stored in this variable. as this may be use for current
        /// as well as later along with revalidation
        /// </summary>
        Dictionary<string, List<ResultData>> LastResultData { get; }

        /// <summary>
        /// After using setStudy Parameter or creating a study,
        /// each study has a set study type which is required for uniquely identify study and do relavent processing(Incremental Update/Revalidation)
        /// </summary>
        Constants.StudyType Study { get; set; }

        /// <summary>
        /// Display Type is the linkage between Costants.Displaytype and calculate() wherein this variable will be
        /// checked by calculate() and if it is a factor value less than 1. it will be multipled with 100 so that
        /// the result will be from 0-100 
        /// </summary>
        Constants.DisplayType DisplayType { get; }

        /// <summary>
        /// This variable specify if the study has result data or not. sometimes we need for some studies
        /// that has only plotting no resultdata but configurable on the runtime. good example is MASSI
        /// and ATR in which user can change many inputs but no result can be obtained and only
        /// graph can be plotted.,
        /// whereas M2A is practically example of study which plots nothing but only stores result-data.
        /// </summary>
        bool HasResultData { get; }
        /// <summary>
        /// Add Data Item one by one as the appropriate candle forms in real time,
        /// as soon as you enter the appropriate candle result for all intialized studies is seen.
        /// Java [is] Wrapper class for primitive data types(int,float) while C# don't need wrapper class for primitives.
        /// </summary>
        /// <param name="data"></param>
        void AddData(GraphDataItem data);

        /// <summary>
        /// Takes a single item, like AddData(GraphDataItem), but is declared separately, so a study
        /// may treat an update to existing data differently from an append.
        /// </summary>
        void UpdateData(GraphDataItem data);
        /// <summary>
        /// optional if you pass null this function will execute clearData() with process calculation
        /// else it will append at the end of previoud input after removing dates (if any) similar to it
        /// </summary>
        /// <param name="data"></param>
        void AddData(List<GraphDataItem> data = null);
        /// <summary>
        /// by passsing dateTime you can obtain the value at given dateTime defined h 6 which gives 2 result and s1 s2 p1 p2 s3 m6.
        /// Since calculate() method stores value for each and every defined parameter in result_data. Parameters one can use.
        /// D("10 10-Jul-2009 06:00:00") # returns  - 24.673677
        /// </summary>
        /// <param name="dateTime">dd-mmm-yyyy hh:mm:ss after dividing on the length in case of 2 resultset if(resultset.length>2) resultset.length/2; else 0</param>
        /// <returns></returns>

        float GetValueAt(string dateTime);
        /// <summary>
        /// This methods checks various values including input_graph data, study data
        /// parameter and study type etc to refine it and validate it and hence this study is Valid.
        /// Invalid studies for example - wrong Study Type -> can't have(input data in Parameters like if study type is Zone then definign 
        /// Input graph paramter makes the paramter invalid further the Study is also invalid),
        /// If validate parameter is Validate and can be calculate() can be called.
        /// </summary>

        bool ValidateParamter();
        /// <summary>
        //  process all previous and new Data for all defined result data in parameter. whereever found invalid value replace it with NaN
        /// </summary>
        void Calculate();

        /// <summary>
        /// In Setstudy() all Border components and Study Result component are intialized to its minimal level i.e not all studies
        /// have all possible Studtyresult enum value defined, so calculate must be called with appropriate information, that is why the
        /// parameterized calculate method is defined.
        /// </summary>
        /// <param name="lastData"></param>
        void Calculate(bool lastData);
        
        /// <param name="key">s1, s2, s3 etc One of the parameter as defined by the study with default study type</param>
        /// <returns>value Double.(float) of the last value however last value depends on Incremental update is true/false. 
        /// If incremental update is true then calculate must be called before use because otherwise it will return previous value</returns>
        float LastValue(string key);
        /// <summary>
        /// provides custom Plot method for each study however, default behavious is defined
        /// </summary>
        void Plot();

        /// <summary>
        /// Exposed alongside StudyKey and DisplayName, and nothing here ties the three together, so
        /// do not use one in place of another.
        /// </summary>
        string StudyName { get; }

        /// <summary>
        /// Read-only string, so callers can only inspect errors here and cannot clear or reset them
        /// through the interface.
        /// </summary>
        string ErrorLog { get; }

        /// <summary>
        /// Declared apart from the ResultData and LastResultData getters, which are read-only, so
        /// this is the only member here that clears results.
        /// </summary>
        void ClearResultData();

        /// <summary>
        /// The key is expected to be one of the result keys used by LastValue, such as s1 or s2,
        /// and value is the count of entries back from the last one. The return is a float, so
        /// under the Calculate contract a position without a valid result may read as NaN.
        /// </summary>
        float NthPrevious(string key, int value);

        /// <summary>
        /// Checks a key against the chained ProcessKey format described above, for example
        /// "Dma:Stochastic,RSI:Dma", so that a study can exclude itself from its dependents.
        /// </summary>
        bool IsProcessKey(string key);

        /// <summary>
        /// Both out values are always assigned, even when the range holds no data, because C#
        /// requires it. Plotting can use this range-limited pair instead of MinValue and MaxValue
        /// when scaling the visible window.
        /// </summary>
        void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal);

        /// <summary>
        /// The result keys match those of ResultData, but each list is replaced by a map keyed by
        /// int, so results can be looked up by position without scanning. It also has a setter,
        /// unlike ResultData, so a caller can replace the whole map, and it then no longer matches
        /// ResultData unless both are kept in step.
        /// </summary>
        Dictionary<string, Dictionary<int, ResultData>> dicResultData { get; set; }

    }
}
