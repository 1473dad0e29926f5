/*
 * Checks that a new simulation window for a mission still contains every scheduled information
 * item, event and message of that mission, and throws a translated validation error otherwise. The
 * window runs from the contract's start date and time to that moment plus its Days and Hours. Each
 * repository is queried for the mission's items that fall outside the window, and finding any item
 * aborts the change.
 */
using Common;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation.SimulationTemplate;

public class SimulationTemplateValidationService : ISimulationTemplateValidationService
{
    private readonly IRepository<SimulationMessage> simulationMessageRepository;
    private readonly IRepository<SimulationEvent> simulationEventRepository;
    private readonly IRepository<SimulationInformation> simulationInformationRepository;

    public SimulationTemplateValidationService(
        IRepository<SimulationMessage> simulationMessageRepository,
        IRepository<SimulationEvent> simulationEventRepository,
        IRepository<SimulationInformation> simulationInformationRepository)
    {
        this.simulationMessageRepository = simulationMessageRepository;
        this.simulationEventRepository = simulationEventRepository;
        this.simulationInformationRepository = simulationInformationRepository;
    }

    public async Task ValidateSimulationTemplate(SimulationDetailsContract simulationDetailsContract, Guid id)
    {
        var startDate = simulationDetailsContract.StartDateTime;
        // StartDateTime, Days and Hours must all be set, because a null value throws
        // InvalidOperationException. For example, a start on day 1 at 00:00 with Days 2 and Hours
        // 6 ends on day 3 at 06:00.
        var endDate = simulationDetailsContract.StartDateTime!.Value.AddDays(simulationDetailsContract.Days!.Value)
            .AddHours(simulationDetailsContract.Hours!.Value);
        // Both bounds are inclusive, so an item planned exactly at the window's start or end still
        // counts as inside.
        var informationItems = await simulationInformationRepository.GetMany(x => x.MissionId == id && !(startDate <= x.PlannedDate && x.PlannedDate <= endDate)).ToListAsync();
        // An event must fit wholly inside the window: its start may not be earlier than the window
        // start, and its end may not be later than the window end.
        var eventItems = await simulationEventRepository.GetMany(x => x.MissionId == id && !(startDate <= x.StartDate && x.EndDate <= endDate)).ToListAsync();
        var messageItems = await simulationMessageRepository.GetMany(x => x.MissionId == id && !(startDate <= x.PlannedDate && x.PlannedDate <= endDate)).ToListAsync();

        // A single offending item of any kind rejects the whole change, and the loaded lists are
        // used only for this check.
        if (informationItems.Any() || eventItems.Any() || messageItems.Any())
        {
            throw new ValidationErrorException(new ValidationError(){ClientMessage = new TranslatedClientMessage("ValidateSimulationTemplate_CantModifySimulationTemplateDuration")});
        }
    }
}
