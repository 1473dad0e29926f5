/*
 * Produces the data object for an organogram area report. For a print request it checks the print
 * permission and loads one OrganogramArea with its mission, damages, resources and symbols, then
 * projects them into report DTOs. For dummy data it builds the same shape from generated values.
 * Both paths also assign the inherited Mission property next to the returned
 * AreaOverviewReportDto.
 */
using DevExpress.DataAccess.ObjectBinding;

using DomainModel.Entitites;

using DomainServices.Dto.Reports;

using Microsoft.Extensions.DependencyInjection;

using Bogus;

using Common.Enums.EntityEnums;
using Common.Exceptions;

using DomainModel.Common.Entities.Abstractions;

using Framework.DataAccess.DataContext.Repositories;

namespace Services.Reports.Internal.Subservices
{
    /// <summary>
    /// AreaReportDataSourceSubservice
    /// </summary>
    [HighlightedClass]
    public class AreaReportDataSourceSubservice : ReportDataSourceSubservice<AreaOverviewReportDto>
    {
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private Guid organogramId;

        /// <summary>
        /// PrintPermition
        /// </summary>
        public override PermissionRightsEnum PrintPermition { get => PermissionRightsEnum.Organogram_Print; }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider"></param>
        public AreaReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // With a null provider no repository is resolved, so only CreateReportDummyData can
            // run in that case.
            if (serviceProvider != null)
                organogramAreaRepository = serviceProvider.GetService<IRepository<DomainModel.Entitites.OrganogramArea>>();
        }

        /// <summary>
        /// CreateReportDataSource
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        /// <exception cref="ForbiddenOperationException"></exception>
        public override AreaOverviewReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            // Null parameters and a failed CanPrint check both end in ForbiddenOperationException,
            // so no data is loaded without the print permission.
            if (parameters != null)
                if (CanPrint())
                {
                    // The key is looked up as the lower-cased literal "organogramid". A missing
                    // key throws KeyNotFoundException, and a value that is not a GUID throws
                    // FormatException. Despite its name, the value is used as the OrganogramArea
                    // id.
                    var organogramAreaId = new Guid(parameters["organogramId".ToLower()]);
                    // Blocks on the asynchronous load because the overridden method is
                    // synchronous; failures arrive wrapped in AggregateException.
                    return GetReportData(organogramAreaId).Result;
                }
                else
                    throw new ForbiddenOperationException();
            else
                throw new ForbiddenOperationException();
        }

        private async Task<AreaOverviewReportDto> GetReportData(Guid organogramAreaId)
        {
            // The include paths load the navigation properties read below, namely mission, damage
            // symbols, resource symbols and each resource's nominal counts.
            var entity = await organogramAreaRepository.GetSingleByIdAsync(organogramAreaId, includePropertyPaths: new[] { "MissionResources", "Mission", "Damages", "Damages.Symbol", "Damages", "Symbol", "MissionResources.Symbol", "MissionResources.Resource" });

            Mission = entity.Mission;

            // A damage without a count is reported as 0.
            var damages = entity.Damages.Select(a => new OrganogramAreaDamageReportDto()
            {
                Symbol = a.Symbol.Image,
                Count = a.Count ?? 0
            }).ToList();

            // Each actual count falls back to the resource's nominal count when unset. For
            // example, ActualStaffCount null with NominalStaffCount 8 gives ActualStaff 8, while
            // an explicit 0 stays 0.
            var resources = entity.MissionResources.Select(a => new OrganogramAreaResourceReportDto()
            {
                Name = a.Name,
                Symbol = a.Symbol.Image,
                ActualResourceLeader = a.ActualResourceLeaderCount ?? a.Resource.NominalResourceLeaderCount,
                ActualGroupLeader = a.ActualGroupLeaderCount ?? a.Resource.NominalGroupLeaderCount,
                ActualStaff = a.ActualStaffCount ?? a.Resource.NominalStaffCount,
                ActualSCBACount = a.ActualScbaCount ?? a.Resource.NominalScbaCount
            }).ToList();

            var organogramArea = new List<OrganogramAreaReportDto>();

            // The area itself becomes a one-element list. ResourcesSum adds the leader, group
            // leader and staff counts, for example 1 + 2 + 6 = 9. The SCBA count for this row is
            // fixed at 0 rather than summed from resources.
            organogramArea.Add(new OrganogramAreaReportDto()
            {
                Id = entity.Id,
                Abbreviation = entity.Abbreviation,
                Name = entity.Name,
                LeadingResourceName = entity.Leader,
                ActualResourceLeader = entity.ActualResourceLeader,
                ActualGroupLeader = entity.ActualGroupLeader,
                ActualStaff = entity.ActualStaff,
                ActualSCBACount = 0,
                ResourcesSum = entity.ActualResourceLeader + entity.ActualGroupLeader + entity.ActualStaff,
                RadioCallName = entity.RadioCall,
                RadioChannelName = entity.RadioChannel,
                PhoneNumber = entity.PhoneNumber,
                Fax = entity.Fax,
                EmailAddress = entity.Email,
                Description = entity.Description,
                Symbol = entity.Symbol.Image
            });

            var result = new AreaOverviewReportDto()
            {
                Damages = damages,
                OrganogramArea = organogramArea,
                Resources = resources
            };

            return result;
        }

        /// <summary>
        /// Create dummy data.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public override AreaOverviewReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            // The dummy path reads no parameters and performs no permission check. It mirrors the
            // real shape with one generated area, ten damages and ten resources.
            var missionFaker = new DefaultFaker<Mission>();
            var mission = missionFaker.Generate();
            // The generated mission's category is forced to MissionCategoryEnum.Mission, whatever
            // the faker produced.
            mission.MissionCategory = Common.Enums.EntityEnums.MissionCategoryEnum.Mission;
            Mission = mission;

            var damagesFaker = new DefaultFaker<OrganogramAreaDamageReportDto>();
            var damages = damagesFaker.Generate(10);

            var resourcesFaker = new DefaultFaker<OrganogramAreaResourceReportDto>();
            var resources = resourcesFaker.Generate(10);

            var organogramAreasFaker = new DefaultFaker<OrganogramAreaReportDto>();
            // Generate(1) keeps the one-area shape that GetReportData returns.
            var organogramArea = organogramAreasFaker.Generate(1);


            var result = new AreaOverviewReportDto()
            {
                Damages = damages,
                OrganogramArea = organogramArea,
                Resources = resources
            };

            return result;
        }
    }
}
