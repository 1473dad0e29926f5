/*
 * Holds an optional timestamp for each of five FMS statuses of a resource: alarmed, march,
 * arrived, finished and station, each null when that status has no time.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceFmsHistoryContract
{
    public DateTime? FMSStatusAlarmed { get; set; }
    public DateTime? FMSStatusMarch { get; set; }
    public DateTime? FMSStatusArrived { get; set; }
    public DateTime? FMSStatusFinished { get; set; }
    public DateTime? FMSStatusStation { get; set; }
}
