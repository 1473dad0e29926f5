/*
 * Kinds of document archive sender or receiver, valued 0 to 4; zero, and so any unset value, is
 * General.
 */
using Common.Enums;
using System.ComponentModel.DataAnnotations;

namespace DomainModel.Enums
{
    public enum DocumentArchiveSenderReceiverType
    {
        General = 0,
        MapLayerFile = 1,
        MessageAttachment = 2,
        LandMarkObjectTaskAttachment = 3,
        SimulationMessageAttachment = 4
    }
}
