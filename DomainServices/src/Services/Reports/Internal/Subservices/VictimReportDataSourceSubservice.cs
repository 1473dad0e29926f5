/*
 * Builds the data source for a report that lists all victims of one mission. After the permission
 * check, it loads the mission into the inherited Mission property. It then queries that mission's
 * victims that have no delete date, together with sector, transport resource, hospital name and
 * destination. Each row is mapped to a VictimItemReportDto carrying a culture-formatted creation
 * date, a formatted destination name, and localized gender, transport type and triage texts. The
 * dummy path returns twenty faked items under a fake mission.
 */
using Bogus;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class VictimReportDataSourceSubservice : ReportDataSourceSubservice<VictimReportDto>
    {
        private readonly IRepository<Victim> victimRepository;
        private readonly IRepository<Mission> missionRepository;
        private readonly ILocalizationProvider localizationProvider;
        private readonly IVictimDestinationNameFormatterService victimDestinationNameFormatterService;
        private Guid missionId;
        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Victims_Print;
        public VictimReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // A null provider leaves every dependency unset. CreateReportDummyData uses none of
            // them.
            if (serviceProvider != null)
            {
                // GetService returns null instead of throwing when no mission repository is
                // registered, unlike the GetRequiredService calls below.
                missionRepository = serviceProvider.GetService<IRepository<Mission>>();
                victimRepository = serviceProvider.GetRequiredService<IRepository<Victim>>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
                victimDestinationNameFormatterService = serviceProvider.GetRequiredService<IVictimDestinationNameFormatterService>();
            }
        }
        public override VictimReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (
                parameters != null &&
                CanPrint()
            )
            {
                // Expects the key "missionid", which is the lowercased variable name. A missing
                // key or a value that is not a Guid throws before any data is read.
                Guid missionId = new Guid(parameters[nameof(missionId).ToLower()]);
                return GetVictimData(missionId).Result;
            }
            else
            {
                throw new Common.Exceptions.ForbiddenOperationException();
            }
        }
        private async Task<VictimReportDto> GetVictimData(Guid missionId)
        {
            // Mission stays null when no mission has this id. The victim query below still runs.
            Mission = missionRepository.GetFirstOrDefault(m => m.Id == missionId);
            // Only this mission's victims without a delete date are selected. The projection also
            // pulls in the hospital name and destination, and ToList runs the query once, before
            // any formatting or localization, which then happen in memory.
            var dataForReport = victimRepository.GetMany(a => a.MissionId == missionId && a.DeleteDate == null).
                       Include(a => a.Sector).
                       Include(a => a.TransportResource).
            Select(v => new
            {
                Victim = v,
                LandmarkObjectHospitalName = v.Hospital.Name,
                Destination = v.Destination
            }).ToList();

            // Sector fields are null when a victim has no sector. A missing gender or transport
            // type gives empty text. Triage is localized without a null check.
            var victims = dataForReport.Select(v => new VictimItemReportDto
            {
                DateStringToReport = DateTimeHelper.FormatDateTime(v.Victim.DateCreated, localizationProvider.GetUiCulture()),
                Destination = victimDestinationNameFormatterService.GetDestinationName(v.Destination, v.LandmarkObjectHospitalName),
                Prefix = v.Victim.NumberPrefix,
                Sector = v.Victim.Sector?.Name,
                SectorAbbreviation = v.Victim.Sector?.Abbreviation,
                VictimNo = v.Victim.Number.ToString(),
                VictimGenderText = v.Victim.GenderEnum != null ? localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(v.Victim.GenderEnum)) : string.Empty,
                VictimLocationText = v.Victim.CurrentMapAddress,
                VictimName = v.Victim.FirstName,
                VictimSurname = v.Victim.LastName,
                HomeAdress = v.Victim.HomeAddress,
                MapAdress = v.Victim.MapAddress,
                IsIntensiveCare = v.Victim.IsICUNeeded,
                TransportResource = v.Victim.TransportResource,
                TransportTypeAsString = v.Victim.TransportTypeEnum != null ? localizationProvider.GetLocalizedValue(new EnumContract<VictimTransportTypeEnum>(v.Victim.TransportTypeEnum.Value).TranslationKey) : "",

                VictimTriageText = localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(v.Victim.TriageEnum))
            }).ToList();

            return new VictimReportDto()
            {
                Victims = victims
            };
        }
        public override VictimReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var dummyMission = missionFaker.Generate();
            dummyMission.MissionCategory = MissionCategoryEnum.Mission;
            Mission = dummyMission;

            var victimsReportFaker = new DefaultFaker<VictimItemReportDto>();
            // Twenty faked victim rows make up the sample list. The parameters play no part in it.
            var victims = victimsReportFaker.Generate(20);


            return new VictimReportDto()
            {
                Victims = victims
            };
        }
    }


}
