/*
 * Parses a response by position rather than by name: the first five '|' segments fill OrderID,
 * OrderDateTime, AfterHour, ErrNo and ErrorMsg in that order, and IsParsed records whether all
 * five were read. Extra segments are ignored, and the parameterless constructor leaves every field
 * null.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.TS.Derivatives
{
	public class OrderResponse
	{
		private bool isParsed;
		private string orderID;
		private string orderDateTime;
		private string afterHour;
		private string errNo;
		private string errorMsg;
			

		public OrderResponse()
		{
		}

		public OrderResponse(string param) //param: Field=Value|...
		{
			// Each segment is stored whole, so a segment written as name=value keeps its name and
			// equals sign in the property.
			string[] varPropArray = param.Split('|');//prop=val|prop=Val|...

			this.IsParsed = false;
			try
			{
				// With fewer than five segments an index throws, fields already assigned keep
				// their values, and IsParsed stays false.
				this.OrderID=varPropArray[0];
				this.OrderDateTime=varPropArray[1];
				this.AfterHour=varPropArray[2];
				this.ErrNo=varPropArray[3];
				this.ErrorMsg=varPropArray[4];

				this.IsParsed=true;
			}
			catch(Exception varException)
			{
				this.IsParsed=false;
				GeneralEvents.Reference.PushUpdate(this, "Error while parsing |" + varException.Message + "| Stack Trace |" + varException.StackTrace);
			}
		}

		/// <summary>
		/// Whether params are parsed into members
		/// </summary>
		public bool IsParsed 
		{
			get{return this.isParsed;} 
			set{this.isParsed = value;}
		}

		/// <summary>
		/// Order ID
		/// </summary>
		public string OrderID 
		{
			get{return orderID;} 
			set{orderID= value;}
		}

		/// <summary>
		/// Order Date Time
		/// </summary>
		public string OrderDateTime 
		{
			get{return orderDateTime;} 
			set{orderDateTime= value;}
		}
		
		/// <summary>
		/// After Hour Order
		/// </summary>
		public string AfterHour 
		{
			get{return this.afterHour;} 
			set{this.afterHour = value;}
		}


		/// <summary>
		/// Error Number
		/// </summary>
		public string ErrNo 
		{
			get{return errNo;} 
			set{errNo= value;}
		}

		/// <summary>
		/// Error Message
		/// </summary>
		public string ErrorMsg 
		{
			get{return errorMsg;} 
			set{errorMsg= value;}
		}
	}
}
