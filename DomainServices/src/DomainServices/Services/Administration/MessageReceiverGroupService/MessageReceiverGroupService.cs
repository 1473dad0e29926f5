/*
 * Manages message receiver groups: creating, editing and deleting them, and reading them back as
 * lists, form contracts, unique-name values and export contracts. Creating and updating a group
 * goes through the synchronization subservice, which also publishes delete events and stored
 * events. After each add, edit or delete, a request for available message receivers and senders is
 * queued for all active missions. All read paths except GetForm and NameExists build on
 * GetAllQuery, which orders groups by abbreviation and loads each member's department station and
 * role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace DomainServices.Services.Administration.MessageReceiverGroupService;

internal class MessageReceiverGroupService : IMessageReceiverGroupService
{
    private const bool AllowRolesInOtherDepartmentsAsReceivers = true;

    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<MessageReceiverGroup> messageReceiverGroupRepository;
    private readonly IRepository<MessageReceiverGroupMember> messageReceiverGroupMemberRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly IAvailableMessageReceiversAndSendersRequestAdder availableMessageReceiversAndSendersRequestAdder;
    private readonly IMessageReceiverGroupSynchronizationSubservice synchronizationSubservice;

    public MessageReceiverGroupService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<MessageReceiverGroup> messageReceiverGroupRepository,
        IRepository<MessageReceiverGroupMember> messageReceiverGroupMemberRepository,
        IRepository<Role> roleRepository,
        IAvailableMessageReceiversAndSendersRequestAdder availableMessageReceiversAndSendersRequestAdder,
        IMessageReceiverGroupSynchronizationSubservice synchronizationSubservice)
    {
        this.dataContextProvider = dataContextProvider;
        this.messageReceiverGroupRepository = messageReceiverGroupRepository;
        this.messageReceiverGroupMemberRepository = messageReceiverGroupMemberRepository;
        this.roleRepository = roleRepository;
        this.availableMessageReceiversAndSendersRequestAdder = availableMessageReceiversAndSendersRequestAdder;
        this.synchronizationSubservice = synchronizationSubservice;
    }

    /// <summary>
    /// Returns a failed result with Guid.Empty instead of throwing when addContract is null.
    /// Otherwise the synchronization subservice creates the group, and the new group's Id is
    /// returned with success.
    /// </summary>
    public async Task<AddOperationResultContract> Add(MessageReceiverGroupsFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        if (addContract == null)
        {
            return new AddOperationResultContract(Guid.Empty, false, "Failed to add MessageReceiverGroup due to: addContract is null");
        }

        var messageReceiverGroup = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
        // Runs after the group exists, so the queued receivers and senders request can include the
        // new group.
        await availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();
        return new AddOperationResultContract(messageReceiverGroup.Id, true, string.Empty);
    }

    public async Task<OperationResultContract> Edit(MessageReceiverGroupsFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        // Deleting the old members and updating the group share this transaction, so they are
        // committed together or not at all.
        await using var transaction = dataContextProvider.CreateTransactionScope();

        // Every existing member row of the group is removed before the update, so after the edit
        // the group has only the members that Update writes from editContract.
        var currentMembers = await messageReceiverGroupMemberRepository.GetAll()
            .Where(d => d.MessageReceiverGroupId == editContract.Id)
            .ToListAsync();
        if (currentMembers.Any())
        {
            await messageReceiverGroupMemberRepository.DeleteRangeAsync(currentMembers);
        }

        await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, false));
        await transaction.CommitAsync();
        // Stored events are published only after CommitAsync returns, so they are not sent if the
        // commit throws.
        await synchronizationSubservice.PublishStoredEvents();
        await availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();
        return new OperationResultContract(true, string.Empty);
    }

    public async Task<List<GetMessageReceiverGroupsContract>> GetAll()
    {
        return await GetAllQuery()
            .Select(m => new GetMessageReceiverGroupsContract(m))
            .ToListAsync();
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Member rows are deleted before their groups inside one transaction. Ids with no matching
        // group are silently skipped.
        await using var transaction = dataContextProvider.CreateTransactionScope();
        var groups = await messageReceiverGroupRepository.GetMany(a => deleteContract.Ids.Contains(a.Id))
            .Include(m => m.Members)
            .ToListAsync();
        await messageReceiverGroupMemberRepository.DeleteRangeAsync(groups.SelectMany(x => x.Members));
        await messageReceiverGroupRepository.DeleteRangeAsync(groups);
        await transaction.CommitAsync();
        // A delete event is sent only if at least one group was found. It carries the whole
        // deleteContract and the SiteId of the first group only, so requesting two groups from
        // different sites reports just one site. dateDeleted falls back to the current UTC time.
        if (groups.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, groups.First().SiteId);
        }
        // Runs even when no group matched the requested ids.
        await availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();
        return new OperationResultContract(true, string.Empty);
    }

    public async Task<MessageReceiverGroupFormContract> GetForm()
    {
        // Lists only roles whose DeleteDate is null, each with the department stations it is
        // linked to, as the choices for the group form.
        var allRole = await roleRepository.GetAll()
            .Include(d => d.RoleDepartmentStations)
            .ThenInclude(d => d.DepartmentStation)
            .Where(d => d.DeleteDate == null)
            .Select(role => new MessageReceiverGroupRoleDefinition
            {
                Name = role.Name,
                Id = role.Id,
                ShortDescription = role.ShortDescription,
                Departments = role.RoleDepartmentStations.Select(n => new MessageReceiverGroupRoleDepartment
                {
                    DepartmentStationId = n.DepartmentStationId, Name = n.DepartmentStation.Name
                }).ToList(),
            }).ToListAsync();

        return new MessageReceiverGroupFormContract(allRole);
    }

    public async Task<MessageReceiverGroupFormContract> GetEditForm(Guid id)
    {
        // The role list is requested before the group is loaded, and it is awaited only after the
        // group query finishes.
        var editFormTask = GetForm();

        // SingleAsync throws if no group has this id.
        var group = await GetAllQuery().SingleAsync(mrGroup => mrGroup.Id == id);
        var editForm = await editFormTask;

        editForm.Name = group.Name;
        editForm.Abbreviation = group.Abbreviation;
        // A member with a non-null Email is shown as an email member, and a member with a RoleId
        // as a role member. A member with both appears in both lists, and a member with neither
        // appears in neither.
        editForm.EmailMembers = group.Members.Where(f => f.Email != null).Select((member) => new MessageReceiverGroupEmailMemberContract
        {
            Email = member.Email,
            Id = member.Id,
        }).ToList();
        editForm.RoleMembers = group.Members.Where(f => f.RoleId.HasValue).Select((member) => new MessageReceiverGroupRoleMemberContract
        {
            DepartmentStationId = member.DepartmentStationId,
            RoleId = member.RoleId,
            Id = member.Id,
        }).ToList();

        return editForm;
    }

    public async Task<bool> NameExists(string name, Guid? excludeId)
    {
        // When excludeId is given, the group with that Id is ignored, so an edited group is not
        // reported as a clash with its own name.
        return await messageReceiverGroupRepository.AnyAsync(m => m.Name == name && m.Id != excludeId.GetValueOrDefault());
    }

    private IIncludableQueryable<MessageReceiverGroup, Role> GetAllQuery()
    {
        // Members is included twice because each ThenInclude follows one path only. The first
        // loads the department station and the second the role, which is why the return type ends
        // in Role.
        return messageReceiverGroupRepository.GetAll()
            .OrderBy(x => x.Abbreviation)
            .Include(m => m.Members)
            .ThenInclude(r => r.DepartmentStation)
            .Include(m => m.Members)
            .ThenInclude(r => r.Role);
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Id and Name are fetched untracked from the database. Each name is then wrapped in memory
        // into a one-element list for UniqueValueContract.
        return (await GetAllQuery().AsNoTracking().Select(x => new
        {
            x.Id,
            x.Name
        }
        ).ToListAsync())
            .Select(x => new UniqueValueContract(x.Id, new List<string>()
        {
            x.Name
        })).ToList();
    }

    public async Task<IList<MessageReceiverGroupsFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        IQueryable<MessageReceiverGroup> query = GetAllQuery();
        // A null or empty entityIds exports every group. For example, ids {A, B} export only those
        // two groups, still in abbreviation order.
        if (entityIds != null && entityIds.Any())
        {
            query = query.Where(s => entityIds.Contains(s.Id));
        }
        return await query
            .Select(s => new MessageReceiverGroupsFormInputContract(s))
            .ToListAsync();
    }
}
