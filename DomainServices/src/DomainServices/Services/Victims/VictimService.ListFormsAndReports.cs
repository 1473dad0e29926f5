/*
 * Lists, counts, deletes and exports the victims of a mission, and builds the forms, report
 * sending and report receiver lists around them. GetAll and GetNumberOfTriageStates resolve the
 * same inputs before anything is filtered: the current user session, the mission id (plus its
 * direct child missions in multi-mission mode) and the sectors the user may see. Both hand these
 * to BuildFilteredVictimsQuery, so a page of victims and the triage counts are drawn from the same
 * filtered set. GetAll also reports which filter categories were active, using RequestedFilter.
 * Delete stamps a shared DeleteDate on victims instead of removing rows, then publishes events and
 * notifies clients.
 */
using System.Diagnostics;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using DomainModel.Entitites;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Victims;
using DomainServices.Interfaces.Security;
using Enums.PagedSort;
using Framework.DataAccess.DataContext.Repositories;
using DocumentFormat.OpenXml;
using DomainModel.ChangeEvents;
using Common;
using DomainModel;
using System.Security.Cryptography;
using DomainServices.Contracts.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.Victims
{
    internal partial class VictimService : IVictimService
    {
        /// <summary>
        /// Classifies the filter a request carries. Each (category, predicate) pair in FilterRules
        /// is tested against the contract, and matching categories are kept in FilterRules order.
        /// For example, if two rules match, the result is CombinedFilter with those two categories.
        /// </summary>
        private (FilterType filterType, IReadOnlyList<FilterCategory> categories) RequestedFilter(VictimFilterContract contract)
        {
            // The capacity of 8 only presizes the list; it still grows if more rules match.
            var activeCategories = new List<FilterCategory>(capacity: 8);

            // Evaluate each rule once and collect every matching category.
            foreach (var (category, predicate) in FilterRules)
            {
                // Each predicate runs exactly once per request, so a category can appear at most
                // once if FilterRules holds it once.
                if (predicate(contract))
                    activeCategories.Add(category);
            }

            // Zero matches means no filter is active (Reset), one means CategoryFilter, and two or
            // more means CombinedFilter.
            var filterType = activeCategories.Count switch
            {
                0 => FilterType.Reset,
                1 => FilterType.CategoryFilter,
                _ => FilterType.CombinedFilter,
            };

            // The list built above is returned as IReadOnlyList, so callers cannot add categories
            // to it.
            return (filterType, activeCategories);
        }

        /// <summary>
        /// Flags inside a group are ORed, so one set state flag is enough to make the state filter
        /// count as active.
        /// </summary>
        private static bool HasStateFilter(VictimFilterContract contract) =>
            contract.IsStateOxygen ||
            contract.IsStateMonitored ||
            contract.IsStateIntubated ||
            contract.IsStateVentilated ||
            contract.IsStateReanimated ||
            contract.IsStatePSNV;

        /// <summary>
        /// True when any of the three decontamination flags is set.
        /// </summary>
        private static bool HasDecontaminationFilter(VictimFilterContract contract) =>
            contract.IsPatientDecontamination ||
            contract.IsVehicleDecontamination ||
            contract.IsStaffDecontamination;

        /// <summary>
        /// True when any of the four contamination kinds is set.
        /// </summary>
        private static bool HasContaminationFilter(VictimFilterContract contract) =>
            contract.IsChemicalContamination ||
            contract.IsBiologicalContamination ||
            contract.IsRadiationContamination ||
            contract.IsNuclearContamination;

        /// <summary>
        /// True when any position flag is set.
        /// </summary>
        private static bool HasPositionFilter(VictimFilterContract contract) =>
            contract.IsLayingPosition ||
            contract.IsSittingPosition ||
            contract.IsWalkingPosition ||
            contract.IsWhellchairPosition;

        /// <summary>
        /// True when any of the four transport request needs is set.
        /// </summary>
        private static bool HasTransportRequestFilter(VictimFilterContract contract) =>
            contract.IsDoctorNeeded ||
            contract.IsIcuNeeded ||
            contract.IsIsolationNeeded ||
            contract.IsReanimationNeeded;

        private static bool HasTransportFilter(VictimFilterContract contract)
        {
            // Any non-null TransportType counts as a filter, whatever its value, as does either
            // transport flag.
            return contract.TransportType is not null ||
                   contract.IsTransportPriority ||
                   contract.IsTransportReady;
        }

        /// <summary>
        /// The null-conditional with == true makes both a null and an empty GenderAges collection
        /// count as no filter.
        /// </summary>
        private static bool HasGenderAgeFilter(VictimFilterContract contract) =>
            contract.GenderAges?.Any() == true;

        /// <summary>
        /// A null or empty symbol collection counts as no filter.
        /// </summary>
        private static bool HasTimeLineLocationSymbolsFilter(VictimFilterContract contract) =>
            contract.TimelineLocationSymbols?.Any() == true;

        /// <summary>
        /// A null SectorName yields a null comparison, which is false, and an empty string has
        /// length 0. Only a string of length one or more, whitespace included, activates the
        /// filter.
        /// </summary>
        private static bool HasSectorNameFilter(VictimFilterContract contract) =>
            contract.SectorName?.Length > 0;

        /// <summary>
        /// Returns one page of victims plus the total count and the active filter categories. The
        /// mission set and the accessible sectors are resolved first, the filtered collection is
        /// built, and its full Count is taken before Skip/Take so the paged contract can report the
        /// total.
        /// </summary>
        [DebuggerStepThrough]
        public async Task<PagedContract<GetVictimsContract, VictimOrderOptions>> GetAll(VictimFilterContract contract)
        {
            // Null GenderAges or Triage are logged as empty rather than throwing inside
            // string.Join.
            Debug.WriteLine($"[GetAll] MissionId={contract.MissionId}, SearchPhrase={contract.SearchText}, " +
                  $"GenderAges={string.Join(",", contract.GenderAges ?? Enumerable.Empty<VictimGenderAgeEnum>())}, " +
                  $"TriageStates={string.Join(",", contract.Triage ?? Enumerable.Empty<VictimTriageEnum>())}");

            // The session is needed twice: by the query builder and for the favourite check
            // against the current role.
            var session = await userSessionManager.GetCurrentUserSession();
            var missionIds = new List<Guid>();
            // Without a MissionId, missionIds stays empty and is passed on as such.
            if (contract.MissionId != null)
            {
                missionIds.Add(contract.MissionId.Value);
                // Only direct ChildMissions are added. Grandchildren of the mission are not
                // included, and a mission that is not found leaves just the requested id.
                if (contract.IsMultiMission)
                {
                    var mission = missionRepository.GetSingleById(contract.MissionId.Value);
                    if (mission?.ChildMissions != null)
                    {
                        missionIds.AddRange(mission.ChildMissions.Select(x => x.Id));
                    }
                }
            }

            // GetValueOrDefault passes Guid.Empty when MissionId is null, so the sector lookup
            // runs for every request.
            var accessibleSectorIds = await GetAccessibleSectorIdsForCurrentUser(contract.MissionId.GetValueOrDefault());

            var victims = BuildFilteredVictimsQuery(contract, session, missionIds, accessibleSectorIds);

            // Count is read as a property, so victims is a materialized collection. The Skip/Take
            // below therefore pages in memory over the already filtered result.
            Debug.WriteLine($"[GetAll] Final query count = {victims.Count}");

            // ✅ FilterType / Categories im Response mitgeben
            var (filterType, categories) = RequestedFilter(contract);
            // Category names are the enum names in the order the rules matched.
            var categoryNames = categories.Select(c => c.ToString()).ToList();

            Debug.WriteLine($"[GetAll] FilterType={filterType}, Categories={string.Join(",", categoryNames)}");

            // The victims are projected in two stages. The first flattens navigation properties
            // with null-conditionals so a missing sector, hospital or resource yields null instead
            // of throwing. The second wraps enums in image contracts and formats destination and
            // treatment state. Skip 20, Take 10 returns items 21–30. IsFavourite is true for every
            // row when the request filters on favourites; otherwise it is true only when the row
            // has an entry for the session's current role. SectorId becomes the mission's
            // organogram area id unless the request is a child-mission view.
            var result = new PagedContract<GetVictimsContract, VictimOrderOptions>(contract, victims.Count, victims
            .Skip(contract.Skip).Take(contract.Take)
            .Select(x => new
            {
                Id = x.Id,
                Number = x.Number,
                NumberPrefix = x.NumberPrefix,
                IsFavourite = contract.IsFavourite || (x.FavouriteForRoles ?? Enumerable.Empty<VictimFavouriteForRole>()).Any(f => f.VictimId == x.Id && f.RoleId == session?.CurrentRoleId),
                TransportTypeEnum = x.TransportTypeEnum,
                FirstName = x.FirstName,
                LastName = x.LastName,
                TriageDate = x.TriageDate,
                TriageEnum = x.TriageEnum,
                CollectionPointTriageName = x.CollectionPointTriage?.Name,
                TimelineLocationSymbolEnum = x.TimelineLocationSymbolEnum,
                GenderAgeEnum = x.GenderAgeEnum, AgeEnum = x.AgeEnum, GenderEnum = x.GenderEnum,
                CurrentMapAddress = x.CurrentMapAddress,
                FoundAtMapAddress = x.FoundAtMapAddress,
                TransportResourceName = x.TransportResource?.Name,
                DoctorResourceName = x.DoctorResource?.Name,
                SectorName = x.Sector?.Name,
                SectorId = x.Mission?.MissionAsOrganogramArea != null && !contract.IsChildMissionView ? x.Mission.MissionAsOrganogramArea?.Id : x.SectorId,
                LandmarkObjectHospitalName = x.Hospital?.Name,
                Destination = x.Destination,
                IsIcuNeeded = x.IsICUNeeded,
                TransortResourceFmsStatusEnum = x.TransportResource?.InMissionFMSStatusEnum,
                Diagnose = x.Diagnose,
                HospitalEntryDate = x.HospitalEntryDate,
                RescueProtocolUrl = x.RescueProtocolUrl,
                MissionId = x.MissionId,
                MissionYearId = x.Mission?.YearId,
                MissionStartDate = x.Mission?.StartDate,
                IsParentMission = x.Mission?.ChildMissions != null && x.Mission?.ChildMissions.Count > 0,
                TelemetryId = x.TelemetryId,
                MissionDispatchNumber = x.Mission?.DispatchNumber,
                IsTransportReady = x.IsTransportReady,
            })
            .Select(x => new GetVictimsContract
            {
                Id = x.Id,
                Number = x.Number,
                NumberPrefix = x.NumberPrefix,
                IsFavourite = x.IsFavourite,
                TransportType = EnumImageContract<VictimTransportTypeEnum>.Get(x.TransportTypeEnum),
                FirstName = x.FirstName,
                LastName = x.LastName,
                TriageModifiedByUser = string.Empty,
                TriageDate = x.TriageDate,
                TriageEnum = x.TriageEnum,
                CollectionPointTriageName = x.CollectionPointTriageName,
                PreviousTriageEnum = null,
                PreviousCollectionPointTriageName = string.Empty,
                TimelineLocationSymbol = EnumImageContract<TimelineLocationSymbolEnum>.Get(x.TimelineLocationSymbolEnum),
                GenderAge = EnumImageContract<VictimGenderAgeEnum>.Get(x.GenderAgeEnum),
                Age = EnumImageContract<VictimAgeEnum>.Get(x.AgeEnum),
                Gender = EnumImageContract<GenderEnum>.Get(x.GenderEnum),
                CurrentMapAddress = x.CurrentMapAddress,
                FoundAtDate = x.TriageDate,
                FoundAtMapAddress = x.FoundAtMapAddress,
                TransportResourceName = x.TransportResourceName,
                DoctorResourceName = x.DoctorResourceName,
                PreviousTransportResourceName = string.Empty,
                PreviousDoctorResourceName = string.Empty,
                SectorName = x.SectorName,
                SectorId = x.SectorId,
                Destination = victimDestinationNameFormatterService.GetDestinationName(x.Destination, x.LandmarkObjectHospitalName),
                IsIcuNeeded = x.IsIcuNeeded,
                PreviousDestination = string.Empty,
                Diagnose = x.Diagnose,
                TreatmenStateEnum = VictimTreatmenStateEnumHelper.Get(x.TransortResourceFmsStatusEnum, x.HospitalEntryDate, x.TriageEnum),
                TreatmentDate = null,
                RescueProtocolUrl = x.RescueProtocolUrl,
                MissionId = x.MissionId,
                MissionYearId = x.MissionYearId,
                MissionStartDate = x.MissionStartDate,
                IsParentMission = x.IsParentMission,
                TelemetryId = x.TelemetryId,
                MissionDispatchNumber = x.MissionDispatchNumber,
                IsTransportReady = x.IsTransportReady,
            })
            .ToList());

            // The filter type is sent to clients as its enum name, not its numeric value.
            result.FilterType = filterType.ToString();
            result.FilterCategories = categoryNames;
            return result;
        }
        /// <summary>
        /// The colour-named counters each pass one triage value: dead is Dead, blue is Fourth, red
        /// is First, yellow is Second and green is Third. All of them return null when the contract
        /// has no MissionId.
        /// </summary>
        public int? GetAllDead(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.Dead);
        public int? GetAllBlue(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.Fourth);

        public int? GetAllRed(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.First);

        public int? GetAllYellow(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.Second);

        public int? GetAllGreen(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.Third);

        /// <summary>
        /// Counts victims with the PsychosocialSupport triage value.
        /// </summary>
        public int? GetAllBetroffene(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, VictimTriageEnum.PsychosocialSupport);

        /// <summary>
        /// Counts the victims of every triage category.
        /// </summary>
        public int? GetAllVictims(VictimFilterContract contract) =>
            GetNumberOfTriageStates(contract, null);

        /// <summary>
        /// Counts filtered victims with the given triage value, or all filtered victims when
        /// triageState is null. With no MissionId it returns null rather than 0, so callers can
        /// tell "no mission" from "no victims". The method is synchronous, so the async session and
        /// sector lookups are blocked on with GetAwaiter().GetResult().
        /// </summary>
        private int? GetNumberOfTriageStates(VictimFilterContract contract, VictimTriageEnum? triageState)
        {
            if (contract.MissionId != null)
            {
                var session = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();
                // MissionId is known to be non-null here, so .Value is used directly.
                var accessibleSectorIds = GetAccessibleSectorIdsForCurrentUser(contract.MissionId.Value).GetAwaiter().GetResult();
                // The mission set is expanded exactly as GetAll does it, so counts use the same
                // missions and filters as the list.
                var missionIds = new List<Guid> { contract.MissionId.Value };
                if (contract.IsMultiMission)
                {
                    var mission = missionRepository.GetSingleById(contract.MissionId.Value);
                    if (mission?.ChildMissions != null)
                    {
                        missionIds.AddRange(mission.ChildMissions.Select(x => x.Id));
                    }
                }

                var victims = BuildFilteredVictimsQuery(contract, session, missionIds, accessibleSectorIds);

                // Victims triaged First, First and Third give 2 for First and 3 for null. A victim
                // with no TriageEnum is counted only when triageState is null.
                return victims.Count(v => triageState == null || v.TriageEnum == triageState);
            }

            return null;
        }

        /// <summary>
        /// The subservice fills an empty form with data for the mission's id, read from the loaded
        /// entity.
        /// </summary>
        public async Task<VictimFormContract> GetAddForm(Guid missionId)
        {
            var mission = missionRepository.GetSingleById(missionId);
            var formContract = new VictimFormContract();

            await victimFormSubservice.FillForm(formContract, mission.Id);

            return formContract;
        }

        public async Task<VictimEditFormContract> GetEditForm(Guid id)
        {
            // The injuries, parameters and extended properties with their Property are loaded
            // together, so the VictimContract built below can read them.
            var victim = victimRepository.GetSingleById(id, "Injuries", "Parameters", "ExtendedProperties.Property");

            var formContract = new VictimEditFormContract
            {
                Victim = new VictimContract(victim)
            };

            // This FillForm overload also receives the victim id and fills the form for the
            // victim's own mission.
            await victimFormSubservice.FillForm(id, formContract, victim.MissionId);

            return formContract;
        }

        /// <summary>
        /// The counts come straight from the form subservice.
        /// </summary>
        public async Task<VictimTriageCountsContract> GetTriageCounts(Guid missionId)
        {
            return await victimFormSubservice.GetMissionTriageCounts(missionId);
        }

        public IEnumerable<IdentifiableValueItemContract> GetTriageForm(Guid missionId)
        {
            return victimFormSubservice.GetTriageCollectionPoints();
        }

        public async Task SendVictimsReport(SendVictimsReportContract contract)
        {
            // The report and the synchronization event share one message scope and one data
            // context scope. Both are disposed in reverse order when the method returns. The event
            // is published only if sending the report did not throw.
            using var _ = messageSynchronizationContextProvider.CreateSharedScope();
            using var __ = dataContextProvider.CreateSharedDataContextScope();

            await victimsReportSubservice.SendVictimsReport(contract);
            await messageSynchronizationSubservice.PublishSendVictimsReportEvent(contract);
        }

        /// <summary>
        /// Same scopes and ordering as SendVictimsReport; the same publish call is used for the
        /// transport report.
        /// </summary>
        public async Task SendVictimsTransportReport(SendVictimsReportContract contract)
        {
            using var _ = messageSynchronizationContextProvider.CreateSharedScope();
            using var __ = dataContextProvider.CreateSharedDataContextScope();

            await victimsReportSubservice.SendVictimsTransportReport(contract);
            await messageSynchronizationSubservice.PublishSendVictimsReportEvent(contract);
        }

        /// <summary>
        /// Builds the receiver lists for the transport report. Roles come out twice: every possible
        /// role in RoleReceivers, and in DefaultReceivers only those whose configuration carries
        /// the DefaultVictimsReportReceiver function and that are online or forward email while
        /// absent. Groups, departments and resources are split out by type.
        /// </summary>
        public async Task<VictimTransportReportReceiversContract> GetAvailableTransportReportReceivers(Guid missionId)
        {

            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            string? currentUserDepartmentAbbreviation = null;
            if (currentUserSession.DepartmentStationId != null)
            {
                // SingleAsync requires exactly one department station with the session's id and
                // throws if none or several match.
                currentUserDepartmentAbbreviation = await departmentStationRepository.GetAll()
                    .Where(d => d.Id == currentUserSession.DepartmentStationId.Value)
                    .Select(d => d.Abbreviation)
                    .SingleAsync();
            }

            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

            var defaultReceivers = new List<MessageRoleReceiverContract>();

            var possibleReceivers = await messageReceiverSubservice.GetVictimReportPossibleReceivers(missionId, currentUserSession.DepartmentStationId);


            var possibleReceiversRoles = possibleReceivers.Where(x => x is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>();

            foreach (var role in possibleReceiversRoles)
            {
                // The role configuration supplies the functions checked below and the display name
                // used for default receivers.
                var cachedRoleData = roleConfigurations[role.Id];
                // HasFlag tests the bit, so a role with several functions qualifies as long as
                // this one is among them.
                if (cachedRoleData.Functions.HasFlag(global::Common.Roles.RoleFunctionEnum.DefaultVictimsReportReceiver))
                {
                    if (role.Availability == MessageReceiverAvailabilityEnum.Online ||
                        role.HasEmailForwardingDuringAbsence)
                    {
                        var fullRoleName = cachedRoleData.Name;
                        if (!string.IsNullOrWhiteSpace(currentUserDepartmentAbbreviation))
                        {
                            // With abbreviation "XY" and role name "Leader", the default receiver
                            // is shown as "XY: Leader". A blank abbreviation leaves the bare role
                            // name.
                            fullRoleName = $"{currentUserDepartmentAbbreviation}: {fullRoleName}";
                        }
                        // Default receivers are new contracts carrying only Id and the prefixed
                        // Name, not the instances from possibleReceivers.
                        defaultReceivers.Add(new MessageRoleReceiverContract
                        {
                            Id = role.Id,
                            Name = fullRoleName
                        });
                    }
                }

            }

            // Every possible role is listed here, regardless of its function flag or availability.
            var currentDepartmentRoles = possibleReceivers
                .Where(r => r is MessageRoleReceiverContract).Select(r => (MessageRoleReceiverContract)r)
                .ToList();

            var receiverGroups = possibleReceivers
                .Where(r => r is MessageGroupReceiverContract).Select(r => (MessageGroupReceiverContract)r)
                .ToList();

            var departments = possibleReceivers
                .Where(r => r is MessageDepartmentReceiverContract).Select(r => (MessageDepartmentReceiverContract)r)
                .ToList();
            // Resource receivers are collected only for the transport report.
            var resources = possibleReceivers
                .Where(r => r is MessageResourceReceiverContract).Select(r => (MessageResourceReceiverContract)r)
                .ToList();

            return new VictimTransportReportReceiversContract
            {
                DefaultReceivers = defaultReceivers,
                RoleReceivers = currentDepartmentRoles,
                DepartmentReceivers = departments,
                ReceiverGroups = receiverGroups,
                ResourceReceivers = resources
            };
        }

        /// <summary>
        /// Same receiver logic as GetAvailableTransportReportReceivers, without resource receivers.
        /// </summary>
        public async Task<VictimReportReceiversContract> GetAvailableReportReceivers(Guid missionId)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            string? currentUserDepartmentAbbreviation = null;
            if (currentUserSession.DepartmentStationId != null)
            {
                currentUserDepartmentAbbreviation = await departmentStationRepository.GetAll()
                    .Where(d => d.Id == currentUserSession.DepartmentStationId.Value)
                    .Select(d => d.Abbreviation)
                    .SingleAsync();
            }
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

            var defaultReceivers = new List<MessageRoleReceiverContract>();

            var possibleReceivers = await messageReceiverSubservice.GetVictimReportPossibleReceivers(missionId, currentUserSession.DepartmentStationId);


            var possibleReceiversRoles = possibleReceivers.Where(x => x is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>();

            foreach (var role in possibleReceiversRoles)
            {
                var cachedRoleData = roleConfigurations[role.Id];
                if (cachedRoleData.Functions.HasFlag(global::Common.Roles.RoleFunctionEnum.DefaultVictimsReportReceiver))
                {
                    if (role.Availability == MessageReceiverAvailabilityEnum.Online ||
                        role.HasEmailForwardingDuringAbsence)
                    {
                        var fullRoleName = cachedRoleData.Name;
                        if (!string.IsNullOrWhiteSpace(currentUserDepartmentAbbreviation))
                        {
                            fullRoleName = $"{currentUserDepartmentAbbreviation}: {fullRoleName}";
                        }
                        defaultReceivers.Add(new MessageRoleReceiverContract
                        {
                            Id = role.Id,
                            Name = fullRoleName
                        });
                    }
                }

            }


            var currentDepartmentRoles = possibleReceivers
                .Where(r => r is MessageRoleReceiverContract).Select(r => (MessageRoleReceiverContract)r)
                .ToList();

            var receiverGroups = possibleReceivers
                .Where(r => r is MessageGroupReceiverContract).Select(r => (MessageGroupReceiverContract)r)
                .ToList();

            var departments = possibleReceivers
                .Where(r => r is MessageDepartmentReceiverContract).Select(r => (MessageDepartmentReceiverContract)r)
                .ToList();

            return new VictimReportReceiversContract
            {
                DefaultReceivers = defaultReceivers,
                RoleReceivers = currentDepartmentRoles,
                DepartmentReceivers = departments,
                ReceiverGroups = receiverGroups,
            };
        }

        /// <summary>
        /// Soft-deletes victims by stamping one shared UTC DeleteDate. Ids that are unknown or
        /// already deleted are skipped by the query, and each remaining victim's map marker is
        /// deleted before it is stamped. Events and client notifications use the first victim's
        /// mission and site for the whole batch.
        /// </summary>
        public async Task<OperationResultContract> Delete(ListIdsContract deleteContract)
        {
            // The DeleteDate == null condition makes repeated deletes of the same id a no-op.
            var victimsToRemove = await victimRepository.GetMany(x => deleteContract.Ids.Contains(x.Id) && x.DeleteDate == null).ToListAsync();
            var deleteDate = DateTime.UtcNow;
            var removedVictims = new List<Guid>();
            foreach (var victim in victimsToRemove)
            {
                await victimMarkerSubservice.DeleteMarkerAsync(victim);
                victim.DeleteDate = deleteDate;
                removedVictims.Add(victim.Id);
            }
            // The update runs even when no victims matched.
            await victimRepository.UpdateRangeAsync(victimsToRemove);

            // Nothing is published when no victim was removed, but the method still reports
            // success.
            if (victimsToRemove.Any())
            {
                var victim = victimsToRemove.First();
                // The organogram area is included so the parent mission can also be notified.
                var mission = await missionRepository.GetSingleByIdAsync(victim.MissionId!.Value, "MissionAsOrganogramArea");
                // The event carries the requested id contract, while the client notifications
                // below list only the ids actually removed.
                await victimSynchronizationSubservice.PublishDeleteVictimEvent(deleteContract, victim.MissionId!.Value, deleteDate, victim.SiteId);
                if (mission?.MissionAsOrganogramArea != null)
                {
                    // A second delete event goes to the mission that owns the organogram area.
                    await victimSynchronizationSubservice.PublishDeleteVictimEvent(deleteContract, mission.MissionAsOrganogramArea.MissionId!.Value, deleteDate, victim.SiteId);
                }
                // Inform consumers about changes
                await victimClientNotifier.VictimsChanged(new VictimChangedEvent
                {
                    MissionId = victim.MissionId.GetValueOrDefault(),
                    ActionType = ActionTypeEnum.Delete,
                    VictimIds = removedVictims
                });
                // Clients of the organogram area's mission are notified as well, with the same
                // removed ids.
                if (mission?.MissionAsOrganogramArea != null)
                {
                    await victimClientNotifier.VictimsChanged(new VictimChangedEvent
                    {
                        MissionId = mission.MissionAsOrganogramArea.MissionId!.Value,
                        ActionType = ActionTypeEnum.Delete,
                        VictimIds = removedVictims
                    });
                }
            }


            // The result is always success with an empty message.
            return new OperationResultContract(true, "");
        }
        /// <inheritdoc />
        public async Task<List<DorbevexVictimContract>> GetDorbevexVictims(DateTime offsetDate)
        {
            // Returns victims modified at or after offsetDate, oldest created first. ModifiedDate
            // is set to the current time, not the victim's own DateModified. The mission's
            // external id falls back to that of the main ELS takeover history entry. A missing
            // transport resource or hospital gives Guid.Empty and an empty external id.
            return await victimRepository.GetMany(s => s.DateModified >= offsetDate, "Mission", "TransportResource", "Hospital")
            .OrderBy(d => d.DateCreated)
            .Select(s => new DorbevexVictimContract
            {
                MissionId = s.Mission.Id,
                MissionExternalId = s.Mission.ExternalId != null ? s.Mission.ExternalId : s.Mission.ElsMissionTakeOverHistories.Where(o => o.IsMainElsMission).Select(o => o.Mission.ExternalId).FirstOrDefault(),
                ModifiedDate = DateTime.UtcNow,
                Number = s.Number.ToString() ?? string.Empty,
                TransportResourceId = s.TransportResourceId.GetValueOrDefault(),
                TransportResourceExternalId = s.TransportResourceId.HasValue && s.TransportResource!.Resource!.ExternalId != null ? s.TransportResource.Resource.ExternalId : string.Empty,
                HospitalObjectId = s.LandmarkObjectId.GetValueOrDefault(),
                HospitalObjectExternalId = s.LandmarkObjectId.HasValue && s.Hospital!.ExternalId != null ? s.Hospital!.ExternalId : string.Empty
            }).ToListAsync();
        }
    }
}
