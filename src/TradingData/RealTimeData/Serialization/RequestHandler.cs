/*
 * Holds everything for one request: the TransCode and SubTransCode pair, query text and path
 * segment, HTTP method, content type, body, result and progress callbacks, and an opaque
 * pass-through value. Three constructors cover transaction requests with an IMethodCall handler,
 * transaction requests without one, and multipart file uploads.
 */
using System.ServiceModel.Channels;
using Pelralix.TradeTiger.Global.DFT;

namespace TradingData.RealTimeData.Serialization
{
	/// <summary>
	/// As a struct, each constructor must assign every field, so unused fields are set to null
	/// explicitly. Copies are taken by value, so changing a copy leaves the original unchanged.
	/// </summary>
	internal struct RequestHandler
	{
		public TransCode Flag;
		public SubTransCode SubFlag;
		public IMethodCall MethodCall;
		public IResponseHandler ResponseHandler;
		public string Query;
		public HttpMethod Method;
		public DFTContentType ContentType;
		public string RequestBodyData;
		public object PassThroughParam;
		public IFileUpload StreamObject;
		public OnDownloadProgress DownloadProgress;
		public object ProgressParam;

		public string PathSegment;

		public RequestHandler(TransCode _flagVal, SubTransCode _subFlagVal, IMethodCall _handlerObj,
			string _queryStr, string _pathSegment, HttpMethod _method = HttpMethod.GET, DFTContentType _contentType = DFTContentType.TextOrPlain,
			string _bodyData = null, object _apptToken = null, IResponseHandler _intrResHandler = null,
			OnDownloadProgress _downloadProgress = null, object _progressParam = null)
		{
			Flag = _flagVal;
			SubFlag = _subFlagVal;
			MethodCall = _handlerObj;
			ResponseHandler = _intrResHandler;
			Query = _queryStr;
			Method = _method;
			ContentType = _contentType;
			RequestBodyData = _bodyData;
			PassThroughParam = _apptToken;
			// This constructor takes no file; only the upload constructor sets StreamObject.
			StreamObject = null;
			DownloadProgress = _downloadProgress;
			ProgressParam = _progressParam;
			PathSegment = _pathSegment;

		}

		public RequestHandler(TransCode _flagVal, SubTransCode _subFlagVal, string _queryStr,
			string _pathSegment, string _bodyData, HttpMethod _method = HttpMethod.GET, DFTContentType _contentType = DFTContentType.TextOrPlain,
			IResponseHandler _handlerMethod = null, OnDownloadProgress _downloadProgress = null, object _progressParam = null)
		{
			Flag = _flagVal;
			SubFlag = _subFlagVal;
			// MethodCall and PassThroughParam are always null from this constructor.
			MethodCall = null;
			ResponseHandler = _handlerMethod;
			Query = _queryStr;
			Method = _method;
			ContentType = _contentType;
			RequestBodyData = _bodyData;
			PassThroughParam = null;
			StreamObject = null;
			DownloadProgress = _downloadProgress;
			ProgressParam = _progressParam;
			PathSegment = _pathSegment;
		}

		public RequestHandler(string _query, string _pathSegment, string _bodyData,
			IMethodCall _handlerObj, IFileUpload _fileObj, object _passThroughData = null,
			IResponseHandler _intrResHandler = null, OnDownloadProgress _downloadProgress = null, object _progressParam = null)
		{
			// Uploads always carry TransCode.None and SubTransCode.NONE and are always sent as
			// multipart POST, regardless of the caller.
			Flag = TransCode.None;
			SubFlag = SubTransCode.NONE;
			MethodCall = _handlerObj;
			ResponseHandler = _intrResHandler;
			Query = _query;
			ContentType = DFTContentType.MultiPart_FormData;
			Method = HttpMethod.POST;
			RequestBodyData = _bodyData;
			PassThroughParam = _passThroughData;
			StreamObject = _fileObj;
			DownloadProgress = _downloadProgress;
			ProgressParam = _progressParam;
			PathSegment = _pathSegment;
		}
	}
}
