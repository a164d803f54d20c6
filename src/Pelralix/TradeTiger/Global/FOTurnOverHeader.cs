/*
 * Holds an admin id and an order report header, and renders the admin id as one line of text
 * through ToString, reporting any failure through GeneralEvents.
 */
using System;
using System.Text;

#nullable disable
namespace Pelralix.TradeTiger.Global;

public class FOTurnOverHeader
{
	private string adminId;

	private OrderReportHeader header;

	public string PAdminId
	{
		get
		{
			return this.adminId;
		}
		set
		{
			this.adminId = value;
		}
	}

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

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		try
		{
			builder.Append(GetType().ToString());
			// A null admin id appends nothing, which leaves only the type name and the trailing
			// text.
			builder.Append(adminId).Append(" , (");
			builder.Append("PValue))\r\n");
			return builder.ToString();
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(this, "Exception - " + ex.Message + ex.StackTrace);
		}
		return string.Empty;
	}
}
