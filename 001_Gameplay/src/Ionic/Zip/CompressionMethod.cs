/*
 * Compression method codes; only None (0) and Deflate (8) are defined.
 */
namespace Ionic.Zip
{
    public enum CompressionMethod
    {
         None = 0,
         Deflate = 8
    }
}
