/*
 * Stream direction: Compress is 0 and Decompress is 1.
 */
namespace Ionic.Zlib
{
    public enum CompressionMode
    {
        Compress = 0,
        Decompress = 1,
    }
}
