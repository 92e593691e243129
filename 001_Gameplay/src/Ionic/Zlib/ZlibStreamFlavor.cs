/*
 * Internal stream framing selector whose explicit values 1950 to 1952 tell ZLIB, DEFLATE and GZIP
 * apart.
 */
namespace Ionic.Zlib
{
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
