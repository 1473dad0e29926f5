/*
 * Flat data holder for one synchronization client: its identity, synchronization and access
 * switches, event generation mode, version, and allowed department ids. It also carries an offline
 * flag, an update flag and a department change log. It has no behaviour, and no list is
 * initialised, so AllowedDepartments is null until it is assigned.
 */
using Common.Enums;
using DomainServices.Services.Synchronization.Internal.Management;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.SynchronizationClients
{  public class SynchronizationClientDataContract
  {  
    public Guid Id { get; set; }

    public string Name { get; set; }

    public bool OnlyActiveMissionSynchronization { get; set; }

    public bool AllowElsMissionSynchronization { get; set; }

    public bool UseDepartmentMissionAccess { get; set; }

    public bool FullSynchronization { get; set; }

    public ClientGenerateEventsModeEnum EventsGenerationMode { get; set; }

    public bool IsActive { get; set; }

    public string VersionNumber { get; set; }

    public List<Guid> AllowedDepartments { get; set; }

    public Boolean isAlwaysOffline { get; set; }

    public bool NeedUpdate { get; set; }
    public DepartmentChangeLog DepartmentChangeLog { get; set; }
  }  
}
