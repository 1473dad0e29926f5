/*
 * Copies organogram areas between missions in two ways. CreateTemplate copies a mission's whole
 * area tree into the clone mission. UseTemplate merges a template's areas into a mission that may
 * already have areas. Both load non-deleted areas with their children and walk down from the
 * top-level areas, so each parent is inserted before its children. They record source-to-clone id
 * mappings and add or update contracts on the shared ClonedEntityDto, which is then handed to the
 * damage, enforcement contact and task cloning calls. ValidateTemplateDepartments reports whether
 * a template and the current mission share any department station.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Templates;
using DomainServices.Dto.Templates.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Security.Sessions;
using DomainModel.ChangeEvents;

namespace DomainServices.Services.Templates.Organogram;

internal class OrganogramTemplateSubservice : IOrganogramTemplateSubservice
{
    /// <summary>
    /// Serves both the source (template) mission and the target mission; each query picks the
    /// mission by MissionId.
    /// </summary>
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IRepository<OrganogramTemplateMission> organogramTemplateMissionRepository;
    private readonly IDamageTemplateSubservice damageTemplateSubservice;
    private readonly IEnforcementContactsTemplateSubservice enforcementContactsTemplateSubservice;
    private readonly IEnforcementTaskTemplateSubservice enforcementTaskTemplateSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IOrganogramDepartmentService organogramDepartmentService;
    private readonly IOrganogramTemplateMissionSubservice organogramTemplateMissionSubservice;
    private readonly IOrganogramTemplateHistorySubservice organogramTemplateHistorySubservice;
    private readonly ILicenseManager licenseManager;
    private readonly IOrganogramSynchronizationSubservice organogramSynchronizationSubservice;
    private readonly IMissionOrganogramClientNotifier missionOrganogramClientNotifier;

    public OrganogramTemplateSubservice(
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<OrganogramTemplateMission> organogramTemplateMissionRepository,
        IDamageTemplateSubservice damageTemplateSubservice,
        IEnforcementContactsTemplateSubservice enforcementContactsTemplateSubservice,
        IEnforcementTaskTemplateSubservice enforcementTaskTemplateSubservice,
        IUserSessionManager userSessionManager,
        IOrganogramDepartmentService organogramDepartmentService,
        IOrganogramTemplateMissionSubservice organogramTemplateMissionSubservice,
        IOrganogramTemplateHistorySubservice organogramTemplateHistorySubservice,
        ILicenseManager licenseManager,
        IOrganogramSynchronizationSubservice organogramSynchronizationSubservice,
        IMissionOrganogramClientNotifier missionOrganogramClientNotifier)
    {
        this.organogramAreaRepository = organogramAreaRepository;
        this.organogramTemplateMissionRepository = organogramTemplateMissionRepository;
        this.damageTemplateSubservice = damageTemplateSubservice;
        this.enforcementContactsTemplateSubservice = enforcementContactsTemplateSubservice;
        this.enforcementTaskTemplateSubservice = enforcementTaskTemplateSubservice;
        this.userSessionManager = userSessionManager;
        this.organogramDepartmentService = organogramDepartmentService;
        this.organogramTemplateMissionSubservice = organogramTemplateMissionSubservice;
        this.organogramTemplateHistorySubservice = organogramTemplateHistorySubservice;
        this.licenseManager = licenseManager;
        this.organogramSynchronizationSubservice = organogramSynchronizationSubservice;
        this.missionOrganogramClientNotifier = missionOrganogramClientNotifier;
    }

    /// <summary>
    /// Builds a fresh copy of the source mission's organogram under the clone mission, with no
    /// merging against existing target areas.
    /// </summary>
    public async Task CreateTemplate(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfigurationDto)
    {
        // Damages, enforcement contacts and tasks are skipped too when organogram items are not
        // cloned, because they follow this early return.
        if (!cloneConfigurationDto.CloneOrganogramItems)
        {
            return;
        }

        var organogramItems = await organogramAreaRepository.GetMany(x => x.DeleteDate == null && x.MissionId == clonedEntityDto.ClonedMission.SourceId, nameof(OrganogramArea.Childrens)).ToListAsync();
        // Only roots start a walk; the recursion reaches every other area through its parent's
        // Childrens.
        foreach (var organogramItem in organogramItems.Where(x => !x.ParentAreaId.HasValue))
        {
            await CloneOrganogramItemsRecursively(organogramItem, clonedEntityDto, null, cloneConfigurationDto.CloneType);
        }

        // Runs after the areas are copied, so the area id mappings already sit on clonedEntityDto
        // when the dependent cloners receive it.
        if (cloneConfigurationDto.CloneDamages)
        {
            await damageTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType);
        }

        if (cloneConfigurationDto.CloneEnforcementContacts)
        {
            await enforcementContactsTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType);
        }

        if (cloneConfigurationDto.CloneEnforcementTasks)
        {
            await enforcementTaskTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType);
        }
    }


    /// <summary>
    /// Merges the template (SourceId) into the target mission (CloneId). parentId, when given, is
    /// the parent for the template's top-level areas and is passed on to the contact and task
    /// cloners.
    /// </summary>
    public async Task UseTemplate(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfigurationDto, Guid? parentId)
    {

        if (!cloneConfigurationDto.CloneOrganogramItems)
        {
            return;
        }

        // The target's current areas are loaded first so that its command, dispatch and matching
        // sectors or stagings can be reused instead of duplicated.
        var targetExistingOrganogramItems = await organogramAreaRepository
            .GetMany(x => x.DeleteDate == null && x.MissionId == clonedEntityDto.ClonedMission.CloneId, nameof(OrganogramArea.Childrens))
            .ToListAsync();

        var templateOrganogramItems = await organogramAreaRepository
            .GetMany(x => x.DeleteDate == null && x.MissionId == clonedEntityDto.ClonedMission.SourceId, nameof(OrganogramArea.Childrens))
            .ToListAsync();

        var (command, dispatch, existingSectorsAndStagings) = ExtractTargetOrganogramItemsByType(targetExistingOrganogramItems);

        var areasToUpdate = new List<OrganogramArea>();

        // Only parentless sectors and stagings are candidates for matching the template's
        // top-level areas; deeper levels are matched against the matched area's own children.
        var existingAreasTopLevel = existingSectorsAndStagings.Where(x => !x.ParentAreaId.HasValue).ToList();
        foreach (var templateOrganogramItem in templateOrganogramItems.Where(x => !x.ParentAreaId.HasValue))
        {
            await HandleOrganogramItemTemplate(templateOrganogramItem, command, dispatch, clonedEntityDto, areasToUpdate, existingAreasTopLevel, cloneConfigurationDto.CloneType, parentId);
        }

        // Only overwritten command and dispatch areas land in areasToUpdate; newly created areas
        // were already inserted during the walk.
        await organogramAreaRepository.UpdateRangeAsync(areasToUpdate);
        await StoreUpdateOrganogramAreaContracts(clonedEntityDto, areasToUpdate);

        if (cloneConfigurationDto.CloneDamages)
        {
            await damageTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType);
        }

        if (cloneConfigurationDto.CloneEnforcementContacts)
        {
            await enforcementContactsTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType, parentId);
        }

        if (cloneConfigurationDto.CloneEnforcementTasks)
        {
            await enforcementTaskTemplateSubservice.DoCloning(clonedEntityDto, cloneConfigurationDto.CloneType, parentId);
        }

        // The contract is both persisted through MarkTemplateAsUsedInMission and kept on
        // clonedEntityDto for later use by the caller.
        var addTemplateContract = new AddOrganogramTemplateMissionContract
        {
            MissionId = clonedEntityDto.ClonedMission.CloneId,
            MissionTemplateId = clonedEntityDto.ClonedMission.SourceId,
            ParentId = parentId
        };

        await organogramTemplateMissionSubservice.MarkTemplateAsUsedInMission(addTemplateContract);

        clonedEntityDto.AddOrganogramTemplateMissionContract = addTemplateContract;

        if (cloneConfigurationDto.CloneOrganogramHistory)
        {
            await organogramTemplateHistorySubservice.CloneOrganogramHistory(clonedEntityDto, cloneConfigurationDto);
        }

        // Overwritten areas are published with the create event here, after the batch update.
        // Newly added areas were published as they were inserted.
        foreach (var updatedOrgs in areasToUpdate)
        {
            await organogramSynchronizationSubservice.PublishCreateOrganogramAreaGrpcEvent(updatedOrgs, clonedEntityDto.ClonedMission.CloneId);
        }

        // One Add notification covers the whole merge, sent after every area write and event.
        var events = new MissionOrganogramChangedEvent
        {
            MissionId = clonedEntityDto.ClonedMission.CloneId,
            ActionType = ActionTypeEnum.Add
        };
        await missionOrganogramClientNotifier.OrganogramChanged(events);

    }

    /// <summary>
    /// Returns true when at least one department station id is used both by the template's areas
    /// and by areas of the current session's mission. An empty list on either side gives false.
    /// </summary>
    public async Task<bool> ValidateTemplateDepartments(Guid templateId)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        // The MissionTemplate category check means a non-template mission id yields no ids and so
        // a false result.
        var templateDepartmentIds = await organogramAreaRepository
            .GetMany(s => s.Mission.Id == templateId && s.Mission.MissionCategory == MissionCategoryEnum.MissionTemplate)
            .Where(s => s.DepartmentStationId != null)
            .Select(s => s.DepartmentStationId)
            .ToListAsync();
        var existingDepartmentIds = await organogramAreaRepository
            .GetMany(s => s.Mission.Id == userSession.CurrentMissionId)
            .Where(s => s.DepartmentStationId != null)
            .Select(s => s.DepartmentStationId)
            .ToListAsync();

        return templateDepartmentIds.Intersect(existingDepartmentIds).Any();
    }

    /// <summary>
    /// Inserts the copy first so its generated id can serve as ParentAreaId for the children in the
    /// recursive calls below.
    /// </summary>
    private async Task CloneOrganogramItemsRecursively(OrganogramArea organogramItem, ClonedEntityDto clonedEntityDto, Guid? parentId, CloneTypeEnum cloneType)
    {
        var missionId = clonedEntityDto.ClonedMission.CloneId;
        var templateOrganogramItem = CreateEntityCopy(organogramItem, null, parentId, missionId, cloneType);

        var templateOrganogramItemId = await organogramAreaRepository.AddAsync(templateOrganogramItem);
        // Maps the source area id to the new id so later cloning steps can translate references to
        // this area.
        clonedEntityDto.ClonedOrganogramAreas.Add(organogramItem.Id, new ClonedEntityInfo(organogramItem.Id, templateOrganogramItemId));

        await StoreOrganogramAreaContract(templateOrganogramItem, clonedEntityDto);

        // A null Childrens collection is treated as no children.
        foreach (var organogramItemChild in organogramItem?.Childrens ?? [])
        {
            await CloneOrganogramItemsRecursively(organogramItemChild, clonedEntityDto, templateOrganogramItemId, cloneType);
        }
    }

    /// <summary>
    /// Queues an add contract on clonedEntityDto rather than sending it. A police license gets the
    /// enforcement-area contract shape and any other license the standard one. The license is
    /// fetched again on each call.
    /// </summary>
    private async Task StoreOrganogramAreaContract(OrganogramArea templateOrganogramItem, ClonedEntityDto clonedEntityDto)
    {
        var license = await licenseManager.GetLicense();
        if (license.IsForPolice)
        {
            var enforcementAreaContract = AddEditEnforcementAreaContract.FromEntity(templateOrganogramItem);
            clonedEntityDto.EnforcementAreaContracts.Add(enforcementAreaContract);
        }
        else
        {
            var organogramStandardContract = AddEditOrganogramStandardItemContract.FromEntity(templateOrganogramItem);
            clonedEntityDto.OrganogramAreaContracts.Add(organogramStandardContract);
        }
    }

    /// <summary>
    /// Same license split as StoreOrganogramAreaContract, but fills the update lists for areas that
    /// already existed in the target.
    /// </summary>
    private async Task StoreUpdateOrganogramAreaContract(OrganogramArea templateOrganogramItem, ClonedEntityDto clonedEntityDto)
    {
        var license = await licenseManager.GetLicense();
        if (license.IsForPolice)
        {
            var enforcementAreaContract = AddEditEnforcementAreaContract.FromEntity(templateOrganogramItem);
            clonedEntityDto.UpdateEnforcementAreaContracts.Add(enforcementAreaContract);
        }
        else
        {
            var organogramStandardContract = AddEditOrganogramStandardItemContract.FromEntity(templateOrganogramItem);
            clonedEntityDto.UpdateOrganogramAreaContracts.Add(organogramStandardContract);
        }
    }


    private async Task StoreUpdateOrganogramAreaContracts(ClonedEntityDto clonedEntityDto, List<OrganogramArea> areasToUpdate)
    {
        if (areasToUpdate == null || !areasToUpdate.Any())
        {
            return;
        }

        foreach (var organogramAreas in areasToUpdate)
        {
            await StoreUpdateOrganogramAreaContract(organogramAreas, clonedEntityDto);
        }
    }

    /// <summary>
    /// Sorts target areas by type. If more than one Command or Dispatch area exists, the last one
    /// seen wins. Types other than the four named here are dropped.
    /// </summary>
    private TargetMissionOrganogramsDto ExtractTargetOrganogramItemsByType(IEnumerable<OrganogramArea> targetExistingOrganogramItems)
    {
        OrganogramArea? command = null;
        OrganogramArea? dispatch = null;
        var existingSectorsAndStagings = new List<OrganogramArea>();

        foreach (var targetExistingOrganogramItem in targetExistingOrganogramItems)
        {
            switch (targetExistingOrganogramItem.Type)
            {
                case OrganogramAreaTypeEnum.Command:
                    command = targetExistingOrganogramItem;
                    break;
                case OrganogramAreaTypeEnum.Dispatch:
                    dispatch = targetExistingOrganogramItem;
                    break;
                case OrganogramAreaTypeEnum.Sector:
                case OrganogramAreaTypeEnum.Staging:
                    existingSectorsAndStagings.Add(targetExistingOrganogramItem);
                    break;
            }
        }

        return new TargetMissionOrganogramsDto(command, dispatch, existingSectorsAndStagings);
    }

    /// <summary>
    /// Copies a template command or dispatch onto the target's existing area of that type, or
    /// creates one if the target has none. Only the area itself is copied; its children are not
    /// visited here.
    /// </summary>
    private async ValueTask CloneOrOverwriteSpecialAreaFromTemplate(OrganogramArea templateOrganogramItem, OrganogramArea? targetOrganogramItem, ClonedEntityDto clonedEntityDto, ICollection<OrganogramArea> areasToUpdate, CloneTypeEnum cloneType)
    {
        var missionId = clonedEntityDto.ClonedMission.CloneId;
        // Captured before the reassignment below, since the copy is never null and the original
        // null check would be lost.
        var existsInDatabase = targetOrganogramItem is not null;
        targetOrganogramItem = CreateEntityCopy(templateOrganogramItem, targetOrganogramItem, null, missionId, cloneType);

        // For an existing area, the id read after copying into it is the one recorded. A new
        // area's id instead comes from AddAsync.
        var updatedAreaId = targetOrganogramItem.Id;
        if (existsInDatabase)
        {
            // Existing areas are only collected here; UseTemplate writes them in one
            // UpdateRangeAsync call and stores their update contracts afterwards.
            areasToUpdate.Add(targetOrganogramItem);
        }
        else
        {
            updatedAreaId = await organogramAreaRepository.AddAsync(targetOrganogramItem);
            await StoreOrganogramAreaContract(targetOrganogramItem, clonedEntityDto);
            await organogramSynchronizationSubservice.PublishCreateOrganogramAreaGrpcEvent(targetOrganogramItem, missionId);
        }

        // The mapping is recorded in both branches, so template references to the command or
        // dispatch resolve to the target area either way.
        clonedEntityDto.ClonedOrganogramAreas.Add(templateOrganogramItem.Id, new ClonedEntityInfo(templateOrganogramItem.Id, updatedAreaId));
    }

    /// <summary>
    /// Reuses a target area whose Name, Abbreviation (ordinal, case-sensitive), Type and ParentId
    /// all equal the template item's, with ParentId compared to parentId. Otherwise it inserts a
    /// copy. Example: a template "Sector A"/"SA" matching an existing top-level sector is not
    /// inserted; its children are then matched only among that sector's children and attached under
    /// its id.
    /// </summary>
    private async Task CloneTemplateItemRecursively(OrganogramArea organogramItem, ClonedEntityDto clonedEntityDto, Guid? parentId, IList<OrganogramArea> existingSectorsAndStagings, CloneTypeEnum cloneType)
    {
        var missionId = clonedEntityDto.ClonedMission.CloneId;

        var existingArea = existingSectorsAndStagings.FirstOrDefault(x =>
            x.Name.Equals(organogramItem.Name, StringComparison.Ordinal) &&
            x.Abbreviation.Equals(organogramItem.Abbreviation, StringComparison.Ordinal) &&
            x.Type == organogramItem.Type &&
            x.ParentId == parentId);

        var nextLevelParentId = existingArea?.Id;
        // Runs whether or not a match is found, so the template's department station is released
        // in the target mission before the area is reused or copied.
        await organogramDepartmentService.ClearDepartmentUsage(organogramItem.DepartmentStationId, missionId);

        // On a match nothing is inserted, no mapping is recorded and no event is published. Only
        // the children are processed.
        if (existingArea is null)
        {
            var newOrganogramItem = CreateEntityCopy(organogramItem, null, parentId, missionId, cloneType);

            var newOrganogramItemId = await organogramAreaRepository.AddAsync(newOrganogramItem);

            clonedEntityDto.ClonedOrganogramAreas.Add(organogramItem.Id, new ClonedEntityInfo(organogramItem.Id, newOrganogramItemId));
            await StoreOrganogramAreaContract(newOrganogramItem, clonedEntityDto);
            nextLevelParentId = newOrganogramItemId;
            await organogramSynchronizationSubservice.PublishCreateOrganogramAreaGrpcEvent(newOrganogramItem, missionId);
        }

        // When nothing matched, the empty list means no descendant can match, so the whole subtree
        // below is created new.
        var existingAreaChildren = existingArea?.Childrens ?? new List<OrganogramArea>();
        foreach (var organogramItemChild in organogramItem.Childrens)
        {
            await CloneTemplateItemRecursively(organogramItemChild, clonedEntityDto, nextLevelParentId, existingAreaChildren, cloneType);
        }
    }

    /// <summary>
    /// Routes one top-level template area. Command and dispatch are overwritten as singletons,
    /// while every other type goes through the name-based merge.
    /// </summary>
    private async Task HandleOrganogramItemTemplate(OrganogramArea templateOrganogramItem, OrganogramArea? commandItem, OrganogramArea? dispatchItem, ClonedEntityDto clonedEntityDto, ICollection<OrganogramArea> areasToUpdate, IList<OrganogramArea> existingSectorsAndStagings, CloneTypeEnum cloneType, Guid? parentId)
    {
        switch (templateOrganogramItem.Type)
        {
            // These guarded cases come before the unguarded ones, so a command or dispatch under a
            // given parentId is dropped entirely, with no copy and no id mapping.
            case OrganogramAreaTypeEnum.Command when parentId.HasValue:
            case OrganogramAreaTypeEnum.Dispatch when parentId.HasValue:
                // The command and dispatch should never be added with a parent so we skip this
                break;
            case OrganogramAreaTypeEnum.Command:
                await CloneOrOverwriteSpecialAreaFromTemplate(templateOrganogramItem, commandItem, clonedEntityDto, areasToUpdate, cloneType);
                break;
            case OrganogramAreaTypeEnum.Dispatch:
                // Overwrite the special dispatch
                await CloneOrOverwriteSpecialAreaFromTemplate(templateOrganogramItem, dispatchItem, clonedEntityDto, areasToUpdate, cloneType);
                break;
            default:
                // All the other areas gets added like they normally would
                await CloneTemplateItemRecursively(templateOrganogramItem, clonedEntityDto, parentId, existingSectorsAndStagings, cloneType);
                break;
        }
    }

    /// <summary>
    /// Whatever EntityCloningHelper.Clone carries over from source, the parent and mission are
    /// always reset, so a copy never points back into the source mission. Passing a target copies
    /// into that entity instead of creating one.
    /// </summary>
    private static OrganogramArea CreateEntityCopy(OrganogramArea source, OrganogramArea? target, Guid? parentAreaId, Guid missionId, CloneTypeEnum cloneType)
    {
        var entity = EntityCloningHelper.Clone(cloneType, source, target);
        entity.ParentAreaId = parentAreaId;
        entity.MissionId = missionId;
        return entity;
    }
}
