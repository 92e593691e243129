/*
 * PkzipWeak is implicitly 1, and Unsupported is 4, so 2 and 3 are unnamed.
 */
namespace Ionic.Zip
{
    public enum EncryptionAlgorithm
    {
        None = 0,
        PkzipWeak,
        Unsupported = 4
    }
}
