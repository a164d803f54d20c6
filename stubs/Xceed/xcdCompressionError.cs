// Stand-in: the error codes of the Xceed Compression COM object, as the error screen names them.
using System;
using System.Runtime.InteropServices;
namespace XceedZipLib
{
	/// <summary>
	/// The COM enum's members with their values; a plain enum here, so the screen's code compiles
	/// against it.
	/// </summary>
	[Guid("99E9D070-B463-11D2-8D5F-00105A099264")]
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
