/*
 * Carries one mission import: an optional Id, a year identifier, a list of mission synchronization
 * events and, per resolve type, a map from Guid to string for dependency references.
 * GetUniqueValueContract supplies the key that IFormInputContract asks for.
 */
using DomainModel.Common.Entities;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;
using Enums;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Contracts.Import
{
    public class MissionFormImportInputContract : IFormInputContract
    { 
        public Guid? Id { get; set; }
        public string GlobaYearId { get; set; }
        public List<BaseMissionSynchronizationEvent> MissionEvents { get; set; }
        public Dictionary<ResolveTypeEnum, Dictionary<Guid,string>> DependenciesReference { get; set; }
        public UniqueValueContract GetUniqueValueContract()
        {
            // Without an Id, the key falls back to Guid.Empty, and the single value is an empty
            // string because ToString on an empty nullable Guid returns one.
            return new UniqueValueContract(Id ?? Guid.Empty,[Id.ToString()]);
        }
    }
}
