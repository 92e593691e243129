/*
 * Encrypts and decrypts strings with AES in CBC mode. The key comes from GetPublicKey and the IV
 * from the first 16 bytes of GetPrivateKey, both supplied by a subclass. Ciphertext travels as
 * Base64 text, so a round trip works only with the same subclass on both sides.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Common.Utils.Encryption
{
	public interface IAESEncryptionService : IEncryptionService
	{
	}

	public abstract class AESEncryptionService : IAESEncryptionService
	{
		public abstract byte[] GetPublicKey();

		protected abstract byte[] GetPrivateKey();

		public string EncryptString(string plainText)
		{
			Aes aesAlg = Aes.Create();
			aesAlg.Mode = CipherMode.CBC;
			// The key must have a length AES accepts (16, 24 or 32 bytes), or setting it throws.
			// GetPrivateKey must yield at least 16 bytes for the IV.
			aesAlg.Key = GetPublicKey();
			aesAlg.IV = GetPrivateKey().Take(16).ToArray();

			MemoryStream memoryStream = new MemoryStream();
			ICryptoTransform cryptoStreamTransform = aesAlg.CreateEncryptor();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoStreamTransform, CryptoStreamMode.Write);

			// Text is encoded with Encoding.Default, and DecryptString decodes with the same
			// encoding to restore it.
			byte[] inputBytes = Encoding.Default.GetBytes(plainText);
			cryptoStream.Write(inputBytes, 0, inputBytes.Length);
			// FlushFinalBlock writes the padded last block; reading the memory stream before this
			// would miss those bytes.
			cryptoStream.FlushFinalBlock();

			byte[] encNewBytes = memoryStream.ToArray();

			memoryStream.Close();
			cryptoStream.Close();

			string encrypted = Convert.ToBase64String(encNewBytes, 0, encNewBytes.Length);

			return encrypted;
		}

		public string DecryptString(string cipherText)
		{
			try
			{
				Aes aesAlg = Aes.Create();
				aesAlg.Mode = CipherMode.CBC;
				// Key setup sits inside the try here, so a bad key length returns an empty string
				// from decryption, while the same key makes EncryptString throw.
				aesAlg.Key = GetPublicKey();
				aesAlg.IV = GetPrivateKey().Take(16).ToArray();

				MemoryStream memoryStream = new MemoryStream();
				ICryptoTransform cryptoStreamTransform = aesAlg.CreateDecryptor();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoStreamTransform, CryptoStreamMode.Write);

				string plain = string.Empty;
				try
				{
					byte[] bytesToBeEncrypted = Convert.FromBase64String(cipherText);
					cryptoStream.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					cryptoStream.FlushFinalBlock();

					byte[] decNewBytes = memoryStream.ToArray();
					plain = Encoding.Default.GetString(decNewBytes, 0, decNewBytes.Length);
				}
				finally
				{
					memoryStream.Close();
					cryptoStream.Close();
				}

				return plain;
			}
			catch (Exception)
			{
				// Any failure, such as invalid Base64, a wrong key or bad padding, yields an empty
				// string. An empty result can therefore mean either a failure or an encrypted
				// empty string.
				return string.Empty;
			}
		}
	}
}
