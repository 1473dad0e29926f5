/*
 * Builds the department receivers for a message addressed to all departments of one mission. After
 * the inherited DoesMatch check confirms the request is of the all-departments kind, two queries
 * run. One reads the departments the mission is shared with through its share configurations. The
 * other reads the mission's own main department. Both results get a localized prefix and are
 * merged into one list without repeated department IDs.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation
{
    
    internal class AllDepartmentsReceiversCreationStrategy 
        : BaseMessageReceiverCreationStrategy
    {
        
        [SuppressMessage("Reliability", "CA2007:Do not directly await a Task", Justification = "Not required in this context.")]
        public override async Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
        {
            ArgumentNullException.ThrowIfNull(createReceiversDto, nameof(createReceiversDto));
            // Rejects input that the matching subservice classifies as another receiver kind, so
            // this strategy never builds receivers for a request meant for a different strategy.
            if (!DoesMatch(createReceiversDto))
            {
                throw new ArgumentException(
                    $"Provided input information is not valid for message receviers creation strategy of type '{this.GetType().Name}'.)",
                    nameof(createReceiversDto));
            }

            // The prefix is always looked up for German culture, whatever the current thread
            // culture is, so every receiver text uses the same language.
            CultureInfo culture = new CultureInfo("de-DE");
            string prefix = this.localizationProvider.GetLocalizedValue("Message_ToAll", culture);

            // Departments the mission is shared with. Rows without a department station are
            // filtered out, which lets the projection read DepartmentStationId.Value. Each text is
            // the prefix, a colon and the station abbreviation.
            List<DepartmentMessageReceiverDto> departmentMissionReceivers = this.missionShareConfigurationRepository
                .GetAll()
                .AsNoTracking()
                .Include(x => x.DepartmentStation)
                .Where(x => x.MissionId == createReceiversDto.MissionId && x.DepartmentStationId.HasValue)
                .Select(x => new DepartmentMessageReceiverDto(
                    x.DepartmentStationId!.Value,
                    string.Format("{0}: {1}", prefix, x.DepartmentStation!.Abbreviation),
                    createReceiversDto.IsCC,
                    createReceiversDto.MissionId))
                .ToList();

            // Reads the main department station of the mission with this ID. A mission without one
            // contributes nothing to this list.
            List<DepartmentMessageReceiverDto> departmentReceivers = this.missionRepository
                .GetAll()
                .AsNoTracking()
                .Include(x => x.MainDepartmentStation)
                .Where(x => x.Id == createReceiversDto.MissionId && x.MainDepartmentStationId.HasValue)
                .Select(x => new DepartmentMessageReceiverDto(
                    x.MainDepartmentStationId!.Value,
                    string.Format("{0}: {1}", prefix, x.MainDepartmentStation!.Abbreviation),
                    createReceiversDto.IsCC,
                    createReceiversDto.MissionId))
                .ToList();

            // UnionBy keeps the first item for each DepartmentId, putting share-configuration
            // entries before the main department, and it also drops repeats inside each list. For
            // example, shared stations 3 and 5 with main station 5 give receivers 3 and 5. No
            // shares and no main station give an empty list.
            return departmentMissionReceivers.UnionBy(departmentReceivers, x => x.DepartmentId).ToList();
        }

        public AllDepartmentsReceiversCreationStrategy(
            IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
            ILocalizationProvider localizationProvider,
            IRepository<Mission> missionRepository): 
            base(messageReceiverTypeMatchingSubservice)
        {
            this.departmentStationRepository = departmentStationRepository;
            this.missionShareConfigurationRepository = missionShareConfigurationRepository;
            this.localizationProvider = localizationProvider;
            this.missionRepository = missionRepository;
        }

        public override MessageReceiverKindEnum ReceiverType { get; } = MessageReceiverKindEnum.AllDepartments;

        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;
        private readonly IRepository<Mission> missionRepository;
        private readonly ILocalizationProvider localizationProvider;
    }
}
