using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal;

/// <summary>
/// Subservice responsible for creating automatic status messages for the simulation timer.
/// Creates internal messages visible only to QM and exercise management (to/from "Übungsleitung").
/// </summary>
public interface ISimulationTimerStatusMessageSubservice
{
    /// <summary>
    /// Creates a message when the simulation timer is started for the first time.
    /// Uses simulator-specific senders ("Übungssteuerung") and receivers ("Übungsleitung").
    /// </summary>
    /// <param name="contract">Contract with mission, site, organogram area and user info</param>
    /// <returns>Task representing the asynchronous operation</returns>
    Task CreateSimulationTimerStartedMessage(AddSimulationTimerStatusMessageContract contract);

    /// <summary>
    /// Creates a message when the simulation timer is restarted after being in the stopped state.
    /// Uses simulator-specific senders ("Übungssteuerung") and receivers ("Übungsleitung").
    /// </summary>
    /// <param name="contract">Contract with mission, site, organogram area and user info</param>
    /// <returns>Task representing the asynchronous operation</returns>
    Task CreateSimulationTimerRestartedMessage(AddSimulationTimerStatusMessageContract contract);

    /// <summary>
    /// Creates a message when the simulation timer is paused.
    /// Uses simulator-specific senders ("Übungssteuerung") and receivers ("Übungsleitung").
    /// </summary>
    /// <param name="contract">Contract with mission, site, organogram area and user info</param>
    /// <returns>Task representing the asynchronous operation</returns>
    Task CreateSimulationTimerPausedMessage(AddSimulationTimerStatusMessageContract contract);
}
