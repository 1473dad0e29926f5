/*
 * Serializes an export object to bytes, compresses them and then encrypts the result, so reading
 * the file back means undoing these steps in reverse order.
 */
using Common;
using Common.Encryption;
using DomainServices.Dto;
using DomainServices.Interfaces.Administration.CxdfExport;

namespace DomainServices.Services.Administration.CxdfExport
{
	internal class CxdfExportFileService : ICxdfExportFileService
	{
		public byte[] GetCompressedEncryptedData(CxdfDto cxdf)
		{
			byte[] data = ByteArrayHelper.ObjectToByteArray(cxdf);
			// Compression comes before encryption because encrypted bytes hardly compress.
			byte[] compressed = ByteArrayHelper.CompressData(data);
			byte[] encrypted = Encryptor.EncryptFile(compressed);
			return encrypted;
		}
	}
}
