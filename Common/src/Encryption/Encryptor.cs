/*
 * Encrypts and decrypts files, byte arrays and strings with Rijndael, through matched pairs of
 * static methods. EncryptFile and the path and byte-array DecryptFile derive key and IV with
 * Rfc2898DeriveBytes from a password and the shared salt field. EncryptText with
 * DecryptFile(string), and EncryptStringToBytes with DecryptStringFromBytes, use a password's
 * UTF-16 bytes directly as both key and IV. Each scheme's output is read back by its partner given
 * the same password.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;

namespace Common.Encryption
{
	public class Encryptor
	{
		/// <summary>
		/// Used when a caller passes a null or empty password, and the only password for
		/// EncryptText, DecryptFile(string), DecryptFile(byte[]) and the one-argument
		/// EncryptStringToBytes.
		/// </summary>
		private static string _password = "CHANGEME";
		/// <summary>
		/// Given to every Rfc2898DeriveBytes here, so one password always derives the same key and
		/// IV; changing it leaves existing encrypted data unreadable.
		/// </summary>
		private static byte[] salt = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>
		/// Thrown by the path and byte-array DecryptFile for any failure other than
		/// UnauthorizedAccessException.
		/// </summary>
		public class InvalidEncryptedFilePasswordException : Exception
		{
			public InvalidEncryptedFilePasswordException() : base() { }
		}


		/// <summary>
		/// Writes with StreamWriter's default UTF-8 encoding and rewinds to 0 so the caller reads
		/// from the start; the writer is never disposed, which leaves the stream open.
		/// </summary>
		private static Stream GenerateStreamFromString(string s)
		{
			var stream = new MemoryStream();
			var writer = new StreamWriter(stream);
			writer.Write(s);
			writer.Flush();
			stream.Position = 0;
			return stream;
		}

		public static void EncryptText(string text, string outputFilePath)
		{
			UnicodeEncoding ue = new UnicodeEncoding();
			byte[] key = ue.GetBytes(Encryptor._password);

			FileStream fsOut = new FileStream(outputFilePath, FileMode.Create);

			RijndaelManaged RMCrypto = new RijndaelManaged();

			CryptoStream cs = new CryptoStream(fsOut,
					RMCrypto.CreateEncryptor(key, key),
					CryptoStreamMode.Write);

			Stream input = GenerateStreamFromString(text);

			int data;
			while ((data = input.ReadByte()) != -1)
			{
				cs.WriteByte((byte)data);
			}

			input.Close();
			// cs closes before fsOut because closing it writes the final padded block into the
			// file stream.
			cs.Close();
			fsOut.Close();
		}

		public static void EncryptFile(string inputFilePath, string outputFilePath, string password)
		{
			Rfc2898DeriveBytes pwdBytes = new Rfc2898DeriveBytes(string.IsNullOrEmpty(password) ? Encryptor._password : password, Encryptor.salt);

			using (FileStream fsOut = new FileStream(outputFilePath, FileMode.Create))
			{
				RijndaelManaged RMCrypto = new RijndaelManaged();
				// A null or empty password uses the stored one. Key bytes are drawn first
				// (KeySize/8, 32 by default), then IV bytes (BlockSize/8, 16 by default), from one
				// derivation; decryption draws in the same order.
				using (CryptoStream cs = new CryptoStream(fsOut, RMCrypto.CreateEncryptor(pwdBytes.GetBytes(RMCrypto.KeySize / 8), pwdBytes.GetBytes(RMCrypto.BlockSize / 8)), CryptoStreamMode.Write))
				{
					using (FileStream input = new FileStream(inputFilePath, FileMode.Open))
					{
						int data;
						while ((data = input.ReadByte()) != -1)
						{
							cs.WriteByte((byte)data);
						}

						input.Close();
					}

					cs.Close();
				}

				fsOut.Close();
			}
		}

		/// <summary>
		/// sender must be a BackgroundWorker, or the cast yields null and the first report throws.
		/// Each report passes 10, not a running total.
		/// </summary>
		public static void EncryptFile(string inputFilePath, string outputFilePath, string password, object sender)
		{
			Rfc2898DeriveBytes pwdBytes = new Rfc2898DeriveBytes(string.IsNullOrEmpty(password) ? Encryptor._password : password, Encryptor.salt);

			using (FileStream fsOut = new FileStream(outputFilePath, FileMode.Create))
			{
				RijndaelManaged RMCrypto = new RijndaelManaged();
				using (CryptoStream cs = new CryptoStream(fsOut, RMCrypto.CreateEncryptor(pwdBytes.GetBytes(RMCrypto.KeySize / 8), pwdBytes.GetBytes(RMCrypto.BlockSize / 8)), CryptoStreamMode.Write))
				{
					using (FileStream input = new FileStream(inputFilePath, FileMode.Open))
					{
						// This threshold grows by a tenth each time it is passed: a 100-byte file
						// reports at positions 9, 19 … 99, ten times. Under 10 bytes the step is 0
						// and cnt stays -1, so every byte reports.
						var cnt = input.Length / 10 - 1;

						int data;
						while ((data = input.ReadByte()) != -1)
						{
							cs.WriteByte((byte)data);

							if (input.Position >= cnt)
							{
								(sender as BackgroundWorker).ReportProgress(10);
								cnt += input.Length / 10;
							}
						}

						input.Close();
					}

					cs.Close();
				}

				fsOut.Close();
			}
		}

		/// <summary>
		/// Reverses the three-argument EncryptFile. The output file is created before any byte is
		/// decrypted, so it can remain partly written after a failure.
		/// </summary>
		public static void DecryptFile(string inputFilePath, string outputFilePath, string password)
		{
			try
			{
				Rfc2898DeriveBytes pwdBytes = new Rfc2898DeriveBytes(string.IsNullOrEmpty(password) ? Encryptor._password : password, Encryptor.salt);

				using (var fsIn = new FileStream(inputFilePath, FileMode.Open))
				{
					RijndaelManaged RMCrypto = new RijndaelManaged();
					using (CryptoStream cs = new CryptoStream(fsIn, RMCrypto.CreateDecryptor(pwdBytes.GetBytes(RMCrypto.KeySize / 8), pwdBytes.GetBytes(RMCrypto.BlockSize / 8)), CryptoStreamMode.Read))
					{
						using (FileStream fsOut = new FileStream(outputFilePath, FileMode.Create))
						{
							int data;
							while ((data = cs.ReadByte()) != -1)
							{
								fsOut.WriteByte((byte)data);
							}

							fsOut.Close();
						}

						cs.Close();
					}

					fsIn.Close();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				throw ex;
			}
			catch
			{
				// Any other failure becomes InvalidEncryptedFilePasswordException, including a
				// missing input file or the padding error a wrong password usually causes.
				throw new InvalidEncryptedFilePasswordException();
			}
		}

		/// <summary>
		/// DecryptFile(byte[]) always uses the stored password, so it reads this output only when
		/// password was null or empty.
		/// </summary>
		public static byte[] EncryptFile(byte[] content, string password = null)
		{
			byte[] encryptedContent = null;

			Rfc2898DeriveBytes pwdBytes = new Rfc2898DeriveBytes(string.IsNullOrEmpty(password) ? Encryptor._password : password, Encryptor.salt);

			using (MemoryStream ms = new MemoryStream())
			{
				RijndaelManaged RMCrypto = new RijndaelManaged();
				using (CryptoStream cs = new CryptoStream(ms, RMCrypto.CreateEncryptor(pwdBytes.GetBytes(RMCrypto.KeySize / 8), pwdBytes.GetBytes(RMCrypto.BlockSize / 8)), CryptoStreamMode.Write))
				{
					using (MemoryStream inputStream = new MemoryStream(content))
					{
						int data;
						while ((data = inputStream.ReadByte()) != -1)
						{
							cs.WriteByte((byte)data);
						}

						inputStream.Close();
					}

					cs.Close();
				}

				// Read after cs is closed, since closing writes the final padded block into ms;
				// ToArray still works on a closed MemoryStream.
				encryptedContent = ms.ToArray();
				ms.Close();
			}

			return encryptedContent;
		}

		public static byte[] DecryptFile(byte[] file)
		{
			try
			{
				Rfc2898DeriveBytes pwdBytes = new Rfc2898DeriveBytes(Encryptor._password, Encryptor.salt);
				using (var inputStream = new MemoryStream(file))
				{
					using (var outputStream = new MemoryStream())
					{
						RijndaelManaged RMCrypto = new RijndaelManaged();
						using (var cs = new CryptoStream(inputStream, RMCrypto.CreateDecryptor(pwdBytes.GetBytes(RMCrypto.KeySize / 8), pwdBytes.GetBytes(RMCrypto.BlockSize / 8)), CryptoStreamMode.Read))
						{
							byte[] buf = new byte[1024];
							for (var bytesRead = cs.Read(buf, 0, buf.Length); bytesRead > 0; bytesRead = cs.Read(buf, 0, buf.Length))
							{
								outputStream.Write(buf, 0, bytesRead);
							}

							cs.Flush();
							return outputStream.ToArray();
						}
					}
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				throw ex;
			}
			catch
			{
				throw new InvalidEncryptedFilePasswordException();
			}
		}

		/// <summary>
		/// Counterpart of EncryptText. It decodes with StreamReader's UTF-8 default, and its
		/// exceptions propagate unmapped.
		/// </summary>
		public static string DecryptFile(string inputFilePath)
		{
			UnicodeEncoding ue = new UnicodeEncoding();
			byte[] key = ue.GetBytes(Encryptor._password);
			FileStream fsIn = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read);
			//Create variables to help with read and write.
			RijndaelManaged RMCrypto = new RijndaelManaged();
			CryptoStream cs = new CryptoStream(fsIn,
				RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);

			MemoryStream output = new MemoryStream();
			int data;
			while ((data = cs.ReadByte()) != -1)
			{
				output.WriteByte((byte)data);
			}

			//Read from the memory stream.
			output.Position = 0;

			StreamReader reader = new StreamReader(output);

			string text = reader.ReadToEnd();
			//Close the memory stream.
			output.Close();
			cs.Close();
			//Close the file streams.
			fsIn.Close();
			return text;
		}
		public static byte[] EncryptStringToBytes(string plainText)
		{
			return EncryptStringToBytes(plainText, Encryptor._password);
		}

		/// <summary>
		/// strKey's UTF-16 bytes set both Key and IV, and the IV must match the 16-byte block. So
		/// strKey needs exactly 8 UTF-16 code units or a setter throws.
		/// </summary>
		public static byte[] EncryptStringToBytes(string plainText, string strKey)
		{
			UnicodeEncoding ue = new UnicodeEncoding();
			byte[] key = ue.GetBytes(strKey);
			byte[] tmpResult;
			using (Rijndael RijAlg = Rijndael.Create())
			{
				RijAlg.Key = key;
				RijAlg.IV = key;
				ICryptoTransform encryptor = RijAlg.CreateEncryptor(RijAlg.Key, RijAlg.IV);

				// Create the streams used for encryption.
				using (MemoryStream msEncrypt = new MemoryStream())
				{
					using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
					{
						using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
						{

							swEncrypt.Write(plainText);
						}

						// Taken after the StreamWriter is disposed, which closes csEncrypt and
						// writes the final block into msEncrypt.
						byte[] encrypted = msEncrypt.ToArray();
						tmpResult = encrypted;
					}
				}
			}

			return tmpResult;
		}

		public static string DecryptStringFromBytes(byte[] cipherText, string strKey)
		{
			UnicodeEncoding ue = new UnicodeEncoding();
			byte[] key = ue.GetBytes(strKey);

			string tmpResult = null;

			// Declare the Rijndael object
			// used to decrypt the data.

			using (Rijndael RijAlg = Rijndael.Create())
			{
				// Set the specified key and IV.
				RijAlg.Key = key;
				RijAlg.IV = key;

				// Create a decrytor to perform the stream transform.
				ICryptoTransform decryptor = RijAlg.CreateDecryptor(RijAlg.Key, RijAlg.IV);

				// Create the streams used for decryption.
				using (MemoryStream msDecrypt = new MemoryStream(cipherText))
				{
					using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
					{
						using (StreamReader srDecrypt = new StreamReader(csDecrypt))
						{
							tmpResult = srDecrypt.ReadToEnd();
						}

					}

				}
			}
			return tmpResult;
		}

		/// <summary>
		/// Each GetBytes call overwrites buff, so only the last 16 bytes survive. They are returned
		/// as uppercase hex pairs joined by hyphens, 47 characters.
		/// </summary>
		public static string GenerateRandomSalt()
		{
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				byte[] buff = new byte[16];

				for (int i = 0; i < 10; i++)
				{
					rng.GetBytes(buff);
				}

				return BitConverter.ToString(buff);
			}
		}
	}
}
