/*
 * Builds map marker records for landmark objects that are not deleted and have both coordinates
 * and a symbol, and also returns all non-deleted landmark objects as full entities. The marker
 * query, including its per-object document lists, is projected into DTOs and run through EF Core's
 * ToListAsync, so filtering and shaping happen in the query rather than on loaded entities.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Administration.LandmarkObjects;
using DomainServices.Interfaces.Administration.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Buildings;

internal class LandmarkObjectMarkerSubservice : ILandmarkObjectMarkerSubservice
{
    /// <summary>
    /// Caps the documents attached to each marker; no ordering is applied before Take, so the query
    /// picks which documents appear when an object has more than five.
    /// </summary>
    private const int LandmarkObjectMarkerDocumentCount = 5;
    private readonly IRepository<LandmarkObject> landmarkObjectRepository;

    public LandmarkObjectMarkerSubservice(IRepository<LandmarkObject> landmarkObjectRepository)
    {
        this.landmarkObjectRepository = landmarkObjectRepository;
    }

    public async Task<List<LandmarkObjectMarkerDto>> GetCurrentMarkersAsync()
    {
        // Captured as a constant in the query, so only documents whose HasMapAccess is true are
        // attached to markers.
        var hasMapAccess = true;

        // Objects missing latitude, longitude or symbol are filtered out here, which is what lets
        // the projection read .Value on those three nullable fields.
        return await landmarkObjectRepository
            .GetMany(x => !x.DeleteDate.HasValue && x.MapLatitude.HasValue && x.MapLongitude.HasValue &&
                          x.SymbolId.HasValue
            ).Select(x => new LandmarkObjectMarkerDto
            {
                LandmarkObjectId = x.Id,
                MapLatitude = x.MapLatitude.Value,
                MapLongitude = x.MapLongitude.Value,
                SymbolId = x.SymbolId.Value,
                LandmarkObjectStatus = x.Status,
                LandmarkObjectTypeId = x.LandmarkObjectTypeId,
                Name = x.Name,
                ObjectId = x.ObjectId,
                StreetAndNumberOrPoi = x.StreetAndNumberOrPoi,
                PostCode = x.PostCode,
                City = x.City,
                Notes = x.Notes,
                Documents = x
                    .LandmarkObjectDocuments.Where(d => d.HasMapAccess == hasMapAccess)
                    .Take(LandmarkObjectMarkerDocumentCount)
                    .Select(d =>
                        new LandmarkObjectMarkerDocumentDto
                        {
                            DocumentArchiveFileId = d.DocumentArchiveFileId,
                            FileExtension = d.Extension,
                            Name = d.Name,
                        })
                    .ToList()
            })
            .ToListAsync();
    }

    /// <summary>
    /// Unlike the marker query, this applies only the soft-delete filter, so objects without
    /// coordinates or a symbol are included.
    /// </summary>
    public async Task<List<LandmarkObject>> GetAll()
    {
        return await landmarkObjectRepository
            .GetMany(x => !x.DeleteDate.HasValue)
            .ToListAsync();
    }
}
