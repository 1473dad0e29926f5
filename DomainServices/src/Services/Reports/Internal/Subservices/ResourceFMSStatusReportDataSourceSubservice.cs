/*
 * Builds the data object for a report of the FMS status timestamps and staffing of one mission's
 * resources. CreateReportDataSource checks the parameters and print rights and parses the mission
 * id. GetData then stores the mission in the inherited Mission property and turns each resource
 * returned by the FMS subservice into one report row. CreateReportDummyData fills the same shape
 * with faked data and never touches the repository or subservice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class ResourceFMSStatusReportDataSourceSubservice : ReportDataSourceSubservice<ResourceFMSStatusReportDto>
    {
        private readonly IResourceFMSSubservice resourceFMSSubservice;

        private readonly IRepository<Mission> missionReository;

        private readonly ILocalizationProvider localizationProvider;
        private Guid missionId;

        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Mission_Print;

        /// <summary>
        /// With a null provider the constructor leaves every collaborator field null.
        /// </summary>
        public ResourceFMSStatusReportDataSourceSubservice(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                this.missionReository = serviceProvider.GetService<IRepository<Mission>>()!;
                this.resourceFMSSubservice = serviceProvider.GetRequiredService<IResourceFMSSubservice>();
                localizationProvider = serviceProvider.GetService<ILocalizationProvider>();
            }
        }

        /// <summary>
        /// A null dictionary or a failed CanPrint check both end in ForbiddenOperationException.
        /// </summary>
        public override ResourceFMSStatusReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && CanPrint())
            {
                // The key is lowercased, so the dictionary must hold the key "missionid". A
                // missing key or text that is not a GUID throws instead of reaching the forbidden
                // branch.
                var missionId = new Guid(parameters["missionId".ToLower()]);

                // The async GetData is waited on through Result, because this override returns the
                // report object itself rather than a task.
                return GetData(missionId).Result;
            }
            throw new ForbiddenOperationException();
        }

        private async Task<ResourceFMSStatusReportDto> GetData(Guid missionId)
        {
            // Mission is set before the items are built, and it stays null when no mission has
            // this id.
            Mission = missionReository.GetFirstOrDefault(m => m.Id == missionId);

            var resourceFMSItems = await resourceFMSSubservice.GetResourcesFMS(new() { MissionId = missionId }, null);

            var dto = new ResourceFMSStatusReportDto
            {
                Items = resourceFMSItems.Select(resourceFMS => 
                {
                    // Each count falls back to its nominal value on its own: an actual staff count
                    // of 4 with a nominal count of 6 gives 4, and an actual count of null gives 6.
                    // isNominal is true only when all four actual counts are null, so a row can
                    // mix actual and nominal columns while isNominal is false.
                    var item = new ResourceFMSStatusReportItemDto
                    {
                        Name = resourceFMS.Name,
                        ResourceLeader = resourceFMS.ActualResourceLeaderCount ?? resourceFMS.NominalResourceLeaderCount,
                        GroupLeader = resourceFMS.ActualGroupLeaderCount ?? resourceFMS.NominalGroupLeaderCount,
                        Staff = resourceFMS.ActualStaffCount ?? resourceFMS.NominalStaffCount,
                        SCBA = resourceFMS.ActualScbaCount ?? resourceFMS.NominalScbaCount,
                        isNominal = resourceFMS.ActualScbaCount == null && resourceFMS.ActualGroupLeaderCount == null && resourceFMS.ActualResourceLeaderCount == null && resourceFMS.ActualStaffCount == null,
                        FMSStatusAlarmed = resourceFMS.FormatTimestamp(resourceFMS.FMSStatusAlarmed),
                        FMSStatusArrived = resourceFMS.FormatTimestamp(resourceFMS.FMSStatusArrived),
                        FMSStatusFinished = resourceFMS.FormatTimestamp(resourceFMS.FMSStatusFinished),
                        FMSStatusMarch = resourceFMS.FormatTimestamp(resourceFMS.FMSStatusMarch),
                        FMSStatusStation = resourceFMS.FormatTimestamp(resourceFMS.FMSStatusStation),
                        FMSStatusAlarmedDateTime = DateTimeHelper.FormatDateTime(resourceFMS.FMSStatusAlarmed, this.localizationProvider.GetUiCulture()),
                        FMSStatusArrivedDateTime = DateTimeHelper.FormatDateTime(resourceFMS.FMSStatusArrived, this.localizationProvider.GetUiCulture()),
                        FMSStatusFinishedDateTime = DateTimeHelper.FormatDateTime(resourceFMS.FMSStatusFinished, this.localizationProvider.GetUiCulture()),
                        FMSStatusMarchDateTime = DateTimeHelper.FormatDateTime(resourceFMS.FMSStatusMarch, this.localizationProvider.GetUiCulture()),
                        FMSStatusStationDateTime = DateTimeHelper.FormatDateTime(resourceFMS.FMSStatusStation, this.localizationProvider.GetUiCulture())
                    };
                    return item;
                }).ToList()
            };
            return dto;
        }

        /// <summary>
        /// The parameters are ignored, and every value comes from fakers.
        /// </summary>
        public override ResourceFMSStatusReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var defaultFaker = new DefaultFaker<Mission>();
            var mission = defaultFaker.Generate();
            // The faked mission's category is overwritten, so the dummy report always describes a
            // mission of category Mission.
            mission.MissionCategory = MissionCategoryEnum.Mission;
            Mission = mission;

            var missionStaffCountFaker = new DefaultFaker<ResourceFMSStatusReportItemDto>();
            // Ten fake rows are generated directly as report item DTOs.
            var items = missionStaffCountFaker.Generate(10);

            var dto = new ResourceFMSStatusReportDto()
            {
                Items = items
            };
            return dto;
        }
    }
}
