/*
 * Copies a landmark document's archive file id, file extension and name from a
 * LandmarkObjectMarkerDocumentDto, so a landmark marker can list its documents.
 */
using DomainServices.Dto.Administration.LandmarkObjects;

namespace DomainServices.Contracts.MapObjects.LandmarkObject
{
    public class GetLandmarkObjectMarkerDocumentContract
    {
        public Guid DocumentArchiveFileId { get; set; }
        public string FileExtension { get; set; }
        public string Name { get; set; }

        public GetLandmarkObjectMarkerDocumentContract()
        {
        }
        public GetLandmarkObjectMarkerDocumentContract(LandmarkObjectMarkerDocumentDto dto)
        {
            // Null input is rejected with ArgumentNullException before any field is copied.
            if(dto == null) throw new ArgumentNullException(nameof(LandmarkObjectMarkerDocumentDto));
            this.DocumentArchiveFileId = dto.DocumentArchiveFileId;
            this.FileExtension = dto.FileExtension;
            this.Name = dto.Name;
        }

    }
}
