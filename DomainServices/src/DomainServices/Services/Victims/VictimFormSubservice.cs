/*
 * Builds the option lists a victim form needs for one mission and, for an existing victim,
 * rebuilds the location history grouped by timeline symbol. FillForm writes straight into the
 * contract it is given and returns that same object. It fills in values already used on the
 * mission's victims, per-triage counts, hint texts, active users, the mission's live doctor and
 * transport resources, collection points, hospitals, sectors and enum choice lists. The victim
 * overload runs this general fill first and then replaces LocationHints with groups rebuilt from
 * the victim's change history, read in time order.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.Victims;

internal class VictimFormSubservice(
    IRepository<OrganogramArea> organogramAreaRepository,
    IEntityDictionarySubservice<Victim> victimDictionary,
    IEntityDictionarySubservice<VictimDiagnoseHint> victimDiagnoseHintDictionary,
    IEntityDictionarySubservice<VictimObservationHint> victimObservationHintDictionary,
    IEntityDictionarySubservice<User> userDictionary,
    IEntityDictionarySubservice<MissionResource> missionResourceDictionary,
    IRepository<LandmarkObject> landmarkObjectRepository,
    IEntityDictionarySubservice<VictimTriageLocation> victimTriageLocationDictionary,
    IRepository<VictimHistory> victimHistoryRepository,
    IRepository<Victim> victimRepository)
    : IVictimFormSubservice
{
    /// <summary>
    /// Throws ArgumentNullException on a null contract. Otherwise it overwrites each list it sets
    /// and leaves other members as the caller passed them, including Sectors when the mission has
    /// none.
    /// </summary>
    public async Task<VictimFormContract> FillForm(VictimFormContract formContract, Guid? missionId)
    {
        if (formContract == null)
        {
            throw new ArgumentNullException(nameof(formContract));
        }

        // The predicate passed with each projection limits these four lists to victims whose
        // MissionId equals missionId.
        formContract.NationalityNames = victimDictionary.GetDistinctValues(v => new ValueItemContract {Value = v.LanguagesSpoken}, v => v.MissionId == missionId);
        formContract.NumberPrefixes = victimDictionary.GetDistinctValues(v => new ValueItemContract {Value = v.NumberPrefix}, v => v.MissionId == missionId);
        formContract.CurrentMapAddresses = victimDictionary.GetDistinctValues(v => new ValueItemContract {Value = v.CurrentMapAddress}, v => v.MissionId == missionId);
        formContract.FoundAtMapAddresses = victimDictionary.GetDistinctValues(v => new ValueItemContract {Value = v.FoundAtMapAddress}, v => v.MissionId == missionId);
        formContract.TriageCounts = await GetMissionTriageCounts(missionId);
        // Diagnosis and observation hints are passed no filter, so they do not depend on the
        // mission.
        formContract.Diagnoses = victimDiagnoseHintDictionary.GetValues(d => new ValueItemContract {Value = d.Text});
        formContract.OtherObservations = victimObservationHintDictionary.GetValues(d => new ValueItemContract {Value = d.Text});
        // Users are offered only when their account is active and their type is neither SystemUser
        // nor ExtendedSystem; the filter does not look at the mission.
        formContract.AssignedUsers = userDictionary.GetIdentifiableValues(u => new IdentifiableValueItemContract { Id = u.Id, Value = u.Name }, u => (u.AccountDeactivated == false && u.TypeOfUser != TypeOfUserEnum.SystemUser && u.TypeOfUser != TypeOfUserEnum.ExtendedSystem));
        // Resources must carry the matching flag, have no DeleteDate and belong to this mission. A
        // resource flagged for both roles appears in both lists.
        formContract.DoctorResources = missionResourceDictionary.GetIdentifiableValues(u => new IdentifiableValueItemContract { Id = u.Id, Value = u.Name }, u => u.IsDoctorResource && u.DeleteDate == null && u.MissionId == missionId);
        formContract.TransportResources = missionResourceDictionary.GetIdentifiableValues(u => new IdentifiableValueItemContract { Id = u.Id, Value = u.Name }, u => u.IsTransportResource && u.DeleteDate == null && u.MissionId == missionId);
        // Collection points are projected to Id and Name and sorted by Order, the same call that
        // GetTriageCollectionPoints makes.
        formContract.TriageCollectionPoints = victimTriageLocationDictionary.GetOrderedIdentifiableValues(p => new IdentifiableValueItemContract { Id = p.Id, Value = p.Name }, p => p.Order);

        // Hospitals are landmark objects whose type has the Hospital system type, with no mission
        // filter, and they are loaded with their map coordinates.
        formContract.Hospitals = await landmarkObjectRepository.GetMany(x => x.LandmarkObjectType.SystemType == SystemLandmarkObjectTypeEnum.Hospital)
            .Select(h => new VictimHospitalContract {Id = h.Id, Name = h.Name, MapLatitude = h.MapLatitude, MapLongitude = h.MapLongitude}).ToListAsync();

        // Sectors are queried only when at least one Sector area exists for the mission; otherwise
        // the contract keeps whatever Sectors it already had.
        if (await organogramAreaRepository.AnyAsync(a => a.Type == OrganogramAreaTypeEnum.Sector && a.MissionId == missionId))
        {
            formContract.Sectors = await GetSectors(missionId);
        }

        formContract.BurnPercentages = EnumHelper.GetEnumContractList<VictimBurnPercentageEnum>();
        formContract.VictimGenderAgeEnums = EnumHelper.GetEnumImageContractList<VictimGenderAgeEnum>();
        formContract.TimelineLocationSymbolEnums = EnumHelper.GetEnumImageContractList<TimelineLocationSymbolEnum>();
        formContract.TransportTypes = EnumHelper.GetEnumImageContractList<VictimTransportTypeEnum>();
        formContract.BodyPositions = EnumHelper.GetEnumImageContractList<VictimBodyPositionEnum>();
        formContract.EyeResponses = EnumHelper.GetEnumContractList<VictimEyeResponseLevelEnum>();
        formContract.VerbalResponses = EnumHelper.GetEnumContractList<VictimVerbalResponseLevelEnum>();
        formContract.MotorResponses = EnumHelper.GetEnumContractList<VictimMotorReponseLevelEnum>();
        formContract.SilhouetteTypes = EnumHelper.GetEnumImageContractList<VictimSilhouetteTypeEnum>();
        formContract.PainLevels = EnumHelper.GetEnumImageContractList<VictimPainLevelEnum>();
        return formContract;
    }

    /// <summary>
    /// Loads every victim of the mission into memory and counts each triage value there, one pass
    /// per category. All is the plain row count, so 5 victims, of which 2 are Dead and 3 are First,
    /// give All 5, Dead 2, First 3 and zero elsewhere.
    /// </summary>
    public async Task<VictimTriageCountsContract> GetMissionTriageCounts(Guid? missionId)
    {
        var victims = await victimRepository.GetMany(v => v.MissionId == missionId).ToListAsync();

        var triageCounts = new VictimTriageCountsContract
        {
            All = victims.Count,
            Dead = victims.Count(v => v.TriageEnum == VictimTriageEnum.Dead),
            First = victims.Count(v => v.TriageEnum == VictimTriageEnum.First),
            Second = victims.Count(v => v.TriageEnum == VictimTriageEnum.Second),
            Third = victims.Count(v => v.TriageEnum == VictimTriageEnum.Third),
            Fourth = victims.Count(v => v.TriageEnum == VictimTriageEnum.Fourth),
            Involved = victims.Count(v => v.TriageEnum == VictimTriageEnum.Involved),
            None = victims.Count(v => v.TriageEnum == VictimTriageEnum.None),
            PsychosocialSupport = victims.Count(v => v.TriageEnum == VictimTriageEnum.PsychosocialSupport)
        };
        return triageCounts;
    }

    /// <summary>
    /// Returns an empty sequence for a null missionId without querying; otherwise lists the
    /// mission's Sector areas with their symbol fields.
    /// </summary>
    public async Task<IEnumerable<GetSectorsContract>> GetSectors(Guid? missionId)
    {
        if (missionId == null)
        {
            return [];
        }
        return await organogramAreaRepository.GetMany(sector => sector.MissionId == missionId && sector.Type == OrganogramAreaTypeEnum.Sector)
            .Select(p => new GetSectorsContract
            {
                Id = p.Id,
                SymbolId = p.SymbolId,
                SymbolLabel = p.SymbolLabel,
                Name = p.Name
            }).ToListAsync();
    }

    /// <summary>
    /// The general fill leaves LocationHints alone, so it runs first and FillLocationHints then
    /// replaces that list for this victim.
    /// </summary>
    public async Task<VictimFormContract> FillForm(Guid victimId, VictimFormContract formContract, Guid? missionId)
    {
        await FillForm(formContract, missionId);
        await FillLocationHints(victimId, formContract);

        return formContract;
    }

    /// <summary>
    /// Each symbol row makes that symbol current, and address rows after it attach to the current
    /// symbol's hint.
    /// </summary>
    private async Task FillLocationHints(Guid victimId, VictimFormContract formContract)
    {
        // Rows are read oldest first. Rows with the same DateCreated are ordered by descending
        // VictimField value, which decides whether an address written at the same instant as a
        // symbol change goes to the new symbol or to the earlier one.
        var victimHistories = await victimHistoryRepository.GetMany(s => s.VictimId == victimId)
            .Where(x => x.VictimField == VictimFieldEnum.CurrentMapAddress || x.VictimField == VictimFieldEnum.FoundAtMapAddress || x.VictimField == VictimFieldEnum.TimelineLocationSymbolEnum)
            .OrderBy(d => d.DateCreated).ThenByDescending(d => d.VictimField)
            .ToListAsync();

        // Starting from a fresh list drops any hints the caller put in the contract.
        formContract.LocationHints = [];
        VictimLocationHint? currentLocationHint = null;
        foreach (var history in victimHistories)
        {
            // Example: rows Symbol A, current address x, Symbol B, found-at y, Symbol A, current
            // address z give two hints: A with current addresses x and z, and B with found-at y.
            if (history.VictimField == VictimFieldEnum.TimelineLocationSymbolEnum)
            {
                // A value that does not parse as a TimelineLocationSymbolEnum is skipped, and the
                // previous hint stays current.
                if (Enum.TryParse(history.Value, out TimelineLocationSymbolEnum timelineLocationSymbol))
                {
                    // Reusing the hint for a symbol seen before means that returning to that
                    // symbol appends to its earlier group instead of starting a second one.
                    currentLocationHint = formContract.LocationHints.FirstOrDefault(x => x.TimelineLocationSymbol == timelineLocationSymbol);
                    if (currentLocationHint == null)
                    {
                        currentLocationHint = new VictimLocationHint(timelineLocationSymbol);
                        formContract.LocationHints.Add(currentLocationHint);
                    }
                }
            }
            else if (history.VictimField == VictimFieldEnum.CurrentMapAddress)
            {
                // Address rows seen before any parsable symbol row have no hint to join and are
                // dropped.
                currentLocationHint?.CurrentMapAddresses.Add(history.Value);
            }
            else if (history.VictimField == VictimFieldEnum.FoundAtMapAddress)
            {
                currentLocationHint?.FoundAtMapAddresses.Add(history.Value);
            }
        }
    }

    public IEnumerable<IdentifiableValueItemContract> GetTriageCollectionPoints()
    {
        return victimTriageLocationDictionary.GetOrderedIdentifiableValues(p => new IdentifiableValueItemContract { Id = p.Id, Value = p.Name }, p => p.Order);
    }
}
