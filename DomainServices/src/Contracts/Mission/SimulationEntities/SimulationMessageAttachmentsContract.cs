/*
 * Pairs a simulation message id with one file to save as its attachment.
 */
namespace Contracts.Mission.SimulationEntities;

using System;
using global::DocumentArchive.Abstractions.Dtos;

public class SimulationMessageAttachmentsContract
{
    public Guid SimulationMessageId { get; set; }
    public SaveFileDto File { get; set; }
}
