/*
 * Computes logistics data for a department and pushes it to clients as Update notifications
 * through the logistics client notifier. One method counts material requests by order state,
 * restricted to ordered materials at the department's sub-department stations. The other sends the
 * available inventory of a predefined material in a given state. Each method builds its data
 * first, wraps it in a notification tagged with a data type, then sends it for the id it received.
 */
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;

using DomainModel.Entitites;

namespace Services.LogisticModule;

public partial class MaterialNotificationService : IMaterialNotificationService
{
    // notifies the material menu stats for a department
    public async Task NotifyMaterialOrderStatsForDepartment(Guid departmentId)
    {
        var subDepartments = await departmentStationService.GetAllSubDepartmentIds(departmentId);
        // Keeps only requests with at least one ordered material at a station in the
        // sub-department set, and projects each request to just those materials, so the state
        // counts below ignore other departments' materials.
        var query = materialRequestRepository.GetAll().Where(x => x.OrderedMaterials.Any(om => om.LandmarkObject.DepartmentStationId.HasValue && subDepartments.Contains(om.LandmarkObject.DepartmentStationId.Value)))
            .Select(x => new { Request = x, OrderedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObject.DepartmentStationId.HasValue && subDepartments.Contains(om.LandmarkObject.DepartmentStationId.Value)).ToList() }).AsNoTracking();

        // Each count is its own query, and a request counts once per state any matching material
        // has, so a request with one Reserved and one Transport material adds 1 to TotalCount,
        // Reserved and Transport alike.
        GetMaterialOrderStatsContract stats = new GetMaterialOrderStatsContract()
        {
            TotalCount = await query.CountAsync(),
            Reserved = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Reserved)).CountAsync(),
            Transport = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Transport)).CountAsync(),
            Completed = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Completed)).CountAsync(),
            OnReturn = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.OnReturn)).CountAsync(),
            Returned = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Returned)).CountAsync(),
        };
        var notification = new LogisticsChangeNotification<GetMaterialOrderStatsContract>(LogisticsChangeNotificationDataType.MaterialOrderStats)
        {
            ActionType = Common.Enums.EntityEnums.ActionTypeEnum.Update,
            Data = stats
        };
        await logisticsClientNotifier.NotifyMaterialOrderStatsForDepartment(departmentId, notification);
    }

    public async Task NotifyAvailableMaterialsByStateForDepartment(Guid organogramAreaId, Guid predefinedMaterialId, MaterialOrderState state)
    {
        var inventory = await GetAvailableMaterialsByStateForDepartment(organogramAreaId, predefinedMaterialId, state);
        var notification = new LogisticsChangeNotification<MaterialInventoryContract>(LogisticsChangeNotificationDataType.Stock)
        {
            ActionType = Common.Enums.EntityEnums.ActionTypeEnum.Update,
            Data = inventory
        };
        // The area id used to select the inventory is also the target of the push.
        await logisticsClientNotifier.NotifyAvailableMaterialsForDepartment(organogramAreaId, notification);
    }
}
