/*
 * Internal direction flag that selects encryption or decryption.
 */
namespace Ionic.Zip
{
    internal enum CryptoMode
    {
        Encrypt,
        Decrypt,
    }
}
