/*
 * Delegate signatures for callers that supply entry streams themselves: open a stream by entry
 * name, write to it, and close it.
 */
namespace Ionic.Zip {
public delegate void CloseDelegate (string entryName, System.IO.Stream stream);
public delegate void WriteDelegate (string entryName, System.IO.Stream stream);
public delegate System.IO.Stream OpenDelegate (string entryName);
    
/// <summary>
/// Returns a Zlib compression level from a file's local path and its name inside the archive.
/// </summary>
public delegate Ionic.Zlib.CompressionLevel SetCompressionCallback(string localFileName,
                                                                   string fileNameInArchive);

}
