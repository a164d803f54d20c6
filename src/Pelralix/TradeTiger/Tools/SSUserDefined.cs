using System.Collections.Generic;
 using System;
 using System.Windows.Controls;
 using System.Windows;
 using Pelralix.TradeTiger.Global;
 using Pelralix.TradeTiger.DataModel;
 using Pelralix.TradeTiger.Tools;
 using System.Windows.Threading;
namespace Pelralix.TradeTiger.Tools
{
    #region Top 20 Volume Stock
    /// <summary>
    /// Placeholder search type. Its parameter map starts empty and nothing in this class ever fills
    /// it.
    /// </summary>
    public class SSBest20 : ParamHunt, IDisposable
    {
        /// <summary>
        /// Starts empty and stays empty unless a caller assigns a new map through Params.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSBest20() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {            
            // Always returns null, so these words produce no handler. Neither SsInput nor the
            // parameter map is touched.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map by reference. A null assigned here is handed back as is by the
            // getter.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization. The class holds nothing to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Bottom 20 Volume Stock
    /// <summary>
    /// Placeholder search type that yields no parameters. The map below is only reachable through
    /// Params.
    /// </summary>
    public class SSWorst20 : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSWorst20() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null: no words are matched and SsInput is left as passed.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Assignment swaps the whole map. Later reads see the caller's instance, not a copy.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Nothing to release; only finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Highest Gainer
    /// <summary>
    /// Placeholder search type. SearchParams never inspects the words or the selected scrips.
    /// </summary>
    public class SSHighestGainer : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSHighestGainer() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always returns null rather than this, so no parameters reach the caller from here.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Whatever map is set here, including null, is what Params returns.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Dispose does no cleanup beyond suppressing finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Highest Losser
    /// <summary>
    /// Placeholder search type with an always-empty parameter map unless replaced via Params.
    /// </summary>
    public class SSHighestLosser : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSHighestLosser() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; SearchWords and SsInput are ignored.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the caller's map directly; no copy is made.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization; safe to call more than once.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region 52 Week High    
    
    /// <summary>
    /// Placeholder search type. No keyword table is built, so no word can match.
    /// </summary>
    public class SS52WeekHigh : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SS52WeekHigh() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always returns null; the ref SsInput is never reassigned.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map outright, including with null.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region 52 Week Low

    /// <summary>
    /// Placeholder search type that produces no parameters.
    /// </summary>
    public class SS52WeekLow : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SS52WeekLow() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null, whatever words or scrips are passed.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // The getter returns exactly what was last set here.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Nothing is released; finalization is only suppressed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region 52 Week High Low

    /// <summary>
    /// This class implements the Smart Search's type of 
    /// 52 Week High Low.
    /// </summary>   
    public class SS52WeekHighLow : ParamHunt, IDisposable
    {
        /// <summary>
        /// Stays empty; this placeholder never adds entries.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SS52WeekHighLow() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; input words are not examined.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map by reference.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion    

    #region OI Gainer

    /// <summary>
    /// This class implements the Smart Search's type of
    /// highest OI gainer.
    /// </summary>   
    public class SSOIGainer : ParamHunt, IDisposable
    {
        /// <summary>
        /// Empty map; this placeholder never adds to it.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSOIGainer() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null, so no parameters come from this search type.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Setter stores the given map as is, null included.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion    

    #region OI Losser

    /// <summary>
    /// This class implements the Smart Search's type of
    /// highest OI Losser.
    /// </summary>   
    public class SSOILosser : ParamHunt, IDisposable
    {
        /// <summary>
        /// Empty until replaced through Params; never filled here.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSOILosser() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; SsInput is left unchanged.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // The map is replaced, not merged.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region High Of The Day
    /// <summary>
    ///class which implements the Smart Search's type of
    /// Intraday High.
    /// </summary>   
    public class SSHighOfTheDay : ParamHunt, IDisposable
    {
        /// <summary>
        /// Placeholder state: the map is never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSHighOfTheDay() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null regardless of input.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the caller's instance directly.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Low Of The Day
    /// <summary>
    ///class which implements the Smart Search's type of
    /// Intraday Low.
    /// </summary>   
    public class SSLowOfTheDay : ParamHunt, IDisposable
    {
        /// <summary>
        /// Placeholder state: never populated here.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSLowOfTheDay() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; words and scrips are ignored.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map by reference, null allowed.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region All Time High

    /// <summary>
    /// This class implements the Smart Search's type of
    /// All Time High.
    /// </summary>   
    public class SSAllTimeHigh : ParamHunt, IDisposable
    {
        /// <summary>
        /// Empty map; nothing in this class adds entries.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSAllTimeHigh() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; no keyword lookup happens.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Whatever is assigned is returned unchanged by the getter.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region All Time Low

    /// <summary>
    /// This class implements the Smart Search's type 
    /// All Time Low.
    /// </summary>   
    public class SSAllTimeLow : ParamHunt, IDisposable 
    {
        /// <summary>
        /// Empty map that no method here fills.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSAllTimeLow() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null, so callers get no handler back.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map outright.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion  

    #region Tick Query
    /// <summary>
    /// Placeholder search type; SearchParams ignores all input.
    /// </summary>
    public class SSTickQuery : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSTickQuery() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the given map by reference.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion    

    #region Trending
    /// <summary>
    /// This class implements the Smart Search's type of
    /// Trending.
    /// </summary>   
    public class SSTrending : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSTrending() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; SsInput is untouched.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map, null included.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region IV
    /// <summary>
    /// This class implements the Smart Search's type of
    /// IV.
    /// </summary>
    public class SSIV : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSIV() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null regardless of the words typed.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the caller's map as is.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Dynamic One Click Filter
    /// <summary>
    /// This class implements the Smart Search's type of
    /// Dynamic One Click Filter.
    /// </summary>
    public class SSDynamicOneClickFilter : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSDynamicOneClickFilter() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; no parameters are produced.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map by reference.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region One Click Option Calculator
    /// <summary>
    /// This class implements the Smart Search's type of
    /// One Click Option Calculator.
    /// </summary>
    public class SSOptionCalculator : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSOptionCalculator() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; words and scrips are not read.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the given map directly.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region One Click Span Calculator
    /// <summary>
    /// This class implements the Smart Search's type of
    /// One Click Span Calculator.
    /// </summary>
    public class SSSpanCalculator : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSSpanCalculator() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map, null allowed.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Heat Map
    /// <summary>
    /// This class implements the Smart Search's type of
    /// One Click Heat Map.
    /// </summary>
    public class SSHeatMap : ParamHunt, IDisposable
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSHeatMap() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; the ref SsInput is not reassigned.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Stores the caller's instance, not a copy.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region Scanner

    /// <summary>
    /// This class implements the Smart Search's type of
    /// Scanner.
    /// </summary>   
    public class SSScanner : ParamHunt, IDisposable 
    {
        /// <summary>
        /// Never populated by this class.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSScanner() { }

        #endregion       

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null, so no parameters come from this type.
            return null;
        }
        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            // Replaces the map by reference.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
    #endregion        
}
