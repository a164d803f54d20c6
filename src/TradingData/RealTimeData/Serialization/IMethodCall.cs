namespace TradingData.RealTimeData.Serialization
{
	/// <summary>
	/// The object a RequestHandler carries to be called back for its request.
	/// </summary>
	internal interface IMethodCall
	{
	}

	/// <summary>
	/// The optional handler a RequestHandler hands the response to.
	/// </summary>
	internal interface IResponseHandler
	{
	}
}
