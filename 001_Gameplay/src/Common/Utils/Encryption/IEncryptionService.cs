/*
 * Encrypts and decrypts strings; both methods take and return plain strings.
 */
namespace Common.Utils.Encryption
{
    public interface IEncryptionService
    {
        string EncryptString(string plainText);

        string DecryptString(string cipherText);
    }
}
