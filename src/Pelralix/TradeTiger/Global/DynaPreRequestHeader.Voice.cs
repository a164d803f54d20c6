#nullable disable
namespace Pelralix.TradeTiger.Global;

/// <summary>
/// The envelope's keys that the voice logger's requests (MainWindow.RbnmnuItmVoiceLoggerNSE_Click and the other voice logger items) set: the tokens, the request and
/// response data, the action and the response type. Like RefGuid and the keys after it, each is written into the
/// request only once set.
/// </summary>
public partial class DynaPreRequestHeader
{
	public string token
	{
		get
		{
			return Field("token");
		}
		set
		{
			fields["token"] = value;
		}
	}

	public string publicToken
	{
		get
		{
			return Field("publicToken");
		}
		set
		{
			fields["publicToken"] = value;
		}
	}

	public string requestData
	{
		get
		{
			return Field("requestData");
		}
		set
		{
			fields["requestData"] = value;
		}
	}

	public string responseData
	{
		get
		{
			return Field("responseData");
		}
		set
		{
			fields["responseData"] = value;
		}
	}

	public string action
	{
		get
		{
			return Field("action");
		}
		set
		{
			fields["action"] = value;
		}
	}

	public string responseType
	{
		get
		{
			return Field("responseType");
		}
		set
		{
			fields["responseType"] = value;
		}
	}
}
