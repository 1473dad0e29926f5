/*
 * Builds the manager-facing list of landmark objects and the option lists for its filter panel.
 * Both public queries start from non-deleted objects and pass them through the share service
 * before anything else. GetList then applies every filter that accepts the search contract, sorts
 * by the requested column or by newest first, and projects each row with the site's landmark
 * settings and the localization provider. GetFilters collects the distinct non-empty text values
 * per column, plus types, categories and special equipment.
 */
using Common.Enums;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Repositories.Filters;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement
{
    public class LandmarkObjectService : ILandmarkObjectService
    {
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;
        private readonly IRepository<LandmarkObjectCategory> landmarkObjectCategoryRepository;
        /// <summary>
        /// Every filter here is offered the search contract. Only those whose IsAppliable returns
        /// true change the query, in the order this sequence yields them.
        /// </summary>
        private readonly IEnumerable<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>> filters;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILandmarkObjectShareService shareService;
        private readonly ISpecialEquipmentService specialEquipmentService;

        public LandmarkObjectService(IRepository<LandmarkObject> landmarkObjectRepository, IRepository<LandmarkObjectType> landmarkObjectTypeRepository, IEnumerable<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>> filters, ISiteSettingsProvider siteSettingsProvider, ILocalizationProvider localizationProvider, ILandmarkObjectShareService shareService, ISpecialEquipmentService specialEquipmentService, IRepository<LandmarkObjectCategory> landmarkObjectCategoryRepository)
        {
            this.landmarkObjectRepository = landmarkObjectRepository;
            this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
            this.filters = filters;
            this.siteSettingsProvider = siteSettingsProvider;
            this.localizationProvider = localizationProvider;
            this.shareService = shareService;
            this.specialEquipmentService = specialEquipmentService;
            this.landmarkObjectCategoryRepository = landmarkObjectCategoryRepository;
        }

        public async Task<List<ManagerLandmarkObjectContract>> GetList(GetLandmarkObjectSearchContract searchContract)
        {
            // The includes load the type, symbol and shares with their department stations, which
            // the contract built further down is given through each entity.
            var landmarkObjects = landmarkObjectRepository.GetAll()
                .Include(x => x.LandmarkObjectType)
                .Include(x => x.Symbol)
                .Include(x => x.LandmarkObjectShares)
                .ThenInclude(c => c.DepartmentStation)
                .Where(x => x.DeleteDate == null);
            // Share filtering runs before the search filters, so those filters and the sort only
            // ever see rows that survive FilterByShare.
            landmarkObjects = shareService.FilterByShare(landmarkObjects);

            // The settings are read once per call and reused by both the sort mapping and the
            // projection, so the two see the same values.
            var settings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

            landmarkObjects = FilterLandmarkObjects(searchContract, landmarkObjects);

            landmarkObjects = OrderObjects(searchContract, landmarkObjects, settings);

            // Nothing reaches the database until this ToListAsync. The includes, share filter,
            // search filters and ordering all run as one query.
            var result = await landmarkObjects
                .Select(x => new ManagerLandmarkObjectContract(x, settings, localizationProvider))
                .ToListAsync();

            return result;
        }

        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            // The name must match exactly, and the first row found wins when several share it. The
            // result is null when none match.
            var landmarkObject = await landmarkObjectRepository.GetFirstOrDefaultAsync(u => u.Name == name);
            return landmarkObject?.Id;
        }

        public bool Any(Guid id) => landmarkObjectRepository.Any(x => x.Id == id);

        public async Task<GetLandmarkObjectListFiltersContract> GetFilters()
        {
            var landmarkObjects = landmarkObjectRepository.GetMany(x => x.DeleteDate == null);
            landmarkObjects = shareService.FilterByShare(landmarkObjects);
            // Only the six text columns are selected, so the value lists below are built in memory
            // from a narrow projection instead of full entities.
            var objectSearch = await landmarkObjects
                .Select(x => new
                {
                    x.Abbreviation,
                    x.City,
                    x.ObjectId,
                    x.PostCode,
                    x.Name,
                    Address = x.StreetAndNumberOrPoi
                })
                .ToListAsync();

            var abbreviations = GetListOfFilterValues(objectSearch.Select(x => x.Abbreviation));
            var cities = GetListOfFilterValues(objectSearch.Select(x => x.City));
            var objectIds = GetListOfFilterValues(objectSearch.Select(x => x.ObjectId));
            var postCodes = GetListOfFilterValues(objectSearch.Select(x => x.PostCode));
            var names = GetListOfFilterValues(objectSearch.Select(x => x.Name));
            var addresses = GetListOfFilterValues(objectSearch.Select(x => x.Address));

            // Types and categories come from their own tables, filtered only by their own delete
            // dates. They do not depend on which objects pass the share filter.
            var types = await GetLandmarkObjectTypes();
            var equipment = specialEquipmentService.GetAll();
            var categories = await GetLandmarkObjectCategories();

            return new GetLandmarkObjectListFiltersContract
            {
                Abbreviations = abbreviations,
                Cities = cities,
                ObjectIds = objectIds,
                PostCodes = postCodes,
                Types = types,
                Names = names,
                Addresses = addresses,
                Equipment = equipment,
                Categories = categories
            };
        }
        /// <summary>
        /// Null and empty strings are dropped, but whitespace-only values are kept. Duplicates are
        /// removed with the default case-sensitive string comparison, so "Oslo", "", null, "Oslo",
        /// "oslo" yields "Oslo" and "oslo".
        /// </summary>
        private List<string> GetListOfFilterValues(IEnumerable<string> collection) => collection.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

        private async Task<List<BaseEntityContract>> GetLandmarkObjectCategories() => await landmarkObjectCategoryRepository.GetAll()
                .Where(q => q.DeleteDate == null)
                .Select(x => new BaseEntityContract
                {
                    Id = x.Id,
                    Name = x.Name
                })
                .ToListAsync();

        /// <summary>
        /// Each type name goes through GetName with the localization provider, so the names offered
        /// as filter options are whatever that method returns for the current provider.
        /// </summary>
        private async Task<List<BaseEntityContract>> GetLandmarkObjectTypes() => await landmarkObjectTypeRepository.GetAll()
                .Where(q => q.DeleteDate == null)
                .Select(x => new BaseEntityContract
                {
                    Id = x.Id,
                    Name = x.GetName(localizationProvider)
                })
                .ToListAsync();

        /// <summary>
        /// Aggregate folds the applicable filters over the query, each wrapping the result of the
        /// previous one. If no filter applies, the incoming query is returned unchanged.
        /// </summary>
        private IQueryable<LandmarkObject> FilterLandmarkObjects(GetLandmarkObjectSearchContract searchContract, IQueryable<LandmarkObject> missions) =>
            filters
                .Where(filter => filter.IsAppliable(searchContract))
                .Aggregate(missions, (current, filter) => filter.Apply(current, searchContract));

        private IQueryable<LandmarkObject> OrderObjects(GetLandmarkObjectSearchContract searchContract, IQueryable<LandmarkObject> objects, LandmarkObjectSettings settings)
        {
            // With an explicit column, the lookup throws KeyNotFoundException for any enum value
            // absent from the mapping. A missing SortDirection falls back to the enum's default
            // value.
            if (searchContract.SortColumn.HasValue)
            {
                var orderByColumn = GetOrderByMapping(settings)[searchContract.SortColumn.Value];
                objects = objects.OrderBy(orderByColumn, searchContract.SortDirection.GetValueOrDefault());
            }
            else
            {
                // Without a sort column, the newest objects by creation date come first.
                objects = objects.OrderByDescending(d => d.DateCreated);
            }

            return objects;
        }

        /// <summary>
        /// The mapping is rebuilt on each call because the ObjectId entry captures the settings
        /// passed in.
        /// </summary>
        private Dictionary<LandmarkObjectFilterSortColumn, Expression<Func<LandmarkObject, object>>> GetOrderByMapping(LandmarkObjectSettings settings)
        {
            return new Dictionary<LandmarkObjectFilterSortColumn, Expression<Func<LandmarkObject, object>>>
            {
                { LandmarkObjectFilterSortColumn.ObjectId, x => settings.AreObjectIdsAutoGenerated ? x.ObjectAutoId : x.ObjectId },
                { LandmarkObjectFilterSortColumn.Abbreviation, x => x.Abbreviation },
                { LandmarkObjectFilterSortColumn.Name, x => x.Name },
                { LandmarkObjectFilterSortColumn.PostCode, x => x.PostCode },
                { LandmarkObjectFilterSortColumn.City, x => x.City },
                { LandmarkObjectFilterSortColumn.Address, x => x.StreetAndNumberOrPoi },
                { LandmarkObjectFilterSortColumn.Type, x => x.LandmarkObjectType.Name },
                { LandmarkObjectFilterSortColumn.DateModified, x => x.DateModified },
                { LandmarkObjectFilterSortColumn.Status, x => x.Status }
            };
        }
    }
}
