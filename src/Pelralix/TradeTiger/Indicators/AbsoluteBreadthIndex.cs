namespace Pelralix.TradeTiger.Indicators
{
  // Using section
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Text;
  using System.Threading;

  using Pelralix.TradeTiger.Global;

  /// <summary>
  /// Indicator for AbsoluteBreadthIndex
  /// </summary>
  [Serializable]
  public class AbsoluteBreadthIndex : IStudy
  {
    // Constructor for AbsoluteBreadthIndex
    public AbsoluteBreadthIndex()
    {
      this.Study = Constants.StudyType.AbsoluteBreadthIndex;
      this.StudyKey = "ABI";
      this.DisplayName = "Absolute Breadth Index";
      this.Parameter = new Pelralix.TradeTiger.Global.Parameters();

      this.m_Data = new List<GraphDataItem>();

      // Both keys exist from the start, so lookups by StudyKey or Process_Value_1 never miss on a
      // new instance.
      Results = new Dictionary<string, List<ResultData>>
                                    {
                                      { this.StudyKey, new List<ResultData>() },
                                      { Constants.Process_Value_1, new List<ResultData>() }
                                    };
    }

    #region IStudy Member

    /// <summary>
    /// Get/Set with study key
    /// </summary>
    [Browsable(false)]
    public string StudyKey { get; private set; }

    /// <summary>
    /// Get / Set Parameter values
    /// </summary>
    [Browsable(false)]
    public Pelralix.TradeTiger.Global.Parameters Parameter { get; set; }

    /// <summary>
    /// Private declaration of GraphDataItem
    /// </summary>
    [NonSerialized]
    private List<GraphDataItem> m_Data = new List<GraphDataItem>();

    /// <summary>
    /// Get data
    /// </summary>
    [Browsable(false)]
    public List<GraphDataItem> Data
    {
      get
      {
        return this.m_Data;
      }
    }

    /// <summary>
    /// Add data to AddData list
    /// </summary>
    /// <param name="dataItem">Parameter with dataItem list</param>
    public void AddData(List<GraphDataItem> dataItem)
    {
      lock (this.Data)
      {
        // The bar list is replaced outright and the old results dropped. Nothing is recalculated
        // until Calculate is called.
        this.m_Data.Clear();
        this.m_Data.AddRange(dataItem);
        this.ClearResultData();
      }
    }

    /// <summary>
    /// Get / Set with Input string
    /// </summary>
    [Browsable(false)]
    public string Input { get; set; }

    [Browsable(false)]
    private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
    public Dictionary<string, Dictionary<int, ResultData>> dicResultData
    {
        get { return _dicResultData; }
        set { _dicResultData = value; }
    }
    /// <summary>
    /// Backing collection for Results
    /// </summary>
    [NonSerialized]
    private Dictionary<string, List<ResultData>> Results;

    /// <summary>
    /// Private variable for index count variable index declared and initialized with 1
    /// </summary>
    private int index = 1;

    /// <summary>
    /// Backing collection for LastResults
    /// </summary>
    [NonSerialized]
    private Dictionary<string, List<ResultData>> LastResults;

    /// <summary>
    /// Get collection of Results 
    /// </summary>
    [Browsable(false)]
    public Dictionary<string, List<ResultData>> ResultData
    {
      get
      {
        var result = new Dictionary<string, List<ResultData>>();
        // A copy is returned, so callers cannot add to or remove from the study's own lists
        // through this property.
        if (Results != null)
          result = StudyHelper.CloneResults(Results);

        return result;
      }
    }

    /// <summary>
    /// Get collection of LastResults
    /// </summary>
    [Browsable(false)]
    public Dictionary<string, List<ResultData>> LastResultData
    {
      get
      {
        var result = new Dictionary<string, List<ResultData>>();
        if (LastResults != null)
          result = StudyHelper.CloneResults(LastResults);

        return result;
      }
    }

    /// <summary>
    /// Get / Set with Study Name
    /// </summary>
    [Browsable(false)]
    public string StudyName
    {
      get
      {
        var builder = new StringBuilder();

                  return (builder
                          .Append("ABI")
                          .Append("(")
                          .Append(Constants.BracketClose)).ToString();
      }
    }

    /// <summary>
    /// Get with DisplayName
    /// </summary>
    [Browsable(false)]
    public string DisplayName { get; private set; }

    /// <summary>
    /// Get with HasResultData variable
    /// </summary>
    [Browsable(false)]
    public bool HasResultData { get; private set; }

    /// <summary>
    /// Get / Set with ProcessKey
    /// </summary>
    [Browsable(false)]
    public string ProcessKey { get; set; }

    /// <summary>
    /// Get set with DisplayType
    /// </summary>
    [Browsable(false)]
    public Global.Constants.DisplayType DisplayType
    {
      get { return Constants.DisplayType.OffChart; }
    }

    /// <summary>
    /// Get set with Study
    /// </summary>
    [Browsable(false)]
    public Constants.StudyType Study { get; set; }

    /// <summary>
    /// Get /Set with ErrorLog
    /// </summary>
    [Browsable(false)]
    public string ErrorLog { get; set; }

    /// <summary>
    /// Method to find a LastValue with help of key
    /// </summary>
    /// <param name="key">string value passed to find last value</param>
    /// <returns>return last value</returns>
    public float LastValue(string key)
    {
      try
      {
        // A key not in the dictionary throws, and the catch turns that into 0 after logging it.
        if (this.ResultData[key].Count > 0)
        {
          return this.ResultData[key][this.ResultData[key].Count - 1].Result;
        }
        else
        {
          return 0.0f;
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.Trigger(
                    this,
                    "Error while getting Last value in AbsoluteBreadthIndex study. Due to ex message " + ex.ToString());
        return 0.0f;
      }
    }

    /// <summary>
    /// Get / Set property with minimum value
    /// </summary>
    [Browsable(false)]
    public float MinValue
    {
      get
      {
        // Min and Max throw on an empty list, so these should only be read once points exist.
        return this.ResultData[StudyKey].Min(rd => rd.Result);
      }
    }

    /// <summary>
    /// Get / Set property with maximum value
    /// </summary>
    [Browsable(false)]
    public float MaxValue
    {
      get
      {
        return this.ResultData[StudyKey].Max(rd => rd.Result);
      }
    }

    /// <summary>
    /// Method to calculate value on basis of date and time
    /// </summary>
    /// <param name="dateTime">await dateTime to get proper value</param>
    /// <returns>return float value based on dateTime</returns>
    public float GetValueAt(string dateTime)
    {
      var result = 0.0f;

      return result;
    }

    /// <summary>
    /// Check a string with ProcessKey 
    /// </summary>
    /// <param name="key">key variable passed to check with Process Key</param>
    /// <returns>return true or false based on the ProcessKey</returns>
    public bool IsProcessKey(string key)
    {
      return this.ProcessKey == key;
    }

    /// <summary>
    /// Method to get Nth previous value
    /// </summary>
    /// <param name="key">string value passed to check with Process Key</param>
    /// <param name="value">Variable value to find result in particulter index of value</param>
    /// <returns>return the result</returns>
    public float NthPrevious(string key, int value)
    {
      // A value of 0 gives the last point and 1 the one before it. If the list has no more than
      // value points, the result is 0.
      if (this.ResultData[key].Count > value)
      {
        return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
      }

      return 0.0f;
    }

    /// <summary>
    /// Method to validate the parameter and return result
    /// </summary>
    /// <returns>return all functionality based on validation to parameter</returns>
    public bool ValidateParamter()
    {
      return true;
    }

    /// <summary>
    /// Method to calculate the result for the study
    /// </summary>
    public void Calculate()
    {
      lock (m_Data)
      {
        // Results are cleared and the index reset to 1 before the walk, so a rebuild never stacks
        // points onto an earlier pass.
        ClearResultData();
        this.m_Data.ForEach(data => this.CalculateSingleData(data));
        HasResultData = true;
      }

      // LastResults is set to a fresh copy, so readers of LastResultData see the points as they
      // stood after this pass.
      lock (Results)
      {
        LastResults = ResultData;
      }
    }

    /// <summary>
    /// Method to calculate the result for last data
    /// </summary>
    /// <param name="lastData">Parameter for last data</param>
    public void Calculate(bool lastData)
    {
      try
      {
        if (lastData)
        {
          // Last() throws on an empty list. The catch below logs the error and rethrows it to the
          // caller.
          lock (this.Data)
          {
            // Only the newest bar is computed and appended. If that bar already has a point, it
            // gets a second one with the next index.
            var lastItem = this.Data.Last();
            this.CalculateSingleData(lastItem);
          }
        }
        else
        {
          this.Calculate();
        }

        lock (Results)
        {
          LastResults = ResultData;
        }
      }
      catch (Exception ex)
      {
        // The error is logged and then rethrown, unlike the other methods here, which swallow it.
        GeneralEvents.Reference.Trigger(this, "Error while getting Calculate in AbsoluteBreadthIndex study. Due to ex message " + ex.ToString());
        throw;
      }
    }

    /// <summary>
    /// Method to Adddata from data list
    /// </summary>
    /// <param name="data">parameter data passed to add the data</param>
    public void AddData(GraphDataItem data)
    {
      try
      {
        lock (this.m_Data)
        {
          // The bar is stored and its point computed under one lock, so Data and Results grow
          // together by one each.
          this.m_Data.Add(data);
          this.CalculateSingleData(data);
        }
      }
      catch (Exception ex)
      {
        // Failures are logged and swallowed, so the caller gets no sign that the bar may have been
        // stored without a point.
        GeneralEvents.Reference.Trigger(this, "Error while getting AddData in AbsoluteBreadthIndex study. Due to ex message " + ex.ToString());
      }
    }

    /// <summary>
    /// Plotting is not supported by this study
    /// </summary>
    public void Plot()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Method to Calculate SingleData passed by users
    /// </summary>
    /// <param name="data">parameter to Calculate single data</param>
    public void CalculateSingleData(GraphDataItem data)
    {
      try
      {
          // Only the StudyKey list is ever filled here, while the Process_Value_1 list made in the
          // constructor stays empty.
          lock (this.Results[(this.StudyKey)])
          {
              int date = data.Date;

              // Each point is labelled "date time" from the bar's integer date and its time, and
              // holds the absolute gap between High and Low. A bar with High 105.5 and Low 101.25
              // stores 4.25.
              this.Results[(this.StudyKey)].Add(
                 new ResultData(
                     this.index,
                     date.ToString() + " " + data.Time,
                     (float)Math.Abs(data.HPrice - data.LPrice),
                     false,
                     0.0f));
          }

        // The index is raised after the lock on the list is released, so two callers adding at the
        // same time can each read the same index before either increments it.
        Interlocked.Increment(ref this.index);
      }
      catch (Exception e)
      {
        GeneralEvents.Reference.Trigger(this, "Error while getting CalculateSingleData in AbsoluteBreadthIndex study. Due to ex message " + e.ToString());
      }
    }

    /// <summary>
    /// Method to clear the result data
    /// </summary>
    public void ClearResultData()
    {
      try
      {
        // ResultData hands back a clone, so clearing these lists only empties the lists the clone
        // shares with Results, if the clone copies the dictionary and not the lists themselves.
        if (this.ResultData != null)
        {
          foreach (var result in ResultData.Values)
          {
            result.Clear();
          }
        }

        // Point indexes restart at 1, matching the index field's starting value.
        index = 1;

        HasResultData = false;
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.Trigger(this, "Error while getting ClearResultData in AbsoluteBreadthIndex study. Due to ex message " + ex.ToString());
      }
    }

    /// <summary>
    /// Method to find min and max value
    /// </summary>
    /// <param name="startIndex">start index passed to find min and max value</param>
    /// <param name="endIndex">end index passed to find min and max value</param>
    /// <param name="minVal">set minVal after calculation</param>
    /// <param name="maxVal">set maxVal after calculation</param>
    [Browsable(false)]
    public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
    {
      // -9999 for both bounds tells the caller no range was found, either because nothing has been
      // calculated yet or because no point fell inside the indexes.
      minVal = -9999;
      maxVal = -9999;
      List<float> values = new List<float>();
      Dictionary<String, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();

      if (!HasResultData)
      {
        return;
      }

      lock (Results)
      {
        // Keys are walked on a copy taken under the lock, so a rebuild running meanwhile cannot
        // change the dictionary during the loop.
        temp = StudyHelper.CloneResults(Results);
      }
      foreach (KeyValuePair<String, List<ResultData>> kvResult in temp)
      {
        try
        {
          if (kvResult.Value.Count > 0)
          {
            lock (kvResult.Value)
            {
              // Indexes start at 1 and the upper bound takes endIndex + 1, so a range of 10 to 20
              // draws on up to 12 points, indexes 10 through 21.
              List<ResultData> valuesWithinRange = kvResult.Value.ToList().Where(
                rslt => rslt.Index >= startIndex && rslt.Index <= endIndex + 1).ToList();

              if (
                valuesWithinRange != null &&
                valuesWithinRange.Count() > 0)
              {
                // The minimum and maximum of each key's list are gathered first, and the overall
                // range is taken across all keys at the end.
                values.Add(valuesWithinRange.Min(result => result.Result));
                values.Add(valuesWithinRange.Max(result => result.Result));
              }
            }
          }
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.Trigger(this, "Error while getting GetMinMax value in AbsoluteBreadthIndex study. Due to ex message " + ex.ToString());
        }
      }

      if (values.Count() > 0)
      {
        minVal = values.Min();
        maxVal = values.Max();
      }
    }

    /// <summary>
    /// Updating data is not supported by this study
    /// </summary>
    /// <param name="data">parameter data passed to update </param>
    public void UpdateData(GraphDataItem data)
    {
      throw new NotSupportedException();
    }
    #endregion
  }
}
