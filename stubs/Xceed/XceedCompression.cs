// Stand-in for the Xceed Compression COM interface (the error screen creates the object from its
// CLSID): only the members the screen calls. With no such COM server on the machine, the cast fails
// and the screen's own error handling takes over.
namespace XceedZipLib
{
	public interface XceedCompression
	{
		bool AddFile(string fileName);
		void Save(string zipFileName);
		xcdCompressionError RetrieveData(ref object source, out object destination, bool endOfData);
	}
}
