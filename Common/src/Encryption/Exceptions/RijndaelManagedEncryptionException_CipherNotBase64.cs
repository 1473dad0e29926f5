/*
 * Exception with a fixed message saying a cipherText input was not base64 encoded.
 */
namespace Common.Encryption.Exceptions
{
	public class RijndaelManagedEncryptionException_CipherNotBase64 : Exception
	{
		public RijndaelManagedEncryptionException_CipherNotBase64() : base("The cipherText input parameter is not base64 encoded.") { }
	}
}
