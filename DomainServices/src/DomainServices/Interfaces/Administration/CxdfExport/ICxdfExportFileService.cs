/*
 * Converts a CxdfDto into a byte array for CXDF export.
 */
using DomainServices.Dto;

namespace DomainServices.Interfaces.Administration.CxdfExport;

public interface ICxdfExportFileService
{
    byte[] GetCompressedEncryptedData(CxdfDto cxdf);
}
