/*
 * Stores named request fields in a string dictionary, with an optional order report header, and
 * renders them as one text line through ToString. The constructor seeds eight keys with empty
 * strings, and their getters read the dictionary directly. The other eight keys are added only
 * when their setter runs, and their getters read through Field, which returns an empty string
 * while a key is absent. ToString writes the header first when one is set, then the type name,
 * then every stored key with its value.
 */
using System;
using System.Collections.Generic;
using System.Text;

#nullable disable
namespace Pelralix.TradeTiger.Global;

public partial class DynaPreRequestHeader
{
	/// <summary>
	/// Backing store for every property except Header. Setting a key again replaces its value, so
	/// each key appears once in the output.
	/// </summary>
	private Dictionary<string, string> fields;

	private OrderReportHeader header;

	public OrderReportHeader Header
	{
		get
		{
			return header;
		}
		set
		{
			header = value;
		}
	}

	public string PAdminId
	{
		get
		{
			return fields["PAdminId"];
		}
		set
		{
			fields["PAdminId"] = value;
		}
	}

	public string PLoginId
	{
		get
		{
			return fields["PLoginId"];
		}
		set
		{
			fields["PLoginId"] = value;
		}
	}

	public string PCustomerId
	{
		get
		{
			return fields["PCustomerId"];
		}
		set
		{
			fields["PCustomerId"] = value;
		}
	}

	public string ExchangeCode
	{
		get
		{
			return fields["ExchangeCode"];
		}
		set
		{
			fields["ExchangeCode"] = value;
		}
	}

	public string PDateTime
	{
		get
		{
			return fields["PDateTime"];
		}
		set
		{
			fields["PDateTime"] = value;
		}
	}

	public string PScrip
	{
		get
		{
			return fields["PScrip"];
		}
		set
		{
			fields["PScrip"] = value;
		}
	}

	public string PType
	{
		get
		{
			return fields["PType"];
		}
		set
		{
			fields["PType"] = value;
		}
	}

	public string PORDERID
	{
		get
		{
			return fields["PORDERID"];
		}
		set
		{
			fields["PORDERID"] = value;
		}
	}

	// The keys below are written into the request only once set (the portfolio market watch's
	// order report request sets them), so the requests that leave them alone are unchanged.
	public string RefGuid
	{
		get
		{
			return Field("RefGuid");
		}
		set
		{
			fields["RefGuid"] = value;
		}
	}

	public string PreRequests
	{
		get
		{
			return Field("PreRequests");
		}
		set
		{
			fields["PreRequests"] = value;
		}
	}

	public string ClientID
	{
		get
		{
			return Field("ClientID");
		}
		set
		{
			fields["ClientID"] = value;
		}
	}

	public string BranchCode
	{
		get
		{
			return Field("BranchCode");
		}
		set
		{
			fields["BranchCode"] = value;
		}
	}

	public string Segment
	{
		get
		{
			return Field("Segment");
		}
		set
		{
			fields["Segment"] = value;
		}
	}

	public string Filler
	{
		get
		{
			return Field("Filler");
		}
		set
		{
			fields["Filler"] = value;
		}
	}

	public string UserSessionID
	{
		get
		{
			return Field("UserSessionID");
		}
		set
		{
			fields["UserSessionID"] = value;
		}
	}

	public string TransCode
	{
		get
		{
			return Field("TransCode");
		}
		set
		{
			fields["TransCode"] = value;
		}
	}

	private string Field(string key)
	{
		string value;
		// A key that is absent reads as string.Empty, so reading RefGuid before any assignment
		// returns an empty string instead of throwing KeyNotFoundException.
		return fields.TryGetValue(key, out value) ? value : string.Empty;
	}

	/// <summary>
	/// The seeded keys must exist before their getters run, because those getters index the
	/// dictionary directly and would throw on a missing key.
	/// </summary>
	public DynaPreRequestHeader()
	{
		this.fields = new Dictionary<string, string>();
		fields["PAdminId"] = string.Empty;
		fields["PLoginId"] = string.Empty;
		fields["PCustomerId"] = string.Empty;
		fields["ExchangeCode"] = string.Empty;
		fields["PDateTime"] = string.Empty;
		fields["PScrip"] = string.Empty;
		fields["PType"] = string.Empty;
		fields["PORDERID"] = string.Empty;
	}

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		try
		{
			// The header its callers set leads, in its Name=Value pairs, as the trading link's
			// requests open with their header; the named fields follow.
			if (header != null)
			{
				builder.Append(header.ToString()).Append('|');
			}
			builder.Append(GetType().ToString());
			// Keys come out in the dictionary's enumeration order. Optional keys that were never
			// set are not stored, so they are skipped entirely.
			foreach (KeyValuePair<string, string> item in fields)
			{
				// With PAdminId set to "A", this entry is written as PAdminIdPKeyName), A , (
				builder.Append(item.Key).Append("PKeyName), ").Append(item.Value).Append(" , (");
			}
			builder.Append("PValue))\r\n");
			string text = builder.ToString();
			builder.Remove(0, builder.Length);
			return text;
		}
		catch (Exception ex)
		{
			// Any failure is reported through GeneralEvents, and the method falls back to an empty
			// string.
			GeneralEvents.Reference.Fire(this, "Exception - " + ex.Message);
		}
		return string.Empty;
	}
}
