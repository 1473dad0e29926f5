/*
 * Declares storybook operations for a simulation: filtered item listing, synchronous lists of
 * available colors and grades, per-item updates of color, status, grade and change request, and
 * date changes for events, messages and information. Each update returns the new value or a result
 * contract rather than nothing.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Dto.Messages;

namespace DomainServices.Interfaces.Simulation;

public interface IStorybookService
{
    Task<GetStorybookItemsResultContract> GetItems(GetStorybookItemsFilterContract filter);

    List<SimulationItemColorEnumContract> GetAvailableColors();

    List<EnumImageContract<SimulationMessageGradeEnum>> GetAvailableGrades();

    Task<SimulationItemColorEnumContract> UpdateColor(UpdateStorybookItemColorContract contract);

    Task<EnumContract<SimulationMessageStatusEnum>> UpdateStatus(UpdateStorybookMessageStatusContract contract);

    Task<EnumImageContract<SimulationMessageGradeEnum>> UpdateGrade(UpdateStorybookItemGradeContract contract);

    Task<DomainServices.Contracts.Common.OperationResultContract> UpdateChangeRequest(
        UpdateStorybookItemChangeRequestContract contract);

    /// <summary>
    /// The message id travels beside the deployment DTO, and the result type is the same as
    /// UpdateMessageDate and UnlockJokerMessage return.
    /// </summary>
    Task<SetSimulationMessageDateResultContract> DeployMessage(SimulationMessageDeploymentDto simulationMessageDeployment, Guid messageId);

    /// <summary>
    /// Joker unlocks take the same set-date contracts as UpdateEventDate and UpdateMessageDate and
    /// return the same result types.
    /// </summary>
    Task<SetSimulationEventDateResultContract> UnlockJokerEvent(SetSimulationEventDateContract contract);

    Task<SetSimulationMessageDateResultContract> UnlockJokerMessage(SetSimulationMessageDateContract contract);

    Task<SetSimulationEventDateResultContract> UpdateEventDate(SetSimulationEventDateContract contract);

    Task<SetSimulationMessageDateResultContract> UpdateMessageDate(SetSimulationMessageDateContract contract);

    Task<SetSimulationInformationDateResultContract> UpdateInformationDate(
        SetSimulationInformationDateContract contract);

    Task SendChangeRequestsToTemplate(Guid missionId, string userName);

    /// <summary>
    /// Synchronous and string-only: it produces the text from a change request and the user name
    /// that SendChangeRequestsToTemplate also receives.
    /// </summary>
    string GetChangeRequestTextToSendToTemplate(string changeRequest, string userName);
}
