/*
 * Pass-through IEncryptionService that returns its input unchanged in both directions.
 */
namespace Common.Utils.Encryption
{
    public class NoEncryptionService : IEncryptionService
    {
        public string EncryptString(string plainText)
        {
            return plainText;
        }

        public string DecryptString(string cipherText)
        {
            return cipherText;
        }
    }
}
