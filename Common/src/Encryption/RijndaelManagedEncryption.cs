using System.Security.Cryptography;
using System.Text;
using Common.Encryption.Exceptions;
using Common.Security;

namespace Common.Encryption
{
	/// <summary>
	/// Symmetric encryption of short secrets (passwords, keys) stored in settings and entities. The
	/// AES key and IV are derived from the salt (PBKDF2, SHA-256), so a value decrypts only with the
	/// salt it was encrypted with. Cipher text is base64.
	/// </summary>
	public static class RijndaelManagedEncryption
	{
		private const int Iterations = 10000;
		private const int SaltSize = 16;

		/// <summary>
		/// Encrypts with a new random salt and returns both the cipher text and that salt.
		/// </summary>
		public static EncryptResult EncryptRijndael(string text)
		{
			var salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(SaltSize));

			return new EncryptResult
			{
				EncryptedValue = EncryptRijndael(text, salt),
				Salt = salt
			};
		}

		public static string EncryptRijndael(string text, string salt)
		{
			using var aes = CreateAes(salt);
			using var encryptor = aes.CreateEncryptor();
			var plainBytes = Encoding.UTF8.GetBytes(text ?? string.Empty);

			return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
		}

		public static string DecryptRijndael(string cipherText, string salt)
		{
			byte[] cipherBytes;
			try
			{
				cipherBytes = Convert.FromBase64String(cipherText ?? string.Empty);
			}
			catch (FormatException)
			{
				throw new RijndaelManagedEncryptionException_CipherNotBase64();
			}

			using var aes = CreateAes(salt);
			using var decryptor = aes.CreateDecryptor();

			return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
		}

		private static Aes CreateAes(string salt)
		{
			var password = Encoding.UTF8.GetBytes(salt ?? string.Empty);
			var derivationSalt = SHA256.HashData(password);
			var keyAndIv = Rfc2898DeriveBytes.Pbkdf2(password, derivationSalt, Iterations, HashAlgorithmName.SHA256, 48);

			var aes = Aes.Create();
			aes.Key = keyAndIv.Take(32).ToArray();
			aes.IV = keyAndIv.Skip(32).ToArray();
			return aes;
		}
	}
}
