/*
 * Deflate strategies: Default 0, Filtered 1, HuffmanOnly 2.
 */
namespace Ionic.Zlib
{
    public enum CompressionStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }
}
