// Stand-in: the error codes of the Xceed Compression COM object, as the error screen names them.
using System;
using System.Runtime.InteropServices;
namespace XceedZipLib
{
	/// <summary>
	/// Embedded interop type, matched to the COM enum by this identifier; member values must stay
	/// identical.
	/// </summary>
	[Guid("99E9D070-B463-11D2-8D5F-00105A099264"), TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdCompressionError")]
	public enum xcdCompressionError
	{
		xceSuccess,
		xceSessionOpened = 1000,
		xceInitCompression = 1001,
		xceUnknownMethod = 1002,
		xceCompression = 1003,
		xceInvalidPassword = 1004,
		xceChecksumFailed = 1005,
		xceDataRemaining = 1006,
		xceNotLicensed = 1007,
		xceBusy = 1008,
		xceInvalidEncryption = 1009
	}
}
