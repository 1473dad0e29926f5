/*
 * Gives clients a paged, searchable list of landmark objects and access to their documents. Get
 * builds one query from the request filters, narrows it through the share service, then counts it.
 * It pages the query and projects it to contracts in the database, and only then adds localized
 * status and type texts in memory. The document actions hand off to the document service, one
 * listing a landmark object's documents and one streaming a single file by its id.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/landmark-objects")]
    [ApiController]
    [ApiVersion("1.0")]
    public class LandmarkObjectControllerMobile : Base.BaseRestApiController
    {
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILandmarkObjectShareService shareService;
        private readonly ILandmarkObjectDocumentService documentService;
        public LandmarkObjectControllerMobile(
            IRepository<LandmarkObject> repo,
            ILocalizationProvider localizationProvider,
            ILandmarkObjectShareService shareService,
            ILandmarkObjectDocumentService documentService)
        {
            landmarkObjectRepository = repo;
            this.localizationProvider = localizationProvider;
            this.shareService = shareService;
            this.documentService = documentService;
        }
        [Authorize]
        [HttpGet]
        public async Task<GetLandmarkObjectsContract> Get([FromQuery] GetLandmarkObjectsRequest req)
        {
            // A missing (zero) page size becomes 250 and a zero page becomes 1. The 500 cap is
            // checked after the default, so 600 turns into 500 while 0 turns into 250.
            if (req.PageSize == 0) req.PageSize = 250;
            if (req.Page == 0) req.Page = 1;
            if (req.PageSize > 500) req.PageSize = 500;

            var efDbSet = landmarkObjectRepository.GetAll();
            var query = efDbSet.AsQueryable();
            // A single search term is matched as a substring against name, abbreviation, street,
            // city and post code, and a hit in any of them keeps the row.
            if (!string.IsNullOrEmpty(req.Search))
                query = query.Where(x => x.Name.Contains(req.Search) || x.Abbreviation.Contains(req.Search) || x.StreetAndNumberOrPoi.Contains(req.Search) || x.City.Contains(req.Search) || x.PostCode.Contains(req.Search));
            if (req.LandmarkObjectTypeId.HasValue)
                query = query.Where(x => x.LandmarkObjectTypeId == req.LandmarkObjectTypeId);
            // ObjectId matches either the stored ObjectId or the auto id as text, so "42" finds
            // both ObjectId "42" and ObjectAutoId 42.
            if (!string.IsNullOrEmpty(req.ObjectId))
                query = query.Where(x => x.ObjectId == req.ObjectId || x.ObjectAutoId.ToString() == req.ObjectId);
            if (req.ObjectAutoId.HasValue)
                query = query.Where(x => x.ObjectAutoId == req.ObjectAutoId);
            // Sharing is applied before counting and paging, so the totals and pages cover only
            // the rows left after this filter.
            query = shareService.FilterByShare(query);
            var totalCount = await query.CountAsync();
            // Example: 501 rows at page size 250 give 501/250 = 2.004, rounded up to 3 pages. With
            // 0 rows totalPages is 0, so hasNextPage is false.
            var totalPages = (int)Math.Ceiling(totalCount / (double)req.PageSize);
            var hasNextPage = req.Page < totalPages;
            var hasPreviousPage = req.Page > 1;
            // Page 3 at size 250 skips 500 rows and takes the next 250.
            query = query.Skip((req.Page - 1) * req.PageSize).Take(req.PageSize);
            // The projection runs in the database, and ObjectSystemType is read through the
            // LandmarkObjectType navigation without loading the whole entity.
            var landmarkObjects = await query.Select(s => new LandmarkObjectRestApiContract
            {
                Id = s.Id,
                Abbreviation = s.Abbreviation,
                City = s.City,
                Email = s.Email,
                Fax = s.Fax,
                LandmarkObjectTypeId = s.LandmarkObjectTypeId,
                MapLatitude = s.MapLatitude,
                MapLongitude = s.MapLongitude,
                MapAddress = s.MapAddress,
                Name = s.Name,
                ObjectId = s.ObjectId,
                ObjectAutoId = s.ObjectAutoId,
                OperatingFileNumber = s.OperatingFileNumber,
                Phone = s.Phone,
                PostCode = s.PostCode,
                StreetAndNumberOrPoi = s.StreetAndNumberOrPoi,
                ObjectStatus = s.Status,
                Notes = s.Notes,
                ExternalId = s.ExternalId,
                ObjectSystemType = s.LandmarkObjectType.SystemType
            }).ToListAsync();
            // Localization runs on the materialized list because the provider cannot be translated
            // into SQL.
            foreach (var lo in landmarkObjects)
            {
                // A failed lookup is swallowed, which leaves that object's status and type texts
                // unset instead of failing the whole page.
                try
                {
                    lo.ObjectStatusText = localizationProvider.GetLocalizedValue(lo.ObjectStatus.GetTranslationKey());
                    lo.ObjectSystemTypeText = localizationProvider.GetLocalizedValue(lo.ObjectSystemType.GetTranslationKey());
                }
                catch (Exception)
                {
                }
            }
            var result = new GetLandmarkObjectsContract
            {
                LandmarkObjects = landmarkObjects,
                TotalCount = totalCount,
                Page = req.Page,
                PageSize = req.PageSize,
                TotalPages = totalPages,
                HasNextPage = hasNextPage,
                HasPreviousPage = hasPreviousPage
            };
            return result;
        }

        /// <summary>
        /// The id in this route is the landmark object's, and the document service alone decides
        /// what the contract holds.
        /// </summary>
        [Authorize]
        [HttpGet("{id:Guid}/documents")]
        public async Task<GetLandmarkObjectDocumentContract> GetDocument(Guid id)
        {
            return await documentService.Get(id);
        }

        /// <summary>
        /// The id in this route is a file id, and the service's content, MIME type and name become
        /// the file response.
        /// </summary>
        [Authorize]
        [HttpGet("documents/{id:Guid}/download")]
        public async Task<IActionResult> DownloadDocument(Guid id)
        {
            var result = await documentService.DownloadFile(new FileLocationContract { FileId = id });
            return File(result.Content, result.MimeType, result.Name);
        }
    }
}
