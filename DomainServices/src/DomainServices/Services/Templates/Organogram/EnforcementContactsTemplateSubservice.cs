using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Organogram;

/// <summary>
/// Service for cloning enforcement contacts.
/// </summary>
internal sealed class EnforcementContactsTemplateSubservice
    : BaseOrganogramComponentTemplateSubservice<EnforcementContact>, IEnforcementContactsTemplateSubservice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EnforcementContactsTemplateSubservice" /> class.
    /// </summary>
    /// <param name="enforcementContactRepository">"EnforcementContact" entity repository.</param>
    public EnforcementContactsTemplateSubservice(IRepository<EnforcementContact> enforcementContactRepository)
        : base(enforcementContactRepository)
    {
    }

    /// <summary>
    /// Clones the enforcement contacts to the specified mission template.
    /// </summary>
    /// <param name="clonedEntityDto">Cloned entity information.</param>
    /// <param name="cloneType">Type of the organogram clone.</param>
    /// <param name="parentId">Represents the parent for cloned components.</param>
    public async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneTypeEnum cloneType, Guid? parentId = null)
    {
        await ValidateAndClone(clonedEntityDto, cloneType, parentId);
    }

    /// <inheritdoc />
    protected override async Task<IList<EnforcementContact>> CloneEntities(ClonedEntityDto clonedEntityDto,
        CloneTypeEnum cloneType, Guid? parentId = default)
    {
        EnforcementContactTypeEnum[] otherContactTypes =
        [
            EnforcementContactTypeEnum.Coordination,
            EnforcementContactTypeEnum.Supporting,
            EnforcementContactTypeEnum.Other
        ];

        // Reads contacts of the cloned areas plus every contact of the cloned mission, including
        // ones with no area.
        List<EnforcementContact> entities = await repository
            .GetMany(x => clonedEntityDto.ClonedOrganogramAreas.Keys.Contains(x.OrganogramAreaId.Value)
                          || clonedEntityDto.ClonedMission.SourceId == x.MissionId)
            .ToListAsync();

        // Contacts are grouped per area into Contact, Command and everything else; the Where drops
        // mission contacts whose area is not cloned.
        IEnumerable<IGrouping<(Guid? OrganogramAreaId, string Group), EnforcementContact>> linkedOrgAreaContactGroups =
            entities
                .Where(x => x.OrganogramAreaId.HasValue
                            && clonedEntityDto.ClonedOrganogramAreas.Keys.Contains(x.OrganogramAreaId.Value))
                .GroupBy(x => (x.OrganogramAreaId, Group: x.Type == EnforcementContactTypeEnum.Contact
                    ? "Contact"
                    : x.Type == EnforcementContactTypeEnum.Command
                        ? "Command"
                        : "Other"));

        HashSet<int> pendingOrderValues = new HashSet<int>();

        List<EnforcementContact> clonedEntities = [];
        foreach (IGrouping<(Guid? OrganogramAreaId, string Group), EnforcementContact> contactGroup in
                 linkedOrgAreaContactGroups)
        {
            // Every key here comes from the cloned-area map, so the lookup below always succeeds
            // and the branch after it does not run.
            Guid orgAreaId = contactGroup.Key.OrganogramAreaId!.Value;

            // If contact is to other EnforcementUnit, move it to root node
            if (!clonedEntityDto.ClonedOrganogramAreas.TryGetValue(orgAreaId, out ClonedEntityInfo clonedOrgArea))
            {
                foreach (EnforcementContact missionContactToClone in contactGroup)
                {
                    Guid? clonedParentId = missionContactToClone.OrganogramAreaId == null
                        ? null
                        : clonedEntityDto.ClonedOrganogramAreas[missionContactToClone.OrganogramAreaId.Value].CloneId;

                    EnforcementContact clonedEntity = CreateEntityCopy(missionContactToClone, clonedParentId,
                        clonedEntityDto.ClonedMission.CloneId,
                        cloneType);

                    FixPartnerRelationship(clonedEntity, cloneType);

                    pendingOrderValues.Add(missionContactToClone.Order);

                    clonedEntities.Add(clonedEntity);
                }

                continue;
            }

            // Contracts stored by an earlier step for this area's clone; each main contact below
            // must match exactly one of them by source id, or Single throws.
            List<AddEnforcementContactContract> clonedContacts =
                clonedEntityDto.EnforcementContactContracts
                    .Where(x => x.OrganogramAreaId == clonedOrgArea.CloneId)
                    .ToList();

            // Coordination, Supporting and Other contacts are not copied through this path.
            List<EnforcementContact> mtdContactsToClone = contactGroup
                .Where(x => !otherContactTypes.Contains(x.Type))
                .ToList();

            // Template contacts are those not already in the new mission; they get free order
            // slots first.
            List<EnforcementContact> orgTemplateContacts = mtdContactsToClone
                .Where(x => x.MissionId != clonedEntityDto.ClonedMission.CloneId)
                .ToList();

            // Free order slots for the area; the first ones go to template contacts, the rest to
            // mission contacts, e.g. 5 free slots and 2 template contacts leave 3 for the mission.
            List<int> freeOrderValues =
                await GetFreeOrderSpaces(contactGroup.Key.OrganogramAreaId.Value, orgTemplateContacts.Count);

            Queue<int> queue = new Queue<int>(freeOrderValues);
            Dictionary<int, int> orderLinking = [];

            // Shares orderLinking with the next call so old-to-new order values map across both
            // sets.
            await ReassignOrderValuesAndFixLinking(orgTemplateContacts, queue, orderLinking);

            // sources
            List<EnforcementContact> missionContactsToClone = mtdContactsToClone
                .Where(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId)
                .ToList();

            // Skipping keeps mission contacts from reusing a slot already given to a template
            // contact.
            List<int> missionContactFreeOrderValues = freeOrderValues.Skip(orgTemplateContacts.Count).ToList();

            Queue<int> missionContactFreeOrderValuesQueue = new Queue<int>(missionContactFreeOrderValues);
            await ReassignOrderValuesAndFixLinking(missionContactsToClone, missionContactFreeOrderValuesQueue,
                orderLinking);

            // Clone main contacts
            foreach (EnforcementContact missionContactToClone in mtdContactsToClone)
            {
                AddEnforcementContactContract existingContactContract = clonedContacts
                    .Single(x => x.SourceId == missionContactToClone.Id);

                // The copy takes the contract's id as its area id and moves into the new mission.
                EnforcementContact clonedEntity = CreateEntityCopy(missionContactToClone, existingContactContract.Id,
                    clonedEntityDto.ClonedMission.CloneId,
                    cloneType);

                clonedEntities.Add(clonedEntity);
            }

            // Clone additional mission contacts
            for (int i = mtdContactsToClone.Count; i < clonedContacts.Count; i++)
            {
                AddEnforcementContactContract existingContactContract = clonedContacts[i];

                // The first main contact serves as the shape for each extra copy.
                EnforcementContact clonedEntity = CreateEntityCopy(mtdContactsToClone.First(),
                    existingContactContract.Id,
                    clonedEntityDto.ClonedMission.CloneId,
                    cloneType);

                FixPartnerRelationship(clonedEntity, cloneType);

                clonedEntities.Add(clonedEntity);
            }
        }

        return clonedEntities;
    }

    /// <inheritdoc />
    protected override void StoreClonedEntities(IList<EnforcementContact> entities, ClonedEntityDto clonedEntityDto)
    {
        // Replaces the stored contact contracts with this run's copies.
        clonedEntityDto.EnforcementContactContracts = entities.Select(x => AddEnforcementContactContract.FromEntity(x))
            .ToList();
    }

    /// <summary>
    /// Returns the order values that no contact of the area uses yet, lowest first, out of the
    /// slots the area has once <paramref name="count" /> more contacts are added; so there are at
    /// least <paramref name="count" /> of them, plus any gaps left between the used ones.
    /// </summary>
    private async Task<List<int>> GetFreeOrderSpaces(Guid organogramAreaId, int count)
    {
        List<int> usedOrderValues = await repository
            .GetMany(x => x.OrganogramAreaId == organogramAreaId)
            .Select(x => x.Order)
            .ToListAsync();

        return Enumerable.Range(1, usedOrderValues.Count + count)
            .Except(usedOrderValues)
            .ToList();
    }

    /// <summary>
    /// Gives each contact the next free order value and records old -> new in
    /// <paramref name="orderLinking" />. Contacts that shared an old order value, in this call or
    /// an earlier one with the same map, get the same new value, so they stay linked. When the
    /// queue runs out, the remaining contacts keep their order value.
    /// </summary>
    private static Task ReassignOrderValuesAndFixLinking(List<EnforcementContact> contacts, Queue<int> freeOrderValues,
        Dictionary<int, int> orderLinking)
    {
        foreach (EnforcementContact contact in contacts)
        {
            if (!orderLinking.TryGetValue(contact.Order, out int newOrder))
            {
                if (!freeOrderValues.TryDequeue(out newOrder))
                {
                    continue;
                }

                orderLinking[contact.Order] = newOrder;
            }

            contact.Order = newOrder;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// EnforcementContact has no partner or linked-contact member, so a copy has no partner link
    /// to re-point and is left as it is.
    /// </summary>
    private static void FixPartnerRelationship(EnforcementContact clonedEntity, CloneTypeEnum cloneType)
    {
    }

    private static EnforcementContact CreateEntityCopy(EnforcementContact source, Guid? organogramId, Guid missionId,
        CloneTypeEnum cloneType)
    {
        EnforcementContact clone = EntityCloningHelper.Clone(cloneType, source, null);
        clone.OrganogramAreaId = organogramId;
        clone.MissionId = missionId;

        return clone;
    }
}
