/*
 * Gathers resource check outcomes into four lists: ids already used in other missions, ids already
 * used in the current mission, ids with duplicated names, and the duplicated name entries.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class ResourceUsageCheckResult {
    public List<Guid> AlreadyUsedResourceIds { get; set; }
    public List<Guid> AlreadyUsedInCurrentMissionResourceIds { get; set; }
    public List<Guid> DuplicatedNamesResourceIds { get; set; }
    public List<CheckNameUniquenessResult.ResourceIdentification> DuplicatedNames { get; set; }

    /// <summary>
    /// Built from the other-mission usage check and the name uniqueness check, sharing their list
    /// instances. The current-mission list starts empty.
    /// </summary>
    public ResourceUsageCheckResult(CheckResourceIdUsageInOtherMissionsResult checkResourceIdUsageInOtherMissionsResult,
        CheckNameUniquenessResult checkNameUniquenessResult) {
        AlreadyUsedResourceIds = checkResourceIdUsageInOtherMissionsResult.IdsOfAlreadyUsedResources;
        AlreadyUsedInCurrentMissionResourceIds = new List<Guid>();
        DuplicatedNamesResourceIds = checkNameUniquenessResult.IdsOfResourcesWithDuplicatedNames;
        DuplicatedNames = checkNameUniquenessResult.NamesOfDuplicatedResources;
    }

    /// <summary>
    /// Covers only current-mission use; all other lists start empty, so consumers can enumerate
    /// them without null checks.
    /// </summary>
    public ResourceUsageCheckResult(List<Guid> alreadyUsedInCurrentMissionResourceIds) {
        AlreadyUsedResourceIds = new List<Guid>();
        AlreadyUsedInCurrentMissionResourceIds = alreadyUsedInCurrentMissionResourceIds;
        DuplicatedNamesResourceIds = new List<Guid>();
        DuplicatedNames = new List<CheckNameUniquenessResult.ResourceIdentification>();
    }
}
