/*
 * Stores and updates victim records for the current session's mission and lists their number
 * identifiers, skipping soft-deleted rows. Add and Edit share one flow: the mission id from the
 * user session replaces the contract's, a shared data context and a transaction are opened, and
 * age fields are derived from the date of birth. They then persist the victim, record a marker
 * history entry and publish a synchronization event before notifying clients. Edit loads the
 * existing victim and applies the contract to it, while Add assigns the next victim number when
 * none is supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common;
using Common.Exceptions;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Victims;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Victims;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Victims;
using IVictimService = DomainServices.Interfaces.Administration.Victims.IVictimService;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Victims
{
    public class VictimService : IVictimService
    {
        private readonly IRepository<Victim> victimRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IVictimSynchronizationSubservice synchronizationSubservice;
        private readonly IVictimClientNotifier victimClientNotifier;
        private readonly IVictimNumberSubservice victimNumberSubservice;
        private readonly IAgeCalculationSubservice ageCalculationSubservice;
        /// <summary>
        /// Supplies the mission id that Add and Edit write over any mission id sent in the
        /// contract.
        /// </summary>
        private readonly IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider;
        private readonly IVictimMarkerSubservice victimMarkerSubservice;

        public VictimService(
            IRepository<Victim> victimRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IVictimSynchronizationSubservice synchronizationSubservice,
            IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider,
            IVictimNumberSubservice victimNumberSubservice,
            IVictimClientNotifier victimClientNotifier,
            IAgeCalculationSubservice ageCalculationSubservice,
            IVictimTriageHistoryService victimTriageHistoryService,
            IVictimMarkerSubservice victimMarkerSubservice
            )
        {
            this.victimRepository = victimRepository;
            this.dataContextProvider = dataContextProvider;
            this.synchronizationSubservice = synchronizationSubservice;
            this.currentRoleAndMissionProvider = currentRoleAndMissionProvider;
            this.victimNumberSubservice = victimNumberSubservice;
            this.victimClientNotifier = victimClientNotifier;
            this.ageCalculationSubservice = ageCalculationSubservice;
            this.victimMarkerSubservice = victimMarkerSubservice;
        }


        /// <summary>
        /// Projects each non-deleted victim to its id plus a prefix-and-number pair; for example,
        /// prefix "A" and number 12 give the values ["A", "12"]. AsNoTracking suits this read-only
        /// projection.
        /// </summary>
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            var response = await GetAll()
                .AsNoTracking().Select(x => new UniqueValueContract(x.Id, new List<string> { x.NumberPrefix, x.Number.ToString() }))
                .ToListAsync();

            return response;
        }



        /// <inheritdoc />
        public async Task<AddOperationResultContract> Add(AddEditVictimContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            // Precondition: the session must have a current mission, since MissionId.Value is read
            // further down and a null here makes that read throw.
            contract.MissionId = currentRoleAndMissionProvider.GetCurrentMissionId();

            // The shared data scope is opened before the transaction, so with using declarations
            // the transaction scope is disposed first and the data scope last.
            using var dataScope = dataContextProvider.CreateSharedDataContextScope();

            await using var transactionScope = dataContextProvider.CreateTransactionScope();

            // A caller-supplied number is kept as is; only a missing one is generated, per prefix
            // within the mission, after the transaction has been opened.
            if (!contract.Number.HasValue)
            {
                contract.Number = victimNumberSubservice.GetNextVictimNumber(contract.NumberPrefix, contract.MissionId.Value);
            }

            var victim = contract.GetEntity();

            // Age comes from the date of birth, and the age category comes from that age. The
            // combined gender-age category is set only when both a gender and an age category
            // exist, so without a gender it stays as GetEntity left it.
            if (contract.DateOfBirth.HasValue == true)
            {
                victim.Age = ageCalculationSubservice.CalculateAge(contract.DateOfBirth!.Value);
                victim.AgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromAge(victim.Age!.Value);
                if (victim.GenderEnum.HasValue == true && victim.AgeEnum.HasValue == true)
                {
                    victim.GenderAgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromVictimAgeEnumAndGenderEnum(victim.AgeEnum!.Value, victim.GenderEnum!.Value);
                }
            }

            // The triage date is stamped with the current UTC time whenever the contract carries a
            // triage value, not only when that value changes.
            if (contract.Triage.HasValue == true)
            {
                victim.TriageDate = DateTime.UtcNow;
            }

            await victimRepository.AddAsync(victim);

            // Runs after AddAsync so that the entry refers to the saved victim's id.
            await victimMarkerSubservice.AddMarkerHistoryEntryAsync(victim.Id, true);

            //After editing / creating synchronize everybody
            await this.synchronizationSubservice.PublishAddEditSingleVictimEvent(contract, victim.Id, contract.MissionId.Value, victim.DateCreated, victim.SiteId, SynchronizationEventType.Mission_Victim_Edit);
            // The synchronization event is published inside the transaction, and client
            // notification waits until after the commit, so clients are only told about data that
            // has been committed.
            await transactionScope.CommitAsync();

            await victimClientNotifier.VictimsChanged(
            new DomainModel.ChangeEvents.VictimChangedEvent
            {
                MissionId = contract.MissionId.Value,
                ActionType = ActionTypeEnum.Add,
                VictimIds = [victim.Id]
            });

            // Reports success with the new victim's id and an empty message.
            return new AddOperationResultContract(victim.Id, true, "");
        }


        /// <inheritdoc />
        public async Task<OperationResultContract> Edit(AddEditVictimContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            contract.MissionId = currentRoleAndMissionProvider.GetCurrentMissionId();

            using var dataScope = dataContextProvider.CreateSharedDataContextScope();

            await using var transactionScope = dataContextProvider.CreateTransactionScope();

            // A null contract id falls back to the type's default value. The include path is built
            // with nameof, so the related extended properties and their Property navigation are
            // loaded, and renaming either member updates the path.
            var victim = await victimRepository
                .GetSingleByIdAsync(contract.Id.GetValueOrDefault(), nameof(DomainModel.Entitites.Victim.ExtendedProperties) + "." + nameof(global::Entitites.EntityExtendedProperty.Property));

            // Applies the contract's values to the loaded entity in place; the method's return
            // value is not used here.
            contract.GetEntity(victim);

            if (contract.Triage.HasValue == true)
            {
                victim.TriageDate = DateTime.UtcNow;
            }

            // Same derivation as in Add, so an edited date of birth recalculates age and both
            // categories.
            if (contract.DateOfBirth.HasValue == true)
            {
                victim.Age = ageCalculationSubservice.CalculateAge(contract.DateOfBirth!.Value);
                victim.AgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromAge(victim.Age!.Value);
                if (victim.GenderEnum.HasValue == true && victim.AgeEnum.HasValue)
                {
                    victim.GenderAgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromVictimAgeEnumAndGenderEnum(victim.AgeEnum!.Value, victim.GenderEnum!.Value);
                }
            }

            // Edits stamp DateModified in UTC, and DateCreated is left as loaded; it is passed on
            // in the synchronization event.
            victim.DateModified = DateTime.UtcNow;

            await victimRepository.UpdateAsync(victim);


            await victimMarkerSubservice.AddMarkerHistoryEntryAsync(victim.Id, true);

            //After editing / creating synchronize everybody
            await this.synchronizationSubservice.PublishAddEditSingleVictimEvent(contract, victim.Id, contract.MissionId.Value, victim.DateCreated, victim.SiteId, SynchronizationEventType.Mission_Victim_Edit);

            await victimClientNotifier.VictimsChanged(
                new DomainModel.ChangeEvents.VictimChangedEvent
                {
                    MissionId = contract.MissionId.Value,
                    ActionType = ActionTypeEnum.Add,
                    VictimIds = [victim.Id]
                });

            // The commit comes after the synchronization publish and the client notification.
            await transactionScope.CommitAsync();

            return new AddOperationResultContract(victim.Id, true, "");
        }

        /// <summary>
        /// Rejects a contract whose mission id is missing or Guid.Empty, using a translated client
        /// message keyed to the MissionId member.
        /// </summary>
        private async Task Validate(AddEditVictimContract contract)
        {
            if (contract.MissionId == null || contract.MissionId == Guid.Empty)
            {
                throw new ValidationErrorException(new ValidationError { MemberName = nameof(contract.MissionId), ClientMessage = new TranslatedClientMessage("VictimForm_InvalidMissionId") });
            }
        }

        /// <summary>
        /// Soft-delete filter: only victims without a DeleteDate are returned, as a query that
        /// callers can compose further.
        /// </summary>
        private IQueryable<Victim> GetAll()
        {
            return victimRepository.GetMany(e => e.DeleteDate == null);
        }
    }
}
