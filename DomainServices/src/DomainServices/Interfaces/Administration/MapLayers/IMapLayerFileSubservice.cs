/*
 * Declares an internal helper that turns an uploaded layer into a map layer file record.
 */
using DocumentArchive.Abstractions.Dtos;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.Administration.MapLayers
{
    internal interface IMapLayerFileSubservice
    {
        Task<MapLayerFileDto> CreateUploadedFile(
            UploadedLayerDto layerFile
        );

        /// <summary>
        /// The nullable result allows a null answer for an id with no file.
        /// </summary>
        Task<FileDownloadDto?> GetFile(Guid fileId);
    }
}
