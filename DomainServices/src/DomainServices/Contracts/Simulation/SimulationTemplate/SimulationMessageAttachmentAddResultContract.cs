/*
 * Result of adding message attachments, holding the ids of the saved files. The constructor stores
 * the caller's list reference as given.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class SimulationMessageAttachmentAddResultContract
{
    public List<Guid> IdsOfSavedFiles { get; set; }

    public SimulationMessageAttachmentAddResultContract(List<Guid> idsOfSavedFiles)
    {
        IdsOfSavedFiles = idsOfSavedFiles;
    }
}
