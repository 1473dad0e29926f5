using System.Linq.Expressions;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using static Common.Roles.RoleRights;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources;

/// <summary>
/// Changes the FMS status of a resource, records it in the FMS history and applies it to the resource's
/// mission resource; lists the FMS data of mission resources.
/// </summary>
public class ResourceFMSSubservice : IResourceFMSSubservice
{
    /// <summary>
    /// Speech requests (status 5) and urgent speech requests (status 0) are transient: once handled,
    /// the resource goes back to its previous status.
    /// </summary>
    private static readonly FMSResourceStatusEnum[] StatusesChangingToPreviousValue =
    [
        FMSResourceStatusEnum.Status0,
        FMSResourceStatusEnum.Status5
    ];

    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<ResourceFMSHistory> resourceFMSHistoryRepository;
    private readonly IResourceFMSLogicSubservice resourceFMSLogicSubservice;
    private readonly IResourcePermissionService resourcePermissionService;
    private readonly IResourceStaffSubservice resourceStaffSubservice;

    public ResourceFMSSubservice(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<Resource> resourceRepository,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<ResourceFMSHistory> resourceFMSHistoryRepository,
        IResourceFMSLogicSubservice resourceFMSLogicSubservice,
        IResourcePermissionService resourcePermissionService,
        IResourceStaffSubservice resourceStaffSubservice)
    {
        this.dataContextProvider = dataContextProvider;
        this.resourceRepository = resourceRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceFMSHistoryRepository = resourceFMSHistoryRepository;
        this.resourceFMSLogicSubservice = resourceFMSLogicSubservice;
        this.resourcePermissionService = resourcePermissionService;
        this.resourceStaffSubservice = resourceStaffSubservice;
    }

    public async Task<MissionResource> ChangeFMSStatus(ChangeResourcesFMSContract contract, bool ignorePermissions = false, bool writeHistory = true)
    {
        ArgumentNullException.ThrowIfNull(contract);

        using var scope = dataContextProvider.CreateSharedDataContextScope();

        var resource = await resourceRepository.GetSingleByIdAsync(contract.ResourceId);

        if (!ignorePermissions)
        {
            await resourcePermissionService.CheckPermissions(resource.ServiceType, EResourceManagementRights.Write);
        }

        var modified = contract.DateModified ?? DateTime.UtcNow;

        resource.FMSStatusEnum = contract.FMSStatus;
        resource.FMSStatusDate = modified;
        resource.FMSStatusSource = contract.Source;
        await resourceRepository.UpdateAsync(resource);

        if (writeHistory)
        {
            await resourceFMSHistoryRepository.AddAsync(new ResourceFMSHistory
            {
                ResourceId = resource.Id,
                FMSStatusEnum = contract.FMSStatus,
                FMSStatusDate = modified,
                FMSStatusSource = contract.Source,
                MissionAssignmentCode = contract.MissionAssignmentCode
            });
        }

        var missionResourceQuery = missionResourceRepository.GetAll()
            .Include(mr => mr.Mission)
            .Include(mr => mr.Resource)
            .Where(mr => mr.ResourceId == contract.ResourceId);

        missionResourceQuery = contract.MissionId.HasValue
            ? missionResourceQuery.Where(mr => mr.MissionId == contract.MissionId.Value)
            : missionResourceQuery.Where(mr => mr.Mission.EndDate == null);

        var missionResource = await missionResourceQuery
            .OrderByDescending(mr => mr.DateCreated)
            .FirstOrDefaultAsync();

        if (missionResource == null)
        {
            return null;
        }

        switch (contract.FMSStatus)
        {
            case FMSResourceStatusEnum.Status3:
                missionResource.FMSStatusMarch = modified;
                break;
            case FMSResourceStatusEnum.Status4:
                missionResource.FMSStatusArrived = modified;
                break;
            case FMSResourceStatusEnum.Status1:
                missionResource.FMSStatusFinished = modified;
                break;
            case FMSResourceStatusEnum.Status2:
                missionResource.FMSStatusStation = modified;
                break;
        }

        missionResource.HasFmsHistory = missionResource.HasFmsHistory || writeHistory;
        if (!string.IsNullOrEmpty(contract.MissionAssignmentCode))
        {
            missionResource.MissionAssignmentCode = contract.MissionAssignmentCode;
        }

        var updateContract = new UpdateMissionResourceByFMSContract
        {
            MissionResourceId = missionResource.Id,
            FMS = contract.FMSStatus,
            ResourceMissionStatusEnum = contract.ResourceMissionStatusEnum,
            ResourceWorkingStatusEnum = contract.ResourceWorkingStatusEnum,
            PlannedArrivalDateTime = contract.PlannedArrivalDateTime
        };

        if (contract.ResourceMissionStatusEnum.HasValue && contract.ResourceWorkingStatusEnum.HasValue)
        {
            await resourceFMSLogicSubservice.UpdateMissionResourceMissionAndWorkingStatus(updateContract, missionResource, modified);
        }
        else
        {
            await resourceFMSLogicSubservice.UpdateMissionResourceWorkingStatus(updateContract, missionResource, modified);
        }

        await missionResourceRepository.UpdateAsync(missionResource);

        return missionResource;
    }

    public List<EnumImageContract<FMSResourceStatusEnum>> FMSStatusesShouldChangeToPreviusValue()
    {
        return StatusesChangingToPreviousValue.Select(s => new EnumImageContract<FMSResourceStatusEnum>(s)).ToList();
    }

