/*
 * Holds one instrument's chart points under a GraphKey, plus attached studies that are kept fed
 * with new points. Each constructor starts with empty point, study and corporate-action lists.
 * FillData swaps in a copy of a whole point list without passing it to studies. AddData appends
 * one point and forwards it to every study, and AddStudy seeds a new study with the points
 * gathered so far and calculates it.
 */
using A;
using StringTable = global::TradeTiger.StringTable;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Data
{
	public class Graph
	{
		private List<GraphDataItem> _mergedHistoricalData;

		public List<CorporateAction> CA;

		private GraphKey graphKey;

		private Dictionary<string, IStudy> _studies = new Dictionary<string, IStudy>();

		public GraphKey GraphKey
		{
			get
			{
				return this.graphKey;
			}
			set
			{
				this.graphKey = value;
			}
		}

		public Graph(GraphKey graphKey)
		{
			this.GraphKey = graphKey;
			this._mergedHistoricalData = new List<GraphDataItem>();
			this._studies = new Dictionary<string, IStudy>();
			this.CA = new List<CorporateAction>();
		}

		public Graph(string scripCode)
		{
			this.GraphKey = new GraphKey();
			// The first two characters become Exchange and the rest ScripCode, so "AB123" gives
			// "AB" and "123"; input shorter than two characters throws.
			this.GraphKey.Exchange = scripCode.Substring(0, 2);
			this.GraphKey.ScripCode = scripCode.Substring(2);
			this.GraphKey.DataType = Constants.GraphDataType.IntraDay;
			this.GraphKey.Interval = StringTable.Get(1332);
			this._mergedHistoricalData = new List<GraphDataItem>();
			this._studies = new Dictionary<string, IStudy>();
			this.CA = new List<CorporateAction>();
		}

		public Graph(string exchange, string scripCode)
		{
			this.GraphKey = new GraphKey();
			this.GraphKey.Exchange = exchange;
			this.GraphKey.ScripCode = scripCode;
			this.GraphKey.DataType = Constants.GraphDataType.IntraDay;
			this.GraphKey.Interval = StringTable.Get(1332);
			this._mergedHistoricalData = new List<GraphDataItem>();
			this._studies = new Dictionary<string, IStudy>();
			this.CA = new List<CorporateAction>();
		}

		public void FillData(List<GraphDataItem> paramData)
		{
			// Copying keeps later changes to the caller's list out of this graph.
			this._mergedHistoricalData = new List<GraphDataItem>(paramData);
		}

		public void AddData(GraphDataItem paramData)
		{
			if (paramData == null)
				return;
			lock (this._mergedHistoricalData)
			{
				// A point already held, by GraphDataItem's equality, is dropped and not resent to
				// studies.
				if (this._mergedHistoricalData.Contains(paramData))
					return;
				this._mergedHistoricalData.Add(paramData);
				foreach (KeyValuePair<string, IStudy> study in this._studies)
					study.Value.AddData(paramData);
			}
		}

		public void AddStudy(string caption, Constants.StudyType type, Pelralix.TradeTiger.Global.Parameters param)
		{
			IStudy study = StudyLookUp.GetStudy(type);
			if (study == null)
				return;
			study.Parameter = param;
			// The study gets the points gathered so far; later points reach it through AddData.
			study.AddData(this._mergedHistoricalData);
			study.ValidateParamter();
			study.Calculate();
			lock (this._studies)
				this._studies.Add(string.Concat(caption, this._studies.Count, 1), study);
		}
	}
}
