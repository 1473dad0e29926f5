/*
 * Stores uploaded predefined map layer files in the document archive for the PredefinedMapLayer
 * file category, and reads them back from it. Both public methods first get that archive from the
 * factory. An upload copies the whole stream into a byte array and saves it. It then returns a DTO
 * that ties the archive's file id and stored name to the layer.
 */
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Administration.MapLayers
{
    internal class MapLayerFileSubservice : IMapLayerFileSubservice
    {
        public MapLayerFileSubservice(IUserSessionManager userSessionManager, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory)
        {
            fileCategoryDocFactory = fileCategoryDocumentArchiveFactory;
        }

        private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocFactory;
        public async Task<MapLayerFileDto> CreateUploadedFile(UploadedLayerDto layerFile)
        {
            // The argument is checked before any archive is requested, so a null upload never
            // touches the factory.
            if (layerFile == null)
            {
                throw new ArgumentNullException(nameof(layerFile));
            }


            var documentArchive = await GetDocumentArchive();

            // The using declaration disposes the caller's stream when the method returns, so the
            // caller must not read layerFile.FileStream afterwards.
            using var fileStream = layerFile.FileStream;

            var fileSavingResult = await documentArchive.SaveFile(new SaveFileDto
            {
                Content = fileStream.ToArray(),
                MimeType = layerFile.MimeType,
                Name = layerFile.Name,
            });

            // FileName comes from the archive's save result rather than the uploaded name, so
            // whatever name the archive stored is the one recorded.
            return new MapLayerFileDto
            {
                FileName = fileSavingResult.Name,
                DocumentArchiveFileId = fileSavingResult.FileId,
                FileCategory = FileCategoryEnum.PredefinedMapLayer,
            };
        }

        public async Task<FileDownloadDto> GetFile(Guid fileId)
        {
            var documentArchive = await GetDocumentArchive();

            return await documentArchive.GetFile(new FileLocationDto(fileId));
        }

        /// <summary>
        /// The archive is asked for on every call and never cached in a field.
        /// </summary>
        private async Task<IDocumentArchive> GetDocumentArchive()
        {
            return await fileCategoryDocFactory.Create(FileCategoryEnum.PredefinedMapLayer);
        }
    }
}