    public async Task<List<GetResourcesFMSContract>> GetResourcesFMS(GetResourcesFMSSearchContract contract, Expression<Func<MissionResource, bool>>? predicate = null)
    {
        var query = missionResourceRepository.GetAll().AsNoTracking();

        if (contract.MissionResourceId.HasValue)
        {
            query = query.Where(mr => mr.Id == contract.MissionResourceId.Value);
        }

        if (contract.MissionId.HasValue)
        {
            query = contract.IsMultiMission
                ? query.Where(mr => mr.MissionId == contract.MissionId.Value || mr.Mission.ParentMissionId == contract.MissionId.Value)
                : query.Where(mr => mr.MissionId == contract.MissionId.Value);
        }

        if (predicate != null)
        {
            query = query.Where(predicate);
        }

        return (await query.Select(ToGetResourcesFMSContract(contract.MissionId)).ToListAsync()).Select(WithStaff).ToList();
    }

    public GetResourcesFMSContract GetResourceFMS(Guid missionResourceId)
    {
        return missionResourceRepository.GetAll()
            .AsNoTracking()
            .Where(mr => mr.Id == missionResourceId)
            .Select(ToGetResourcesFMSContract(null))
            .AsEnumerable()
            .Select(WithStaff)
            .SingleOrDefault();
    }

    public async Task<List<ResourceFmsHistoryContract>> GetMissionResourceFMSHistory(Guid missionResourceId)
    {
        var missionResource = await missionResourceRepository.GetSingleByIdAsync(missionResourceId);

        var history = await resourceFMSHistoryRepository.GetAll()
            .AsNoTracking()
            .Where(h => h.ResourceId == missionResource.ResourceId && h.FMSStatusDate >= missionResource.DateCreated)
            .OrderBy(h => h.FMSStatusDate)
            .Select(h => new { h.FMSStatusEnum, h.FMSStatusDate })
            .ToListAsync();

        return history.Select(h => new ResourceFmsHistoryContract
        {
            FMSStatusAlarmed = h.FMSStatusEnum == FMSResourceStatusEnum.Status8 ? h.FMSStatusDate : null,
            FMSStatusMarch = h.FMSStatusEnum == FMSResourceStatusEnum.Status3 ? h.FMSStatusDate : null,
            FMSStatusArrived = h.FMSStatusEnum == FMSResourceStatusEnum.Status4 ? h.FMSStatusDate : null,
            FMSStatusFinished = h.FMSStatusEnum == FMSResourceStatusEnum.Status1 ? h.FMSStatusDate : null,
            FMSStatusStation = h.FMSStatusEnum == FMSResourceStatusEnum.Status2 ? h.FMSStatusDate : null,
        }).ToList();
    }

    /// <summary>
    /// Staff from the actual counts, or the nominal ones where none was reported, as for the other mission resource lists.
    /// </summary>
    private GetResourcesFMSContract WithStaff(GetResourcesFMSContract resource)
    {
        resource.Staff = resourceStaffSubservice.GetResourceStaffContract(new GetResourceStaffDto
        {
            ActualGroupLeaderCount = resource.ActualGroupLeaderCount,
            ActualStaffCount = resource.ActualStaffCount,
            ActualResourceLeaderCount = resource.ActualResourceLeaderCount,
            ActualScbaCount = resource.ActualScbaCount,
            NominalGroupLeaderCount = resource.NominalGroupLeaderCount,
            NominalStaffCount = resource.NominalStaffCount,
            NominalResourceLeaderCount = resource.NominalResourceLeaderCount,
            NominalScbaCount = resource.NominalScbaCount,
            ResourceWorkingStatus = resource.ResourceWorkingStatus
        });
        return resource;
    }

    private static Expression<Func<MissionResource, GetResourcesFMSContract>> ToGetResourcesFMSContract(Guid? missionId)
    {
        return mr => new GetResourcesFMSContract
        {
            MissionId = mr.MissionId,
            MissionResourceId = mr.Id,
            ResourceId = mr.ResourceId,
            ExternalId = mr.Resource.ExternalId,
            Name = mr.Name,
            ResourceWorkingStatus = mr.ResourceWorkingStatusEnum,
            ResourceMissionStatusEnum = mr.ResourceMissionStatusEnum,
            ResourceWorkingStatusDate = mr.ResourceWorkingStatusEnumDate,
            StartDate = mr.MissionActivityStartDate,
            FMSResourceStatus = mr.Resource.FMSStatusEnum,
            ActualGroupLeaderCount = mr.ActualGroupLeaderCount,
            ActualStaffCount = mr.ActualStaffCount,
            ActualResourceLeaderCount = mr.ActualResourceLeaderCount,
            ActualScbaCount = mr.ActualScbaCount,
            NominalGroupLeaderCount = mr.Resource.NominalGroupLeaderCount,
            NominalStaffCount = mr.Resource.NominalStaffCount,
            NominalResourceLeaderCount = mr.Resource.NominalResourceLeaderCount,
            NominalScbaCount = mr.Resource.NominalScbaCount,
            FMSStatusAlarmed = mr.AlarmDate,
            FMSStatusMarch = mr.FMSStatusMarch,
            FMSStatusArrived = mr.FMSStatusArrived,
            FMSStatusFinished = mr.FMSStatusFinished,
            FMSStatusStation = mr.FMSStatusStation,
            InMissionFMSStatusDate = mr.InMissionFMSStatusDate,
            AlarmDate = mr.AlarmDate ?? mr.DateCreated,
            MissionAssignmentCode = mr.MissionAssignmentCode,
            IsParentMission = missionId != null && mr.MissionId == missionId,
            HasFmsHistory = mr.HasFmsHistory,
            MissionDispatchNumber = mr.Mission.DispatchNumber,
            YearId = mr.Mission.YearId
        };
    }
}
