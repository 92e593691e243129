/*
 * Sources a zip entry's content can come from; None is 0, the default.
 */
namespace Ionic.Zip
{
    public enum ZipEntrySource
        {
            None = 0,
            FileSystem,
            Stream,
            ZipFile,
            WriteDelegate,
            JitStream,
            ZipOutputStream,
        }
}
