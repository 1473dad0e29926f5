/*
 * Sets the dates of simulation events, messages and information items after asking the validation
 * service whether the new dates fit the mission. Each setter takes a process-wide lock and
 * validates the new date. It then does one of three things: returns only the error results; saves
 * through the date setter service and reports success; or returns the non-error results so the
 * caller can confirm them and call again. Events and messages are saved on that second call when
 * every result comes back in ConfirmedValidationResults, while information items are saved only
 * when validation returns nothing.
 */
namespace DomainServices.Services.Simulation.Scheduler;

using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.Scheduler;

public class SimulationSchedulerService : ISimulationSchedulerService
{
    private readonly ISimulationSchedulerValidationService validationService;
    private readonly ISimulationSchedulerDateSetterService dateSetterService;
    /// <summary>
    /// Static, so one permit is shared by every instance: all three setters, across all requests,
    /// run validate-then-save one at a time, and a second call waits until the first releases it in
    /// its finally block.
    /// </summary>
    private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

    public SimulationSchedulerService(ISimulationSchedulerValidationService validationService,
        ISimulationSchedulerDateSetterService dateSetterService)
    {
        this.validationService = validationService;
        this.dateSetterService = dateSetterService;
    }

    public async Task<SetSimulationEventDateResultContract> SetEventDate(SetSimulationEventDateContract contract)
    {
        await semaphoreSlim.WaitAsync();
        try
        {

            // Copies only the fields validation needs; the confirmed results are not passed, so
            // validation reports every finding again and the check below compares them against the
            // confirmed list.
            var validationResults = await this.validationService.ValidateEvent(new ValidateSimulationEventDateContract
            {
                Id = contract.Id,
                StartDate = contract.StartDate,
                EndDate = contract.EndDate,
                MissionId = contract.MissionId
            });

            // Any error result blocks the save regardless of confirmations; only the error results
            // are returned, so warnings are dropped from this response.
            if (validationResults.Any(x => x.IsError))
            {
                return new SetSimulationEventDateResultContract
                {
                    HasErrors = true,
                    ValidationResults = validationResults.Where(x => x.IsError).ToList()
                };
            }

            // Saves when validation returned nothing, or when every new result is among the
            // results the caller confirmed.
            if (validationResults.Count() == 0 ||
                (contract.ConfirmedValidationResults != null &&
                 validationResults.All(contract.ConfirmedValidationResults.Contains)))
            {
                await this.dateSetterService.SetEventDate(contract);

                return new SetSimulationEventDateResultContract
                {
                    Success = true
                };
            }

            // Warnings that were not all confirmed: nothing is saved and Success stays false; the
            // caller sees every result and may resend them as ConfirmedValidationResults.
            return new SetSimulationEventDateResultContract { ValidationResults = validationResults.ToList() };
        }
        finally
        {
            // Released in finally so an exception in validation or saving does not leave the lock
            // held and block every later caller.
            semaphoreSlim.Release();
        }
    }

    public async Task<SetSimulationMessageDateResultContract> SetMessageDate(SetSimulationMessageDateContract contract)
    {
        await semaphoreSlim.WaitAsync();
        try
        {
            var validationResults = await this.validationService.ValidateMessage(new ValidateSimulationMessageDateContract
            {
                Id = contract.Id,
                Date = contract.Date,
                MissionId = contract.MissionId,
                IsMessageDeployment = contract.IsMessageDeployment,
                EventId = contract.EventId
            });

            if (validationResults.Any(x => x.IsError))
            {
                return new SetSimulationMessageDateResultContract
                {
                    HasErrors = true,
                    ValidationResults = validationResults.Where(x => x.IsError).ToList()
                };
            }

            // Same confirmation rule as for events: no results, or all new results present
            // in the confirmed set.
            if (validationResults.Count() == 0 ||
                (contract.ConfirmedValidationResults != null &&
                 validationResults.All(contract.ConfirmedValidationResults.Contains)))
            {
                await this.dateSetterService.SetMessageDate(contract);

                return new SetSimulationMessageDateResultContract
                {
                    Success = true
                };
            }

            //may apply to SET or MODIFIED deployment time
            if (validationResults.All(x => x.Result.Value == global::Common.Enums.SimulationSchedulerValidationResultEnum.DeployToEventNotConfirmed))
            {
                // Reached only with a non-empty set of unconfirmed warnings; when every one of
                // them is DeployToEventNotConfirmed, they are recorded as confirmed on the
                // contract and the message is saved without a second round trip.
                contract.ConfirmedValidationResults = validationResults;
                await this.dateSetterService.SetMessageDate(contract);

                return new SetSimulationMessageDateResultContract
                {
                    Success = true
                };
            }




            return new SetSimulationMessageDateResultContract { ValidationResults = validationResults.ToList() };
        }
        finally
        {
            semaphoreSlim.Release();
        }
    }

    public async Task<SetSimulationInformationDateResultContract> SetInformationDate(SetSimulationInformationDateContract contract)
    {
        await semaphoreSlim.WaitAsync();
        try
        {
            var validationResults = await this.validationService.ValidateInformation(new ValidateSimulationInformationDateContract
            {
                Id = contract.Id,
                Date = contract.Date,
                MissionId = contract.MissionId
            });

            if (validationResults.Any(x => x.IsError))
            {
                return new SetSimulationInformationDateResultContract
                {
                    HasErrors = true,
                    ValidationResults = validationResults.Where(x => x.IsError).ToList()
                };
            }

            // Unlike events and messages, information has no confirmation path: any non-error
            // result, confirmed or not, stops the save and is returned.
            if (validationResults.Count() == 0)
            {
                await this.dateSetterService.SetInformationDate(contract);

                return new SetSimulationInformationDateResultContract
                {
                    Success = true
                };
            }

            return new SetSimulationInformationDateResultContract { ValidationResults = validationResults.ToList() };
        }
        finally
        {
            semaphoreSlim.Release();
        }
    }


}
