/*
 * Turns a LandmarkObjectMarkerDto into a flat landmark marker contract. It copies identifiers,
 * position, status and text fields, and joins post code and city into one string. Attached
 * documents are converted through GetLandmarkObjectMarkerDocumentContract only when the license
 * enables object-management documents.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Administration.LandmarkObjects;
using JetBrains.Annotations;
using Licensing;

namespace DomainServices.Contracts.MapObjects.LandmarkObject
{
    /// <summary>
    /// Tells JetBrains code analysis not to report the type as unused.
    /// </summary>
    [UsedImplicitly]
    public class GetLandmarkObjectMarkerContract
    {
        public Guid LandmarkObjectId { get; set; }
        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public Guid SymbolId { get; set; }
        public Guid LandmarkObjectTypeId { get; set; }
        public LandmarkObjectStatusEnum LandmarkObjectStatus { get; set; }
        public string Name { get; set; }
        public string ObjectId { get; set; }
        public string Address { get; set; }
        public string PostCodeAndCity { get; set; }
        public string Notes { get; set; }
        public List<GetLandmarkObjectMarkerDocumentContract> Documents { get; set; }

        /// <summary>
        /// Leaves every property at its default, so Documents stays null until set. The mapping
        /// constructor, by contrast, assigns a list whenever it completes.
        /// </summary>
        public GetLandmarkObjectMarkerContract()
        {
            
        }
        public GetLandmarkObjectMarkerContract(
            LandmarkObjectMarkerDto dto,
            LicenseFeatures licenseFeatures)
        {
            // A null dto is rejected before any field is read.
            if(dto == null) throw new ArgumentNullException(nameof(LandmarkObjectMarkerDto));
            
            this.LandmarkObjectId = dto.LandmarkObjectId;
            this.MapLongitude = dto.MapLongitude;
            this.MapLatitude = dto.MapLatitude;
            this.SymbolId = dto.SymbolId;
            this.LandmarkObjectTypeId = dto.LandmarkObjectTypeId;
            this.LandmarkObjectStatus = dto.LandmarkObjectStatus;
            this.Name = dto.Name;
            this.ObjectId = dto.ObjectId;
            // Address is taken from the dto's StreetAndNumberOrPoi field, while post code and city
            // go into PostCodeAndCity.
            this.Address = dto.StreetAndNumberOrPoi;
            // The two parts are joined with one space: PostCode "1000" and City "Brussels" give
            // "1000 Brussels". A null part concatenates as empty, so a missing city gives "1000 "
            // and both missing give a single space.
            this.PostCodeAndCity = dto.PostCode + " " + dto.City;
            this.Notes = dto.Notes;
            // Without the ObjectManagementDocuments license feature the marker gets an empty list
            // rather than null, so callers can still iterate it. With the feature, each dto
            // document is mapped to its own contract in the dto's order.
            this.Documents = !licenseFeatures.ObjectManagementDocuments ? new List<GetLandmarkObjectMarkerDocumentContract>() :
                dto?.Documents.Select(d
                    => new GetLandmarkObjectMarkerDocumentContract(d)).ToList();
        }
        
    }
}
